/*
 * Exposes a public Quit method that closes the running application.
 */
using UnityEngine;

public class QuitGame : MonoBehaviour 
{
 public void Quit()
 {
  Application.Quit();
 }
}
