using UnityEngine;

public class PickupFent : MonoBehaviour
{
    private GameObject player; // Hráč
    private PlayerScript playerScript;

    public float collisionDistance = 5f; // Vzdálenost pro zahájení pohybu
    public float moveSpeed = 2f;        // Rychlost pohybu směrem k hráči
    public float destroyDistance = 0.02f; // Vzdálenost pro zničení objektu

    void Start()
    {
        // Najde hráče ve scéně pomocí tagu "Player"
        player = GameObject.FindWithTag("Player");

        if (player == null)
        {
            Debug.LogError("Hráč nebyl nalezen! Ujistěte se, že má objekt hráče nastavený tag 'Player'.");
            return; // Ukončí Start(), pokud není hráč nalezen
        }

        playerScript = player.GetComponent<PlayerScript>();

        if (playerScript == null)
        {
            Debug.LogError("Skript PlayerScript nebyl nalezen na objektu hráče!");
        }
    }

    void Update()
    {
        // Zkontroluje, zda existuje hráč a playerScript
        if (player == null || playerScript == null)
        {
            return; // Ukončí Update(), pokud chybí hráč nebo playerScript
        }

        // Výpočet vzdálenosti od hráče
        float distance = Vector3.Distance(player.transform.position, transform.position);
        Vector3 direction = (player.transform.position - transform.position).normalized; // Směr k hráči

        // Pokud je objekt v rozmezí detekce, pohybuj se k hráči
        if (distance < collisionDistance && distance != 0)
        {
            MoveTowardsPlayer(direction);
        }

        // Pokud je objekt velmi blízko, zničí se
        if (distance < destroyDistance)
        {
            playerScript.addScore(1, 30);
            Destroy(gameObject);

        }
    }

    void MoveTowardsPlayer(Vector3 direction)
    {
        // Pohyb směrem k hráči
        transform.position += direction * moveSpeed * Time.deltaTime;
    }


}
