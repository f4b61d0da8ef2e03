using TMPro;
using UnityEngine;

public class UpdateScoreText : MonoBehaviour
{
    public TextMeshProUGUI textSkore; // Odkaz na TextMeshProUGUI
    private Skore skore; // Odkaz na skript Skóre

    void Start()
    {
        skore = Object.FindObjectOfType<Skore>(); // Najde skript Skóre ve scéně
        UpdateScoreUI();
    }



    private void UpdateScoreUI()
    {
       
        if (textSkore != null && skore != null)
        {
            textSkore.text = "Skóre: " + skore.GetScore();
        }
    }
}
