using UnityEngine;
using UnityEngine.Events;

public class Skore : MonoBehaviour
{
     private string filePath; // Cesta, kam se uloží | case sensitive
    public int currentScore;
    public static event System.Action<int> OnScoreUpdated;


    void Start()
    {
        filePath = Application.persistentDataPath + "/score.json";
        
        currentScore = GetScore();
        Debug.Log("Aktuální skóre je: " + currentScore);
        OnScoreUpdated?.Invoke(currentScore);  
      

    }

    public void SaveScore(int score)
    { // Zapíše do JSONU nové Skóre

        string jsonData = "{\"A\":\"A\", \"score\":" + score + "}";

        System.IO.File.WriteAllText(filePath, jsonData); // Zapíše JSON soubor
        Debug.Log("Skóre uloženo: " + jsonData);
    }

    public void AddScore(int number)

    {
        currentScore += number;
        SaveScore(currentScore);
        OnScoreUpdated?.Invoke(currentScore); 
    }

    public int GetScore()
    {
        if (System.IO.File.Exists(filePath)) // Zkontroluje jestli je soubor .json na cestě 
        {
            // Přečte Skóre
            string jsonData = System.IO.File.ReadAllText(filePath);

            // Převede na číslo Jsonu
            int scoreIndex = jsonData.IndexOf("\"score\":") + 8;
            int score;

            if (scoreIndex > 8 && int.TryParse(jsonData.Substring(scoreIndex).Split('}')[0], out score)) //Parsuje podle string, hledá indexy.
            { 
                Debug.Log(score);
                return score; // Vrátí score veřejné funkci pro vypsání do UI

            }
        }
        return 0; // Defaultně 0
    }
}
