/*
 * Runs a keypad minigame that switches off a generator. Start creates a random three-character
 * PIN, and Update opens or closes the keypad canvas when the player presses E nearby and
 * PlayerScript allows it. Button clicks feed AddCharToUserPass. A correct PIN stops the sound and
 * light, marks the task done and adds score.
 */
using UnityEngine;
using TMPro;
using UnityEngine.Rendering.Universal;
using System.Collections;
using UnityEngine.UI;

public class Generator : MonoBehaviour
{
    [SerializeField]private Transform hrac;
    private float triggerDistance = 0.6f;
    private char[] znakyHesla = { '1', '2', '3', '4', '5', '6', '7', '8', '9', '*', 'x', '#' }; 
    public Canvas minihra1;
    public TextMeshProUGUI displayText;
    string heslo;
    private string userInput = "";
    bool vyreseno = false;
    bool MinihraHotova = false;
    bool hracUvnitř;
    bool minihraAktivni = false;
    private PlayerScript playerScript;
    private float originalSpeed;
    public Light2D genLight;
    public AudioSource brrrrrrr;
    public int idUkolu;
    public Image eKeyImage;

    void Start()
    {
        playerScript = hrac.GetComponent<PlayerScript>();

        minihra1.enabled = false;

        // Saved once here so CloseMinihra can restore it after the keypad freezes the player.
        originalSpeed = playerScript.moveSpeed;

        heslo = ""; 
        // Each of the three characters is drawn from 12 symbols with repeats allowed, giving 1728
        // possible PINs.
        for (int i = 0; i < 3; i++)
        {
            heslo += znakyHesla[Random.Range(0, znakyHesla.Length)];  
        }

        Debug.Log("Vygenerované heslo: " + heslo);
    }

    void Update()
    {
        float distance = Vector3.Distance(transform.position, hrac.position);

        if (eKeyImage != null)
        {
            Color imgColor = eKeyImage.color;

            if (distance < triggerDistance)
            {
                imgColor.a = 0.5f;
                eKeyImage.gameObject.SetActive(true);
            }
            else
            {
                imgColor.a = 0f;
            }

            eKeyImage.color = imgColor;
        }

        Debug.Log(playerScript.muzuSpustitMinihru.ToString());
        // MinihraHotova stays true after a correct PIN, so once the puzzle is solved E no longer
        // toggles the keypad.
        if (distance < triggerDistance && !MinihraHotova && playerScript.muzuSpustitMinihru)
        {
            Debug.Log("MINIHRA IS OK");
            if (Input.GetKeyDown(KeyCode.E))
            {
                if (!minihraAktivni)
                    StartCoroutine(OpenMinihra());
                else
                    CloseMinihra(); 
            }
        }
    }



    // MINIHRA
    public IEnumerator OpenMinihra()
    {
        minihraAktivni = true;
        minihra1.enabled = true;
        playerScript.moveSpeed = 0;

        // A CanvasGroup is added on demand so the canvas can fade. Alpha rises by twice the frame
        // time and reaches 1 after about half a second.
        CanvasGroup canvasGroup = minihra1.GetComponent<CanvasGroup>();
        if (canvasGroup == null)
        {
            canvasGroup = minihra1.gameObject.AddComponent<CanvasGroup>();
        }

        canvasGroup.alpha = 0;

        while (canvasGroup.alpha < 1f)
        {
            canvasGroup.alpha += Time.deltaTime * 2;
            yield return null;
        }
    }


    public string GetPIN()
    {
        return heslo;
    }

    public void CloseMinihra()
    {
        minihraAktivni = false;
        minihra1.enabled = false;
        playerScript.moveSpeed = originalSpeed;
        userInput = "";
        displayText.text = "";
    }
    //MINIHRA



    //interakce
    public void OnButtonClick(string znak)
    {
        // Keypad buttons pass their symbol as a string; only its first character is used.
        AddCharToUserPass(znak[0]);
    }



    public void AddCharToUserPass(char znakProZadani)
    {
        // Input stops growing at three characters. The check runs when the third one arrives, and
        // a wrong PIN clears the input for a fresh try.
        if (userInput.Length < 3)
        {
            userInput += znakProZadani.ToString();
            displayText.text = userInput;
        }

        if (userInput.Length == 3)
        {
            if (userInput == heslo)
            {
                vyreseno = true;
                MinihraHotova = true;
                displayText.text = "Správné heslo! Generátor je vypnutý";
                brrrrrrr.Stop();
                genLight.intensity = 0;
                CloseMinihra();
                // Inserts the done marker after the first three characters of the task text, so
                // "1. Task" becomes "1. Splněno - Task". The text needs at least three characters.
                playerScript.zadani[idUkolu] = playerScript.zadani[idUkolu].Substring(0, 3) + "Splněno - " + playerScript.zadani[idUkolu].Substring(3, playerScript.zadani[idUkolu].Length - 3);
                playerScript.addScore(1, 300);
                playerScript.UpdateZadani();
            }
            else
            {
                userInput = "";
                displayText.text = "Špatné heslo, zkuste znovu!";
            }
        }
    }
}
