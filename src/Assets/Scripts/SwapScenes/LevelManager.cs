/*
 * Loads scenes for UI buttons, either by scene name or as the next scene in build order after the
 * active one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour
{
 public void LoadLevel(string sceneName)
 {
  SceneManager.LoadScene(sceneName);
 }

 public void LoadNextLevel()
 {
  Scene currentScene = SceneManager.GetActiveScene();
  int nextSceneIndex = currentScene.buildIndex + 1;
  SceneManager.LoadScene(nextSceneIndex);
 }
}
