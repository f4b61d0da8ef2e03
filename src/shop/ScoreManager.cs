/*
 * Keeps the player's score and bought shop upgrades in static fields, stores them as
 * scoreData.json in the persistent data path, and sells upgrades for score. Awake sets the file
 * path, loads the file or creates it, then refreshes the score text and checkmarks. Because the
 * fields are static, every instance and scene shares one state. Each Buy method passes an upgrade
 * key and an Inspector price to BuyItemTest, which refuses owned items, deducts the price when the
 * balance covers it, then saves and refreshes the UI.
 */
using UnityEngine;
using TMPro;

using System.IO;

public class ScoreManager : MonoBehaviour
{
    /// <summary>
    /// Public and static, so it keeps its value across scene loads and instances; changes reach
    /// disk only through SaveScore.
    /// </summary>
    public static int totalScore = 0;
    private static string saveFilePath;
    /// <summary>
    /// Set to the loaded balance only by LoadScore; purchases change totalScore but leave this as
    /// it was.
    /// </summary>
    public static int total = 0;

    [System.Serializable]
    public class ScoreData
    {
        public int totalScore;
        public bool lepsiSvitilna;
        public bool lepsiSvitilna2;
        public bool lepsiStamina;
        public bool sanitka;
        public bool pistole;
    }
    /// <summary>
    /// Holds the upgrade flags and the saved balance; LoadScore replaces the whole object, so
    /// references taken earlier no longer point to the current data.
    /// </summary>
    public static ScoreData scoreData = new ScoreData();

    public TextMeshProUGUI totalScoreText;
    /// <summary>
    /// Per-item prices set in the Inspector and passed as the cost by the Buy methods.
    /// </summary>
    public int cenaItem1;
    public int cenaItem2;
    public int cenaItem3;
    public int cenaItem4;
    public int cenaItem5;
    public GameObject checkmarkSvitilna;
    public GameObject checkmarkSvitilna2;
    public GameObject checkmarkStamina;
    public GameObject checkmarkPistole;

    private void Awake()
    {
        saveFilePath = Path.Combine(Application.persistentDataPath, "scoreData.json");
        LoadScore();
        UpdateTotalScoreUI();
    }

    public void LoadScore()
    {
        if (File.Exists(saveFilePath))
        {
            string json = File.ReadAllText(saveFilePath);
            // JsonUtility leaves fields absent from the file at their defaults, so a missing
            // upgrade flag reads as false and a missing score as 0.
            scoreData = JsonUtility.FromJson<ScoreData>(json);
            totalScore = scoreData.totalScore;
            total = totalScore; 
        }
        else
        {
            // With no file, start from default flags and write the file at once; totalScore keeps
            // its current static value, which SaveScore copies in.
            scoreData = new ScoreData();
            SaveScore();
        }
    }

    public void SaveScore()
    {
        // Copies the live balance into the record just before serializing, so the file matches
        // totalScore at save time.
        scoreData.totalScore = totalScore;
        string json = JsonUtility.ToJson(scoreData);
        File.WriteAllText(saveFilePath, json);
    }

    public void UpdateTotalScoreUI()
    {
        if (totalScoreText != null)
        {
            totalScoreText.text = "Celkové skóre: " + totalScore.ToString();
        }

        // Each checkmark mirrors its owned flag; sanitka has no checkmark here.
        if (checkmarkSvitilna != null) checkmarkSvitilna.SetActive(scoreData.lepsiSvitilna);
        if (checkmarkSvitilna2 != null) checkmarkSvitilna2.SetActive(scoreData.lepsiSvitilna2);
        if (checkmarkStamina != null) checkmarkStamina.SetActive(scoreData.lepsiStamina);
        if (checkmarkPistole != null) checkmarkPistole.SetActive(scoreData.pistole);
    }

    public void BuyItemTest(string upgradeType, int cost)
    {
        // An upgradeType matching no case leaves this false, so the purchase goes ahead: the price
        // is deducted and no flag is set.
        bool isItemPurchased = false;

        switch (upgradeType)
        {
            case "lepsiSvitilna":
                isItemPurchased = scoreData.lepsiSvitilna;
                break;
            case "lepsiSvitilna2":
                isItemPurchased = scoreData.lepsiSvitilna2;
                break;
            case "lepsiStamina":
                isItemPurchased = scoreData.lepsiStamina;
                break;
            case "sanitka": 
                isItemPurchased = scoreData.sanitka; 
                break;
            case "pistole":
                isItemPurchased = scoreData.pistole;
                break;
        }


        if (isItemPurchased)
        {
            Debug.Log("Předmět už je koupený! Nelze znovu koupit.");
            return;
        }

        // Example: a balance of 100 and a cost of 60 leaves 40 and sets the flag, while a cost of
        // 120 only logs; an equal balance and cost is allowed and leaves 0.
        if (totalScore >= cost)
        {
            totalScore -= cost;

            switch (upgradeType)
            {
                case "lepsiSvitilna": scoreData.lepsiSvitilna = true; break;
                case "lepsiSvitilna2": scoreData.lepsiSvitilna2 = true; break;
                case "lepsiStamina": scoreData.lepsiStamina = true; break;
                case "sanitka": scoreData.sanitka = true; break;
                case "pistole": scoreData.pistole = true; break;
            }

            // Saves straight after each purchase, so the deduction and the new flag persist
            // without a separate save call.
            SaveScore();
            UpdateTotalScoreUI();
        }
        else
        {
            Debug.Log("Nedostatek skóre pro koupi " + upgradeType);
        }
    }

    public void BuyBetterFlashlight()
    {
        BuyItemTest("lepsiSvitilna", cenaItem1);
    }

    public void BuyBetterFlashlight2()
    {
        BuyItemTest("lepsiSvitilna2", cenaItem2);
    }

    public void BuyBetterStamina()
    {
        BuyItemTest("lepsiStamina", cenaItem3);
    }

    public void BuyKompas()
    {
        // Sells the pistole upgrade at cenaItem5, whose ownership checkmarkPistole shows.
        BuyItemTest("pistole", cenaItem5);
    }
}
