/*
 * Sets which level buttons can be clicked at startup, using a level count saved in levels.json
 * under the persistent data path. A missing file counts as 1. The larger of that count and
 * developerUnlockedLevels decides how many buttons, from the first, are interactable.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class EnabledLevels : MonoBehaviour
{
    public Button[] buttons;  
    public int developerUnlockedLevels = -1; 

    void Start()
    {
        int levelToUnlock = LoadLevelFromJson();
        // Example: a saved 2 with an override of 4 gives 4, enabling buttons 0 to 3; with the
        // default -1 the saved 2 is used.
        int actualUnlockedLevel = developerUnlockedLevels > levelToUnlock ? developerUnlockedLevels : levelToUnlock;

        Debug.Log("Načtený odemčený level: " + levelToUnlock);
        Debug.Log("Použitý odemčený level (developer override): " + actualUnlockedLevel);

        for (int i = 0; i < buttons.Length; i++)
        {
            // Button i is enabled when i is below the count, so a count of 1 enables only the
            // first button.
            buttons[i].interactable = i < actualUnlockedLevel; // Aktivace levelů podle počtu načtených
        }
    }

    private int LoadLevelFromJson()
    {
        string filePath = Path.Combine(Application.persistentDataPath, "levels.json");

        if (File.Exists(filePath))
        {
            string json = File.ReadAllText(filePath);
            // Only the level field is read; if it is absent, JsonUtility leaves it at 0, which
            // disables every button unless the override is higher.
            return JsonUtility.FromJson<LevelData>(json).level;
        }
        else
        {
            Debug.Log("Soubor levels.json neexistuje, nastavuji level na 1.");
            return 1;
        }
    }

    [System.Serializable]
    private class LevelData
    {
        public int level; 
    }
}
