// Scény hry postavené v kódu tak, jak by je zapojil inspektor Unity.
// Sprity a zvuky jsou prázdné zástupky se jménem.
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;

public static class Sceny
{
    /// <summary>
    /// Builds the menu scene. One root Canvas carries every menu script, so each button's listener
    /// is a method of a component on that same object. The four menu panels start hidden and are
    /// reached through sw's ShowTUT, ShowSet, ShowLVL and ShowShop.
    /// </summary>
    public static void Menu()
    {
        // A null parent makes Obj create a root object.
        GameObject canvas = Obj("Canvas", null);
        canvas.AddComponent<Canvas>();
        switchCanvas sw = canvas.AddComponent<switchCanvas>();
        LevelManager lm = canvas.AddComponent<LevelManager>();
        QuitGame quit = canvas.AddComponent<QuitGame>();
        SliderUI slider = canvas.AddComponent<SliderUI>();
        EnabledLevels levels = canvas.AddComponent<EnabledLevels>();
        ScoreManager shop = canvas.AddComponent<ScoreManager>();
        // Skore is added without keeping a reference, and none of its fields are set here.
        canvas.AddComponent<Skore>();
        UpdateScoreText scoreText = canvas.AddComponent<UpdateScoreText>();
        WordTrigger egg = canvas.AddComponent<WordTrigger>();

        // MeinMenu is made with Obj, not Panel, so it stays active and has no Back button. It is
        // the only menu screen that is active at start.
        sw.MeinMenu = Obj("MainMenu", canvas);
        // Each Tlacitko call binds the method group to one instance. Here lm.LoadNextLevel runs on
        // this Canvas's LevelManager when the button's onClick is invoked.
        Tlacitko("Play", sw.MeinMenu, "Hrát", lm.LoadNextLevel);
        Tlacitko("Tutorial", sw.MeinMenu, "Návod", sw.ShowTUT);
        Tlacitko("Settings", sw.MeinMenu, "Nastavení", sw.ShowSet);
        Tlacitko("Levels", sw.MeinMenu, "Levely", sw.ShowLVL);
        Tlacitko("Shop", sw.MeinMenu, "Obchod", sw.ShowShop);
        Tlacitko("Quit", sw.MeinMenu, "Konec", quit.Quit);
        // The score text starts empty. This line only hands the field to UpdateScoreText.
        scoreText.textSkore = Text("Score", sw.MeinMenu, "");

        // Panel creates "TutorialPanel" already inactive. Anything added under it, like the text
        // below, is inactive in hierarchy too, because activeInHierarchy walks up the parents.
        sw.tutorial = Panel("Tutorial", canvas, sw);
        Text("TutorialText", sw.tutorial, "WASD chůze, Shift běh, F baterka, E použít, Tab informace, levé tlačítko myši úder, Esc pauza");

        sw.settings = Panel("Settings", canvas, sw);
        // The Slider is created bare: no listener is added here, and its value starts at 0.
        slider.sliderZvuk = Obj("Volume", sw.settings).AddComponent<Slider>();
        slider.textProZobrazeniZvuk = Text("VolumeText", sw.settings, "");
        // The mixer is built in code with only a name. Until something calls SetFloat for a
        // parameter name, GetFloat on that name returns false.
        slider.mixer = new AudioMixer { name = "Mixer" };

        sw.levelSelector = Panel("Levels", canvas, sw);
        // The array order is the index order: element 0 calls lm.LoadLevel("Level1") and element 1
        // calls lm.LoadLevel("Level2"). The lambdas capture literal names.
        levels.buttons = new[]
        {
            Tlacitko("Level1", sw.levelSelector, "Level 1", () => lm.LoadLevel("Level1")),
            Tlacitko("Level2", sw.levelSelector, "Level 2", () => lm.LoadLevel("Level2")),
        };

        sw.shop = Panel("Shop", canvas, sw);
        shop.totalScoreText = Text("ShopScore", sw.shop, "");
        // The prices are set in code, and the button labels below repeat 100, 300 and 150 by hand.
        // Changing a price means editing its label as well.
        shop.cenaItem1 = 100;
        shop.cenaItem2 = 300;
        shop.cenaItem3 = 150;
        shop.cenaItem4 = 200;
        shop.cenaItem5 = 250;
        Tlacitko("BuyFlashlight", sw.shop, "Lepší svítilna (100)", shop.BuyBetterFlashlight);
        // Each checkmark is a separate text object that is active when created. .gameObject hands
        // the object, not the text component, to the shop.
        shop.checkmarkSvitilna = Text("FlashlightCheck", sw.shop, "✔").gameObject;
        Tlacitko("BuyFlashlight2", sw.shop, "Svítilna 2 (300)", shop.BuyBetterFlashlight2);
        shop.checkmarkSvitilna2 = Text("Flashlight2Check", sw.shop, "✔").gameObject;
        Tlacitko("BuyStamina", sw.shop, "Výdrž (150)", shop.BuyBetterStamina);
        shop.checkmarkStamina = Text("StaminaCheck", sw.shop, "✔").gameObject;
        Tlacitko("BuyCompass", sw.shop, "Kompas (250)", shop.BuyKompas);
        shop.checkmarkPistole = Text("CompassCheck", sw.shop, "✔").gameObject;

        // Passing play as true calls Play while the scene is still being built, before Engine.Load
        // calls any script's Awake.
        egg.secondAudioSource = Zvuk(Obj("Music", canvas), "hudba_menu", true);
        // Passing a null clip leaves this source with no clip assigned.
        egg.audioSource = Zvuk(Obj("EasterEggSound", canvas), null, false);
        egg.sourceImage = Obj("EasterEgg", canvas).AddComponent<Image>();
        // The images are named strasak0 to strasak2, but the sounds count from 1: Range(1, 3)
        // yields 1, 2, 3, giving jumpscare1 to jumpscare3.
        egg.imageList = Sprity("strasak", 3);
        egg.soundList = Enumerable.Range(1, 3).Select(i => new AudioClip { name = "jumpscare" + i }).ToArray();
    }

    // Level1 i Level2: hráč, baterka, generátor s klávesnicí, papírek s PINem, baterie, zombie, lampa, východ
    public static void Level(string nextScene)
    {
        // Builds one gameplay scene. Both level scenes get this same layout and differ only in
        // nextScene, which is stored on the exit's NextLevel. The HUD Canvas is kept for
        // p.gameHUD.
        GameObject hud = Obj("HUD", null);
        Canvas gameHUD = hud.AddComponent<Canvas>();

        GameObject player = Obj("Player", null);
        // The tag must match exactly, since FindWithTag compares with ==. A lookup for "player"
        // would not find this object.
        player.tag = "Player";
        SpriteRenderer playerSprite = player.AddComponent<SpriteRenderer>();
        PlayerScript p = player.AddComponent<PlayerScript>();
        p.rb = player.AddComponent<Rigidbody2D>();
        p.footsteps = Zvuk(player, "kroky", false);
        p.runningFootsteps = Zvuk(player, "beh", false);
        p.breatheSound = Zvuk(player, "dech", false);
        p.swingSFX = Zvuk(player, "mach", false);
        p.hitSfx = Zvuk(player, "zasah", false);
        // Each direction gets two frames, e.g. stoji_dolu0 and stoji_dolu1. Death gets one,
        // mrtvy0.
        p.idleDownSprites = Sprity("stoji_dolu", 2);
        p.idleUpSprites = Sprity("stoji_nahoru", 2);
        p.idleLeftSprites = Sprity("stoji_vlevo", 2);
        p.idleRightSprites = Sprity("stoji_vpravo", 2);
        p.fistDownSprites = Sprity("uder_dolu", 2);
        p.fistUpSprites = Sprity("uder_nahoru", 2);
        p.fistLeftSprites = Sprity("uder_vlevo", 2);
        p.fistRightSprites = Sprity("uder_vpravo", 2);
        p.walkDownSprites = Sprity("jde_dolu", 2);
        p.walkUpSprites = Sprity("jde_nahoru", 2);
        p.walkLeftSprites = Sprity("jde_vlevo", 2);
        p.walkRightSprites = Sprity("jde_vpravo", 2);
        p.deathSprites = Sprity("mrtvy", 1);
        // Index 0 exists only because Sprity was called with count 2. With a count of 0 this line
        // would throw IndexOutOfRangeException.
        playerSprite.sprite = p.idleDownSprites[0];

        // The flashlight is a child of the player, so it is active in hierarchy only while the
        // player is. Its tag is the lowercase "flashlight".
        GameObject flashlight = Obj("Flashlight", player);
        flashlight.tag = "flashlight";
        // Svetlo(flashlight, 2, 5) gives intensity 2 and an outer radius of 5.
        p.baterkaSvetlo = Svetlo(flashlight, 2, 5);

        // These are the starting HUD texts: HP "100", an empty total score and a level score of
        // "00/10".
        p.healthText = Text("HP", hud, "100");
        p.totalScoreText = Text("TotalScore", hud, "");
        p.outputLocalScore = Text("LevelScore", hud, "00/10");
        p.textProVypis = Text("Objectives", hud, "");
        p.zadani = new[] { "1. Seber 10 baterií", "2. Vypni generátor" };
        p.hudUkazatel = Obj("Battery", hud).AddComponent<Image>();
        // Six battery frames, baterie_hud0 to baterie_hud5. The next line needs this array filled
        // first, to show frame 0.
        p.batteryLifeSprites = Sprity("baterie_hud", 6);
        p.hudUkazatel.sprite = p.batteryLifeSprites[0];
        p.gameHUD = gameHUD;

        // The death screen, and the info canvas below, are separate root canvases. Nothing in this
        // method hides them.
        GameObject death = Obj("DeathScreen", null);
        p.deathHUD = death.AddComponent<Canvas>();
        GameOverUI gameOver = death.AddComponent<GameOverUI>();
        Text("DeathText", death, "Zemřel jsi");
        Tlacitko("Restart", death, "Znovu", gameOver.RestartCurrent);
        Tlacitko("DeathToMenu", death, "Menu", gameOver.Menu);

        GameObject info = Obj("Info", null);
        p.infoHUD = info.AddComponent<Canvas>();
        Text("InfoText", info, "Najdi papírek s PINem, vypni generátor, seber baterie a dojdi k východu.");

        // The level layout: the generator at (8, 0), the note at (8, 6), the batteries around x =
        // -11, the zombie at (0, 12), the lamp at (0, -8) and the exit at (16, 0).
        GameObject generator = Obj("Generator", null, 8, 0);
        Generator gen = generator.AddComponent<Generator>();
        // hrac is a private field, so Nastav sets it by reflection. Renaming the field makes this
        // line throw while the scene is being built.
        Nastav(gen, "hrac", player.transform);
        gen.genLight = Svetlo(generator, 1, 2);
        gen.brrrrrrr = Zvuk(generator, "generator", true);
        gen.idUkolu = 1;
        gen.eKeyImage = Eko("GeneratorE", generator);
        // The keypad is its own root canvas, handed to the generator as gen.minihra1.
        GameObject keypad = Obj("Keypad", null);
        gen.minihra1 = keypad.AddComponent<Canvas>();
        // Twelve keys. foreach gives each iteration its own znak, so the "7" button calls
        // gen.OnButtonClick("7"), not the last key "#".
        foreach (string znak in new[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "*", "x", "#" })
        {
            Tlacitko(znak, keypad, znak, () => gen.OnButtonClick(znak));
        }
        gen.displayText = Text("Display", keypad, "");

        GameObject note = Obj("Note", null, 8, 6);
        showPIN pin = note.AddComponent<showPIN>();
        Nastav(pin, "hrac", player.transform);
        // The note gets the same Generator instance that the keypad buttons call, not a copy.
        Nastav(pin, "generatorSkript", gen);
        pin.eKeyImage = Eko("NoteE", note);
        GameObject pinCanvas = Obj("PinCanvas", null);
        pin.pinCanvas = pinCanvas.AddComponent<Canvas>();
        pin.pintext = Text("PinText", pinCanvas, "");

        // Nine batteries in a 3×3 grid. i / 3 is integer division, so i = 0 gives (-10, -1), i = 4
        // gives (-11, 0) and i = 8 gives (-12, 1).
        for (int i = 0; i < 9; i++)
        {
            GameObject battery = Obj("Battery" + (i + 1), null, -10 - i / 3, i % 3 - 1);
            battery.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "baterie" };
            battery.AddComponent<PickupFent>();
        }

        GameObject zombie = Obj("Zombie", null, 0, 12);
        zombie.tag = "zombie";
        zombie.AddComponent<NavMeshAgent>();
        // Physics2D.OverlapCircleAll looks for a Collider2D. Without this component, no overlap
        // query would return the zombie.
        zombie.AddComponent<Collider2D>();
        ZombieEnemy z = zombie.AddComponent<ZombieEnemy>();
        // The renderer is added after ZombieEnemy and then assigned to its field, so GetComponent
        // order does not matter here.
        z.spriteRenderer = zombie.AddComponent<SpriteRenderer>();
        z.idleDownSprites = Sprity("zombie_stoji_dolu", 2);
        z.idleUpSprites = Sprity("zombie_stoji_nahoru", 2);
        z.idleLeftSprites = Sprity("zombie_stoji_vlevo", 2);
        z.idleRightSprites = Sprity("zombie_stoji_vpravo", 2);
        z.walkDownSprites = Sprity("zombie_jde_dolu", 2);
        z.walkUpSprites = Sprity("zombie_jde_nahoru", 2);
        z.walkLeftSprites = Sprity("zombie_jde_vlevo", 2);
        z.walkRightSprites = Sprity("zombie_jde_vpravo", 2);
        z.attackDownSprites = Sprity("zombie_utok_dolu", 2);
        z.attackUpSprites = Sprity("zombie_utok_nahoru", 2);
        z.attackLeftSprites = Sprity("zombie_utok_vlevo", 2);
        z.attackRightSprites = Sprity("zombie_utok_vpravo", 2);
        z.spriteRenderer.sprite = z.idleDownSprites[0];
        // deathSprite is a private field, set through reflection like hrac.
        Nastav(z, "deathSprite", new Sprite { name = "zombie_mrtva" });

        GameObject lamp = Obj("Lamp", null, 0, -8);
        // Svetlo's returned Light2D is dropped here. Only the SanityZvysovaniSvetlo script gets a
        // reference, and that is to the player's transform.
        Svetlo(lamp, 1, 3);
        lamp.AddComponent<SanityZvysovaniSvetlo>().playerPozice = player.transform;

        GameObject exit = Obj("Exit", null, 16, 0);
        NextLevel next = exit.AddComponent<NextLevel>();
        next.playerPozice = player.transform;
        // The scene name is stored exactly as passed to Level.
        next.nextSceneName = nextScene;
        next.eKeyImage = Eko("ExitE", exit);

        GameObject compassHud = Obj("CompassHUD", null);
        // The compass HUD is its own root canvas. The player script gets that Canvas, while Kompas
        // sits on a child object.
        p.kompasHud = compassHud.AddComponent<Canvas>();
        GameObject compass = Obj("Compass", compassHud);
        Kompas k = compass.AddComponent<Kompas>();
        k.compassImage = compass.AddComponent<Image>();
        k.compassImage.sprite = new Sprite { name = "strelka" };
        k.playerPos = player.transform;
        // Kompas gets both transforms: the player as its origin and the exit as its target.
        k.Exit = exit.transform;

        GameObject pause = Obj("Pause", null);
        PauseMenu pm = pause.AddComponent<PauseMenu>();
        pm.player = player;
        pm.gen = gen;
        pm.hudCanvas = hud;
        // pm.pauseMenu is created with Obj, not Panel, so it starts active. Nothing here hides it.
        pm.pauseMenu = Obj("PauseMenu", pause);
        Tlacitko("Resume", pm.pauseMenu, "Pokračovat", pm.ResumeGame);
        Tlacitko("PauseToMenu", pm.pauseMenu, "Menu", pm.GoMenu);

        GameObject sounds = Obj("ScarySounds", null);
        RandomZvuk scary = sounds.AddComponent<RandomZvuk>();
        // This source has no clip of its own. The three clips strasidelny1 to strasidelny3 are
        // handed to RandomZvuk separately.
        scary.zdrojZvuku = Zvuk(sounds, null, false);
        scary.zvuky = Enumerable.Range(1, 3).Select(i => new AudioClip { name = "strasidelny" + i }).ToArray();
    }

    /// <summary>
    /// The parent is set first and then the position, and x and y are world coordinates.
    /// parent?.transform yields null for a null parent, which makes a root object.
    /// </summary>
    static GameObject Obj(string name, GameObject parent, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent?.transform;
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    // Skrytý panel menu s tlačítkem Zpět (jméno panelu + "Back")
    static GameObject Panel(string name, GameObject canvas, switchCanvas sw)
    {
        GameObject panel = Obj(name + "Panel", canvas);
        // The panel is hidden before its Back button is added. Being a child, the button stays
        // inactive in hierarchy until the panel is shown.
        panel.SetActive(false);
        Tlacitko(name + "Back", panel, "Zpět", sw.ShowMain);
        return panel;
    }

    /// <summary>
    /// The label and the Button share one object. The Button is returned so callers such as
    /// levels.buttons can keep it.
    /// </summary>
    static Button Tlacitko(string name, GameObject parent, string label, UnityAction click)
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<TextMeshProUGUI>().text = label;
        Button button = go.AddComponent<Button>();
        // AddListener appends, so each call of this helper wires exactly one listener to its own
        // new button.
        button.onClick.AddListener(click);
        return button;
    }

    static TextMeshProUGUI Text(string name, GameObject parent, string text)
    {
        // The text component gets its own new child object under parent. Callers that need the
        // object, like the checkmarks, read .gameObject.
        TextMeshProUGUI t = Obj(name, parent).AddComponent<TextMeshProUGUI>();
        t.text = text;
        return t;
    }

    // Obrázek klávesy E nad objektem
    static Image Eko(string name, GameObject parent)
    {
        Image image = Obj(name, parent).AddComponent<Image>();
        // Every E prompt gets a new Sprite named "klavesa_E"; they do not share one Sprite
        // instance.
        image.sprite = new Sprite { name = "klavesa_E" };
        return image;
    }

    static AudioSource Zvuk(GameObject go, string clip, bool play)
    {
        AudioSource source = go.AddComponent<AudioSource>();
        // A null clip name leaves clip null. Any other string becomes a new AudioClip with that
        // name.
        source.clip = clip == null ? null : new AudioClip { name = clip };
        if (play) source.Play();
        return source;
    }

    static Light2D Svetlo(GameObject go, float intensity, float radius)
    {
        Light2D light = go.AddComponent<Light2D>();
        // intensity and pointLightOuterRadius are the only Light2D settings changed here. The
        // color keeps its default.
        light.intensity = intensity;
        light.pointLightOuterRadius = radius;
        return light;
    }

    static Sprite[] Sprity(string name, int count)
    {
        // The names run from name + "0" to name + (count - 1), so Sprity("baterie_hud", 6) gives
        // baterie_hud0 to baterie_hud5. A count of 0 gives an empty array, and a negative count
        // makes Enumerable.Range throw ArgumentOutOfRangeException.
        return Enumerable.Range(0, count).Select(i => new Sprite { name = name + i }).ToArray();
    }

    // Soukromé pole [SerializeField], které v Unity zapojí inspektor
    static void Nastav(object script, string field, object value)
    {
        // NonPublic | Instance finds only non-public instance fields visible on the runtime type,
        // so public fields and private fields of base classes are missed. When nothing matches,
        // GetField returns null and SetValue throws NullReferenceException. A value of the wrong
        // type makes SetValue throw ArgumentException.
        script.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(script, value);
    }
}
