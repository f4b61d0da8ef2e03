using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Rendering.Universal;
using UnityEngine.Rendering;
using System.IO;
using TMPro;
using UnityEngine.UI;

public class PlayerScript : MonoBehaviour
{
    // Výchozí rychlost hráče
    public float moveSpeed = 5f;

    public Rigidbody2D rb; // Komponenta Rigidbody2D
    public AudioSource footsteps;
    public AudioSource runningFootsteps;
    public AudioSource breatheSound;
    public AudioSource swingSFX;
    public AudioSource hitSfx;
    public int health = 100;
    public TextMeshProUGUI healthText;

    private bool isDead = false; // Nová proměnná pro tracking stavu smrti


    public GameObject bloodSprite; // Odkaz na Krev objekt
    public Canvas gameHUD; // Odkaz na standartní UI
    public Canvas deathHUD; // Odkaz na UI pri smrti
    public Canvas infoHUD; // Odkaz na informační UI
    public Canvas kompasHud; // Odkaz na UI kompasu


    public float fadeOutSpeed = 10f;
    public float maxStamina = 100f; // Maximální stamina
    public float stamina = 100f;   // Aktuální stamina
    public float staminaDrainRate = 20f; // Rychlost vyčerpávání staminy
    public float staminaRegenRate = 10f; // Rychlost regenerace staminy

    private bool isRunning = false; // Je hráč v režimu běhu?
    private Vector2 moveDirection;  // Směr pohybu
    private float currentSpeed;     // Dynamická rychlost hráče

    // Punch
    private int damage = 30; // Poškození pro útok

    // Sprity pro animace - Idle
    public Sprite[] idleDownSprites;
    public Sprite[] idleUpSprites;
    public Sprite[] idleLeftSprites;
    public Sprite[] idleRightSprites;

    // Punch/Pěst sprity
    public Sprite[] fistDownSprites;
    public Sprite[] fistUpSprites;
    public Sprite[] fistLeftSprites;
    public Sprite[] fistRightSprites;

    private bool isPunching = false;

    // Sprity pro animace - Chůze
    public Sprite[] walkDownSprites;
    public Sprite[] walkUpSprites;
    public Sprite[] walkLeftSprites;
    public Sprite[] walkRightSprites;

    // Sprity pro animace - Smrt
    public Sprite[] deathSprites;

    private SpriteRenderer spriteRenderer;
    private int currentSpriteIndex = 0; // Index aktuálního spritu v animaci
    private float timeSinceLastChange = 0f; // Čas od posledního přepnutí spritu
    public float animationInterval = 1f; // Interval pro animaci

    private Vector2 lastDirection; // Poslední směr pohybu pro nastavení idle spritu

    // Speciální interval pro běh
    private float defaultAnimationInterval;
    private float runningAnimationInterval;

    //Sanity
    public float sanity = 100f;
    private float maxSanity = 100f;

    float sanityDrainInterval = 3f;
    float sanityRegenRate = 0.5f;
    private float sanityDrainTimer = 1f;

    // Zda může hrát minimalizovanou hru

    public bool muzuSpustitMinihru = true;

    // Baterka svetlo pri spuštění
    private bool baterkaSviti = true;
    public float batteryLife = 100f;
    public float batteryDrainInterval = 5f;
    private float batteryDrainTimer = 0f;

    public Light2D baterkaSvetlo;

    // HUD pro baterii
    public Image hudUkazatel;
    public Sprite[] batteryLifeSprites;

    //Skore
    public int skore;
    public int totalScore;
    private string saveFilePath;
    public TextMeshProUGUI totalScoreText;
    public TextMeshProUGUI outputLocalScore;

    // UPGRADY

    //LVL 1 baterka
    public bool lepsiSvitilna = true;
    //LVL2
    public bool lepsiSvitilna2 = false;
    //LVL1 stamina
    public bool lepsiStamina = false;

    // Sanita
    public bool sanitka = false;
    // Pistoli
    public bool pistole = false;

    // Zadani
    public string[] zadani;
    private string radek = "";

    public TextMeshProUGUI textProVypis;

    

    void Start()
    {
        // Must be set before LoadScore and LoadUpgrades, which both read this path.
        saveFilePath = Path.Combine(Application.persistentDataPath, "scoreData.json");
        LoadScore();

        GameObject flashlight = GameObject.FindWithTag("flashlight");
        // Replaces any light assigned in the Inspector. Without a 'flashlight'-tagged object,
        // FindWithTag gives null and this line throws.
        baterkaSvetlo = flashlight.GetComponent<Light2D>();
        LoadUpgrades();
        // Runs after the light is found and the upgrades are loaded. It also runs before
        // currentSpeed copies moveSpeed at 177, so the sanitka speed boost takes effect.
        checkUpgrades();

        //Text
        UpdateTotalScoreUI();

        // Zadani
        UpdateZadani();

        // Activate the HUD when the game starts
        gameHUD.enabled = true;

        deathHUD.enabled = false;

        infoHUD.enabled = false;


        currentSpeed = moveSpeed; // Inicializace aktuální rychlosti
        spriteRenderer = GetComponent<SpriteRenderer>();

        // Nastavení intervalu pro běh
        defaultAnimationInterval = animationInterval;
        runningAnimationInterval = animationInterval / 2f;

    }

    private void LoadUpgrades()
    {
        // Without a save file, the Inspector defaults for the upgrade flags stay.
        if (File.Exists(saveFilePath)) //Pokud soubor existuje tak zapisuje data, jinak nic
        {
            string json = File.ReadAllText(saveFilePath); //Celý obsah souboru
            ScoreManager.ScoreData data = JsonUtility.FromJson<ScoreManager.ScoreData>(json); //Převede z json
            lepsiSvitilna = data.lepsiSvitilna;
            lepsiSvitilna2 = data.lepsiSvitilna2;
            lepsiStamina = data.lepsiStamina;
            
            sanitka = data.sanitka;
            pistole = data.pistole;
            
            Debug.Log("kompas: " + pistole.ToString()); 
        }
    }
    public void UpdateZadani()
    {
       radek = "";

        for (int i = 0; i < zadani.Length; i++)
        {
            // Only the first task gets a check mark, once skore reaches 10. An empty zadani leaves
            // the text empty.
            if (i == 0 && skore >= 10)
            {
                radek += zadani[i] + " ✅\n";
                
            }
            else
            {
                radek += zadani[i] + "\n";
            }
        }

        textProVypis.text = radek;
        
    }


    void Update()
    {
        // After death, input, sounds and animations stop, so the death sprite stays on screen.
        if (isDead) return; // Pokud je hráč mrtvý, neprovádíme další logiku

        ProcessInputs();
        steps();
        ManageStamina();

        // Připojení správy Sanity
        ManageSanity();

        // Text HP
        UpdateHP(health);

        // Skipped while punching so the walk or idle animation does not overwrite the fist
        // sprites.
        if (!isPunching)
        {
            if (moveDirection != Vector2.zero)
            {
                lastDirection = moveDirection;
                walkAnim();
            }
            else
            {
                idleAnim();
            }
        }

    }

    void FixedUpdate() // Fyzika spustit v fixedUpdate
    {
        if (isDead) return; // Pokud je hráč mrtvý, fyzika se nespouští

        // Also catches health reaching 0 through direct field changes. Death ignores repeat calls.
        if (health > 0)
        {
            Move();
        }
        else
        {
            Death();
        }


    } 
    /// <summary>
    /// Multiplies current values, so each call compounds; Start calls it once.
    /// </summary>
    private void checkUpgrades()
    {   //Svitilna 1
        // Level 1 takes precedence over level 2: with both flags set, only the 1.5x radius
        // applies.
        if (lepsiSvitilna)
        {
            baterkaSvetlo.pointLightOuterRadius *= 1.5f;
            Debug.Log("FLASHLIGHT LVL1");
        }
        //SVITILNA 2
        else if (lepsiSvitilna2) //zde https://docs.unity3d.com/Packages/com.unity.render-pipelines.high-definition@17.1/manual/Light-Component.html
        {
            baterkaSvetlo.pointLightOuterRadius *= 3.5f;
            baterkaSvetlo.intensity *= 1.5f;
            batteryLife *= 2;
            baterkaSvetlo.color = new Color(0.678f, 0.847f, 1.0f); // Světle modrá
            Debug.Log("FLASHLIGHT LVL2");
        }
        
        if (lepsiStamina)
        {
            maxStamina *= 2;
            Debug.Log("STAMINA LVL 2");
        }

        if (sanitka)
        {
            sanity *= 2;
            sanityRegenRate = 5;
            moveSpeed *= 1.7f;
            // Health 100 becomes 200, damage 30 becomes 60 and speed 5 becomes 8.5.
            health *= 2;
            damage *= 2;
        
        }

        if (pistole)
        {
            // The compass HUD is shown only with the pistole upgrade.
            kompasHud.enabled = true;
            Debug.Log("Zapnul sem kompas");
        }else{
            kompasHud.enabled = false;
        }

    }

    private void ManageSanity() // Správa životů
    {
        // The timer keeps running while the light is on. Switching it off after 3 s or more
        // therefore drains 5 sanity at once.
        sanityDrainTimer += Time.deltaTime;

        if (!baterkaSviti)
        {
            if (sanityDrainTimer >= sanityDrainInterval)
            {
                // Darkness drains 5 every 3 s, so 100 sanity lasts 60 s.
                sanity -= 5;
                sanityDrainTimer = 0f;

                
                sanity = Mathf.Clamp(sanity, 0, maxSanity);
                Debug.Log("SANITY DRAINED: " + sanity.ToString()); // Výpis sanita

            }

        }
        else
        {
            // At 0.5 per second, refilling from 0 to 100 takes 200 s; at sanitka's rate of 5, it
            // takes 20 s.
            sanity += sanityRegenRate * Time.deltaTime;
            sanity = Mathf.Clamp(sanity, 0, maxSanity);
            Debug.Log("SANITY REGEN: " + sanity.ToString()); // Výpis sanita
        }


    }

    void ProcessInputs() // Ovládání
    {
        // Keeps moveDirection at the zero set by the punch, and pauses battery drain, until the
        // punch ends.
        if (isPunching) return; // Můžeš přidat nějakou logiku i tady když už se nepohybuje

        // Kontrola vstupů pro pohyb
        float moveX = Input.GetAxisRaw("Horizontal");
        float moveY = Input.GetAxisRaw("Vertical");
        // Normalizing keeps diagonal speed equal to straight speed; without it diagonals would be
        // about 1.41x faster.
        moveDirection = new Vector2(moveX, moveY).normalized; // Vytvoření směru pohybu a zajištění normalizace diagonálního pohybu

        // Kontrola pro útok
        if (Input.GetMouseButtonDown(0)) // Levý klik myší
        {
            Punch();
            // Skips run, Tab and flashlight handling for the frame of the click.
            return;
        }
        // Jestlize stiskne tabulator
        if (Input.GetKey(KeyCode.Tab) && !isDead)
        {
            infoHUD.enabled = true;
            Debug.Log("OOOO");
        }
        else
        {
            infoHUD.enabled = false;
        }

        // Běh - hold Shift a nebudeš mrtvý
        if (Input.GetKey(KeyCode.LeftShift) && stamina > 0)
        {
            isRunning = true;
            currentSpeed = moveSpeed * 1.5f; // Zvýšení rychlosti
            animationInterval = runningAnimationInterval; // Rychlejší animace
        }
        else
        {
            isRunning = false;
            currentSpeed = moveSpeed; // Normální rychlost
            animationInterval = defaultAnimationInterval; // Normální animace
        }

        // Aktualizace animace a pohybu
        if (moveDirection != Vector2.zero)
        {
            // Pokud je hráč v pohybu
            lastDirection = moveDirection;
            walkAnim();
        }
        else
        {
            // Pokud hráč stojí
            idleAnim();
        }
        // Ovladani baterky
        if (Input.GetKeyDown(KeyCode.F) && batteryLife > 0)
        {
            if (baterkaSviti)
            {
                baterkaSvetlo.intensity = 0;
                baterkaSviti = false;
            }
            else
            {
                // Sets a fixed intensity of 2, not the intensity from before it was switched off.
                baterkaSvetlo.intensity = 2;
                baterkaSviti = true;
            }

        }

        if (baterkaSviti)
        {
            batteryDrainTimer += Time.deltaTime;
            if (batteryDrainTimer >= batteryDrainInterval)
            {
                // Drains one unit per batteryDrainInterval while lit. 100 units at 5 s last 500 s,
                // or 1000 s after the level 2 doubling.
                batteryLife -= 1;
                batteryDrainTimer = 0f;
                UpdateBatteryHUD();
                if (batteryLife <= 0)
                {
                    batteryLife = 0;
                    baterkaSvetlo.intensity = 0;
                    baterkaSviti = false;
                }

            }


        }

    }

    void Move()
    {
        // Použití aktuální rychlosti (currentSpeed)
        rb.linearVelocity = moveDirection * currentSpeed;

    }

    private void steps()

    {
        // The 0.1 threshold keeps tiny leftover velocity from playing steps.
        if (rb.linearVelocity.magnitude > 0.1f)
        {
            if (isRunning)
            {
                if (!runningFootsteps.isPlaying)
                {
                    runningFootsteps.Play();
                }

                // zvýšení hlasitosti plavnějí (100% v 1 device speed)
                runningFootsteps.volume = Mathf.Lerp(runningFootsteps.volume, 1f, Time.deltaTime * fadeOutSpeed);

                // Snížení hlasitosti normálního foiwteps (nemusí být 0f)
                footsteps.volume = Mathf.Lerp(footsteps.volume, 0f, Time.deltaTime * fadeOutSpeed);

                // Stopping below 0.01 keeps near-silent sources from playing; Play later restarts
                // them and they fade back up.
                if (footsteps.volume < 0.01f)
                {
                    footsteps.Stop();
                }
            }
            else
            {
                if (!footsteps.isPlaying)
                {
                    footsteps.Play();
                }

                // zvýšení hlasitosti plavnějí (100% v 1 device speed)
                footsteps.volume = Mathf.Lerp(footsteps.volume, 1f, Time.deltaTime * fadeOutSpeed);

                // Snížení hlasitosti z běhu (nenutně 0)
                runningFootsteps.volume = Mathf.Lerp(runningFootsteps.volume, 0f, Time.deltaTime * fadeOutSpeed);

                if (runningFootsteps.volume < 0.01f)
                {
                    runningFootsteps.Stop();
                }
            }
        }
        else
        {
            footsteps.volume = Mathf.Lerp(footsteps.volume, 0f, Time.deltaTime * fadeOutSpeed);
            runningFootsteps.volume = Mathf.Lerp(runningFootsteps.volume, 0f, Time.deltaTime * fadeOutSpeed);

            if (footsteps.volume < 0.01f)
            {
                footsteps.Stop();
            }

            if (runningFootsteps.volume < 0.01f)
            {
                runningFootsteps.Stop();
            }
        }
    }

    private void ManageStamina()
    {
        if (isRunning && stamina > 0)
        {
            // At 20 per second, a full 100 lasts 5 s. Regen at 10 per second refills it in 10 s,
            // or 20 s with the doubled maximum.
            stamina -= staminaDrainRate * Time.deltaTime; // Stamina se odebírá
        }
        else if (!isRunning && stamina < maxStamina)
        {
            stamina += staminaRegenRate * Time.deltaTime; // Stamina se regeneruje
        }

        // Stops the last drain or regen step from overshooting 0 or maxStamina.
        stamina = Mathf.Clamp(stamina, 0f, maxStamina); // Udržuje hodnotu mezi 0 a maxStamina
    }

    void idleAnim()
    {
        // Počítadlo animace
        timeSinceLastChange += Time.deltaTime;

        if (timeSinceLastChange >= animationInterval)
        {
            timeSinceLastChange = 0f; // Reset počítadla
            // The index wraps by idleDownSprites.Length, so every idle array needs at least that
            // many sprites.
            currentSpriteIndex = (currentSpriteIndex + 1) % idleDownSprites.Length; // Postupný cyklus spritů
        }

        // Nastavení spritu podle posledního směru
        if (lastDirection.y > 0) // Nahoru
        {
            spriteRenderer.sprite = idleUpSprites[currentSpriteIndex];
        }
        else if (lastDirection.y < 0) // Dolů
        {
            spriteRenderer.sprite = idleDownSprites[currentSpriteIndex];
        }
        else if (lastDirection.x > 0) // Doprava
        {
            spriteRenderer.sprite = idleRightSprites[currentSpriteIndex];
        }
        else if (lastDirection.x < 0) // Doleva
        {
            spriteRenderer.sprite = idleLeftSprites[currentSpriteIndex];
        }
    }

    void walkAnim()
    {
        // Počítadlo animace
        timeSinceLastChange += Time.deltaTime;

        if (timeSinceLastChange >= animationInterval)
        {
            timeSinceLastChange = 0f; // Reset počítadla
            // The index wraps by idleDownSprites.Length, so every walk array needs at least that
            // many sprites.
            currentSpriteIndex = (currentSpriteIndex + 1) % idleDownSprites.Length; // Postupný cyklus spritů
        }

        // Nastavení spritu podle posledního směru
        if (lastDirection.y > 0) // Nahoru
        {
            spriteRenderer.sprite = walkUpSprites[currentSpriteIndex];
        }
        else if (lastDirection.y < 0) // Dolů
        {
            spriteRenderer.sprite = walkDownSprites[currentSpriteIndex];
        }
        else if (lastDirection.x > 0) // Doprava
        {
            spriteRenderer.sprite = walkRightSprites[currentSpriteIndex];
        }
        else if (lastDirection.x < 0) // Doleva
        {
            spriteRenderer.sprite = walkLeftSprites[currentSpriteIndex];
        }
    }

    //Skore

    public void addScore(int score, int pridejTotal)
    {
        skore += score;
        totalScore += pridejTotal;
        
        // Writes the file on every score change.
        SaveScore();
        UpdateTotalScoreUI();
       
       
        UpdateLocalScore();
        
        UpdateZadani();
    }

    void SaveScore()
    {
        // Zachová nákupy z obchodu, které už soubor drží
        ScoreManager.ScoreData data = File.Exists(saveFilePath) ? JsonUtility.FromJson<ScoreManager.ScoreData>(File.ReadAllText(saveFilePath)) : new ScoreManager.ScoreData();
        data.totalScore = this.totalScore;
        string json = JsonUtility.ToJson(data);
        File.WriteAllText(saveFilePath, json);
        
    }

    void LoadScore()
    {
        if (File.Exists(saveFilePath))
        {
            string json = File.ReadAllText(saveFilePath);
            ScoreManager.ScoreData data = JsonUtility.FromJson<ScoreManager.ScoreData>(json);
            this.totalScore = data.totalScore;
           
        }
    }

    void UpdateTotalScoreUI()
    {
        if (totalScoreText != null)
        {
            totalScoreText.text = "Skóre: " + totalScore.ToString();
        }
    }


    private void UpdateLocalScore()
    {
        if (outputLocalScore != null)
        {
            // Pads to two digits: 7 shows as 07/10 and 12 as 12/10.
            if (skore < 10)
            {
                 outputLocalScore.text = "0" + skore.ToString() + "/10";
            }else
            {
                 outputLocalScore.text = skore.ToString() + "/10";
            }
           
        }
    }

    [System.Serializable]
    public class ScoreData
    {
        public int totalScore;
    }

    // Text zivoty
    void UpdateHP(int health)
    {
        // Values up to 99 get a leading zero, so 7 shows as 07.
        if (health <= 99)
        {
            healthText.text = "0" + health.ToString();
        }
        else
        {
            healthText.text = health.ToString();
        }
    }

    public void Punch()
    {
        if (isDead || isPunching) return; // Nelze udeřit, pokud je hráč mrtvý nebo již probíhá útok

        StartCoroutine(PunchCoroutine());

        // hude tady zvukovej clip sfx

        swingSFX.Play();
    }

    private System.Collections.IEnumerator PunchCoroutine()
    {
        // Set before the first yield, so it is already true when StartCoroutine returns and a
        // second click is ignored.
        isPunching = true;

        // Zastaví pohyb běhěm pohybu
        rb.linearVelocity = Vector2.zero;
        moveDirection = Vector2.zero;


        // Vyber správné pěstní sprity podle posledního směru
        Sprite[] currentFistSprites;
        if (lastDirection.y > 0)
        {
            currentFistSprites = fistUpSprites;
        }
        else if (lastDirection.y < 0)
        {
            currentFistSprites = fistDownSprites;
        }
        else if (lastDirection.x > 0)
        {
            currentFistSprites = fistRightSprites;
        }
        else if (lastDirection.x < 0)
        {
            currentFistSprites = fistLeftSprites;
        }
        else
        {
            currentFistSprites = fistDownSprites; // Výchozí
        }

        // Frame kdy se ude
        int hitFrame = currentFistSprites.Length > 1 ? 1 : 0;

        // Proces přes pěstní sprity
        for (int i = 0; i < currentFistSprites.Length; i++)
        {
            // Nastav aktuální pěstní sprite
            spriteRenderer.sprite = currentFistSprites[i];

            // Proveď kontrolu poškození na hit framu
            if (i == hitFrame)
            {
                // Nastavení parametrů útokuu
                float attackRange = 2f; // Rozsah kruhového útoku
                float detectionAngle = 120f; // směr

                // Obkružuje áčko, hledajíc nepřátele v rozsahu
                Collider2D[] hitEnemies = Physics2D.OverlapCircleAll(transform.position, attackRange);

                foreach (Collider2D hit in hitEnemies)
                {
                    if (hit.CompareTag("zombie")) // Kontroluje ZOMBIE TAG !!!
                    {
                        // Vypočítá směr k nepřteli
                        Vector2 directionToEnemy = (hit.transform.position - transform.position).normalized;

                        // Kontroluje, jestli je nepritel v áčku
                        if (Vector2.Angle(lastDirection, directionToEnemy) <= detectionAngle / 2f) //NARAAAAZ
                        {
                            ZombieEnemy enemy = hit.GetComponent<ZombieEnemy>();
                            if (enemy != null)
                            {
                                enemy.TakeDamage(damage);

                                // Zvuk po zásahu animace
                                hitSfx.Play();
                                Debug.Log("YOu are DED");
                            }

                        }


                    }
                }


            }


            // Čekání na další ran aninmace
            yield return new WaitForSeconds(0.3f);
        }
        // Ted jsem zivej
        isPunching = false;
    }

    public void Death()
    {
        if (isDead) return; // Pokud je hráč již mrtvý, nic nedělej

        isDead = true; // Nastaví stav hráče na mrtvý
        gameHUD.enabled = false;
        deathHUD.enabled = true;

        // Další akce jako zastavení pohybu a zobrazení smrti
        rb.linearVelocity = Vector2.zero;
        // Needs at least one death sprite.
        spriteRenderer.sprite = deathSprites[0];
    }


    public void TakeDamage(int damage)
    {
        health -= damage;
        UpdateHP(health); // Aktualizace HP

        Debug.Log("ZDRAVÍ: " + health.ToString());

        if (health <= 0)
        {
            Death(); // Volání funkce Death pro smrt hráče
            // Shows 0 instead of a negative number; health itself stays below 0.
            UpdateHP(0); // Aktualizace HP na 0 při smrti
        }
    }

    public void UpdateBatteryHUD()
    {
        int spriteIndex = 0;
        // Bands of 20: 55 picks index 2 and 0 picks index 5, so all tiers need six sprites. A
        // shorter array leaves the image unchanged.
        if (batteryLife >= 80f) spriteIndex = 0;
        else if (batteryLife >= 60f) spriteIndex = 1;
        else if (batteryLife >= 40f) spriteIndex = 2;
        else if (batteryLife >= 20f) spriteIndex = 3;
        else if (batteryLife > 0f) spriteIndex = 4;
        else spriteIndex = 5;

        if (batteryLifeSprites != null && batteryLifeSprites.Length > spriteIndex)
        {
            hudUkazatel.sprite = batteryLifeSprites[spriteIndex];
        }
    }

}
