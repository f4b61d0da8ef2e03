using System.Collections;
using UnityEngine;

public class RandomZvuk : MonoBehaviour
{
    public AudioSource zdrojZvuku; //- zdroj z AudioSource Prefab
    public AudioClip[] zvuky; // Pole pro AudioClipy (Main Screamers)

    public float intervalMeziZvuky = 35f; //Limit mezi zvuky.

    void Start()
    {
        StartCoroutine(PlaySoundLoop());
    }

    void Update()
    {
    }

    private IEnumerator PlaySoundLoop()
    {
        while (true)
        {
            if (zvuky.Length > 0)
            {
                // Náhodně vyberte zvuk
                int nahodnyIndex = Random.Range(0, zvuky.Length);
                zdrojZvuku.clip = zvuky[nahodnyIndex];

                // Spustit zvuk
                zdrojZvuku.Play();
            }

            // Počká limit a nějaký náhodný čas mezi 2 - 10s
            yield return new WaitForSeconds(intervalMeziZvuky + Random.Range(2, 10));
        }
    }
}
