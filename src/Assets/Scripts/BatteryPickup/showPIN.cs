using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class showPIN : MonoBehaviour
{
    [SerializeField] private Transform hrac; // Odkaz na hráče
    private PlayerScript playerScript; // Odkaz na skript PlayerScript

    public Canvas pinCanvas; // Odkaz na Canvas s PIN kódem
    private float originalSpeed; // Uloží původní rychlost hráče
    public Image eKeyImage; // Odkaz na UI Image pro zobrazení "E"
    private bool pinCanvasAktivni; // Stav, zda je PIN Canvas aktivní

    public TextMeshProUGUI pintext; // Text pro PIN

    private float triggerDistance = 2f; // Vzdálenost, při které se zobrazí "E"

    [SerializeField] private Generator generatorSkript;

    void Start()
    {
        // Získání odkazu na skript PlayerScript na hráči
        playerScript = hrac.GetComponent<PlayerScript>();

        if (generatorSkript == null)
        {
            // Zkus najít skript automaticky
            generatorSkript = Object.FindObjectOfType<Generator>();
            if (generatorSkript == null)
            {
                Debug.LogError("Nenalezen žádný skript Generator ve scéně!");
                return;
            }
        }
        // Zajišťuje, aby byl Canvas skrytý při startu
        pinCanvas.enabled = false;

        // Uloží původní rychlost hráče
        originalSpeed = playerScript.moveSpeed;

        //PIN
        string PIN = generatorSkript.GetPIN();
        Debug.Log("Vyčetl jsem: " + PIN);
        pintext.text = PIN ?? "";
    }

    void Update()
    {
        // Kontrola vzdálenosti mezi hráčem a objektem
        float distance = Vector3.Distance(transform.position, hrac.position);
        // Aktivuje nebo deaktivuje obrázek s "E" na základě vzdálenosti
        Color color = eKeyImage.color;
        if (distance < triggerDistance)
        {
            eKeyImage.gameObject.SetActive(true);
            color.a = 0.5f;
        }
        else
        {
            color.a = 0f;
        }
        eKeyImage.color = color;


        Debug.Log("Update");
        // Kontrola, zda je hráč v dosahu triggeru
        if (distance < triggerDistance)
        {
            Debug.Log("Jsem v radiusu gadzo");
        }
        // Kontrola, zda hráč stiskl klávesu E a je v dosahu
        if (Input.GetKeyDown(KeyCode.E) && distance < triggerDistance)
        {
            Debug.Log("Stisknuto E");
            // Pokud PIN Canvas není aktivní, spustíme postupné zobrazení
            if (!pinCanvasAktivni)
            {
                StartCoroutine(OpenPIN());
            }
            else
            {
                ClosePIN();
            }

        }
    }

    public IEnumerator OpenPIN()
    {
        Debug.Log("OpenPin()");
        pinCanvasAktivni = true;

        // Aktivace Canvasu
        pinCanvas.enabled = true;

        // Zastavení pohybu hráče
        playerScript.moveSpeed = 0;

        // Zajištění přítomnosti CanvasGroup na pinCanvas
        CanvasGroup canvasGroup = pinCanvas.GetComponent<CanvasGroup>();
        if (canvasGroup == null)
        {
            canvasGroup = pinCanvas.gameObject.AddComponent<CanvasGroup>();
        }

        // Nastavení alfa na 0
        canvasGroup.alpha = 0f;

        // Postupné zvyšování alfa od 0 do 1
        while (canvasGroup.alpha < 1f)
        {
            canvasGroup.alpha += Time.deltaTime * 2; // Rychlost zobrazení
            yield return null; // Čeká na další snímek
        }
    }

    public void ClosePIN()
    {
        pinCanvasAktivni = false;

        // Skrytí Canvasu
        pinCanvas.enabled = false;

        // Obnovení původní rychlosti hráče
        playerScript.moveSpeed = originalSpeed;
    }

}
