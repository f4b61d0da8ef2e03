using UnityEngine;


public class SanityZvysovaniSvetlo : MonoBehaviour
{
    public Transform playerPozice;
    public PlayerScript playerScript;


    int triggerDistance = 3; // vzdálenost spuštění
    float interval = 1f; // sanita za vteřinu
    private float casovac;

    void Start()
    {
        // Falls back to the script on playerPozice; Update needs playerPozice set either way.
        if (playerScript == null && playerPozice != null)
        { // Pokud je zadaná pozice hráče a chybí skript, získáme skript
            playerScript = playerPozice.GetComponent<PlayerScript>();
            Debug.Log("Sanity +++: JOJO");
        
        }
    }

    void Update()
    {
       // Within 3 units, the player gains 5 sanity per full second, capped at 100.
       if(Vector3.Distance(transform.position, playerPozice.position) < triggerDistance)
       { // Pokud je vzdálenost mezi pozicí tohoto skriptu a hráče menší než je zadefinováno v triggerDist..
                Debug.Log("Mas narok na davky more");

                casovac+= Time.deltaTime;
                if (casovac >= interval)
                {
                    casovac = 0f;
                    if (playerScript != null && playerScript.sanity < 100f)
                    {

                        playerScript.sanity = Mathf.Min(playerScript.sanity + 5f, 100f);
                        Debug.Log("Sanity zvyseno: " + playerScript.sanity.ToString()); //  Kolik je sanity pro hráče


                    }

                }



       }else {
            // Leaving the range resets the timer, so partial seconds do not carry over.
            casovac = 0f;
       }
        
    }
}
