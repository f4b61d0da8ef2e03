/*
 * Lets the player leave the scene by pressing E near this object once their score reaches 10, and
 * records level progress in levels.json in the persistent data folder. Start reads the stored
 * level, and Update shows the prompt and handles the key. The saved value is the higher of the
 * stored level and the next build index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.IO;

public class NextLevel : MonoBehaviour
{
    public Transform playerPozice;
    public string nextSceneName;
    public float triggerDistance = 1f;
    public PlayerScript playerScript;
    public Image eKeyImage;
    private int currentLevel = 1;

    void Start()
    {
        // Falls back to the PlayerScript on the player transform when none is assigned in the
        // inspector.
        if (playerScript == null && playerPozice != null)
        {
            playerScript = playerPozice.GetComponent<PlayerScript>();
        }

        currentLevel = LoadLevelFromJson();
        Debug.Log("Načtený level: " + currentLevel);
        Debug.Log("Playar skoreee" + playerScript.skore);
    }

    void Update()
    {
        if (playerPozice == null || playerScript == null)
        {
            return;
        }

        float distance = Vector3.Distance(transform.position, playerPozice.position);

        if (eKeyImage != null)
        {
            Color imgColor = eKeyImage.color;

            // In range, the prompt is fully opaque when the score is enough and half transparent
            // otherwise. Out of range it is hidden only by alpha, and the object stays active.
            if (distance < triggerDistance)
            {
                eKeyImage.gameObject.SetActive(true);
                imgColor.a = playerScript.skore >= 10 ? 1f : 0.5f;
            }
            else
            {
                imgColor.a = 0f;
            }

            eKeyImage.color = imgColor;
        }

        if (distance < triggerDistance && playerScript.skore >= 10 && Input.GetKeyDown(KeyCode.E))
        {
            // Progress never goes down: with a stored level of 3 and the active scene at build
            // index 1, max(3, 2) keeps 3. The file is written before the scene change is
            // requested.
            SaveLevelToJson(Mathf.Max(currentLevel, SceneManager.GetActiveScene().buildIndex + 1));
            SceneManager.LoadScene(nextSceneName);
            Debug.Log("Muzu jit dal");
        }
        else if (distance < triggerDistance && playerScript.skore < 10)
        {
            Debug.Log("Nemáš něco plebe xddddddd");
            int x = LoadLevelFromJson();
            Debug.Log("Tohle je z jsonu kokotko: " + x);
        }
    }

    private void SaveLevelToJson(int level)
    {
        LevelData data = new LevelData { level = level };
        string json = JsonUtility.ToJson(data, true);
        string filePath = Path.Combine(Application.persistentDataPath, "levels.json");
        File.WriteAllText(filePath, json);
        Debug.Log("Level uložen do JSON: " + filePath);
    }

    public int LoadLevelFromJson()
    {
        string filePath = Path.Combine(Application.persistentDataPath, "levels.json");

        // A missing file counts as level 1; an existing one is read as LevelData.
        if (File.Exists(filePath))
        {
            string json = File.ReadAllText(filePath);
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
