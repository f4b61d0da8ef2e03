using TMPro;
using UnityEngine;

public class UpdateScoreText : MonoBehaviour
{
    public TextMeshProUGUI textSkore; // Odkaz na TextMeshProUGUI
    private Skore skore; // Odkaz na skript Skóre

    void Start()
    {
       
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
