/*
 * Plays Level1 through the same text commands as the console host and checks the screen lines from
 * Look, the player script's fields and the save files. Each test starts a fresh game in its own
 * temporary folder, sometimes after writing save files there first. It then clicks Play to load
 * Level1 and steers with keys held for a number of frames, so frame counts stand for distances and
 * durations. Objects are reached either by their name on the screen or by script type through
 * Skript.
 */
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

public class LevelTests : Hrac
{
    /// <summary>
    /// Looked up anew on every use, so after a scene reload it returns the new player.
    /// </summary>
    PlayerScript Postava => Skript<PlayerScript>();

    [Fact]
    public void BoughtUpgradesChangeTheLevelAlsoAfterBatteries()
    {
        // The bought upgrades are written before starting. The run then collects batteries,
        // pauses, goes back to Menu and plays again, so the effects are checked on a reloaded
        // level.
        Soubor("scoreData.json", "{\"lepsiSvitilna2\":true,\"lepsiStamina\":true,\"sanitka\":true,\"pistole\":true}");
        Start();
        Do("click Play", "a 96", "wait 300", "esc", "click PauseToMenu", "click Play");
        Assert.Equal("Flashlight | světlo 3 dosah 17.5 barva (0.68, 0.85, 1)", Radek("Flashlight"));
        Assert.Equal(200, Postava.maxStamina);
        Assert.Equal(200, Postava.health);
        Assert.Equal(8.5f, Postava.moveSpeed, 3);
        Assert.Equal("CompassHUD (0, 0) | zobrazeno", Radek("CompassHUD"));
    }

    [Fact]
    public void KeysWalkAndShiftRunsOnStamina()
    {
        Start();
        // Walking right for 60 frames and one more frame ends at x = 5. The same with Shift ends
        // at 12.5, so sprinting covers 7.5, one and a half times the walking distance.
        Do("click Play", "d 60");
        Assert.Matches("sprite jde_vpravo\\d .*zvuk kroky hraje", Radek("Player"));
        Do("wait 1");
        Assert.Equal(5f, Postava.transform.position.x, 3);
        Do("d+shift 60");
        Assert.Contains("zvuk beh hraje", Radek("Player"));
        Do("wait 1");
        Assert.Equal(12.5f, Postava.transform.position.x, 3);
        // Sprinting drains stamina to about 80, and the next 60 walking frames bring it back to
        // about 90.
        Assert.InRange(Postava.stamina, 80, 81);
        Do("d 60");
        Assert.InRange(Postava.stamina, 89, 91);
        Do("wait 60");
        Assert.Matches("sprite stoji_vpravo\\d", Radek("Player"));
    }

    [Fact]
    public void FlashlightTogglesAndSanityFallsInTheDark()
    {
        Start();
        // F switches the light to intensity 0. 180 frames in the dark leave sanity at 95, and 60
        // lit frames raise it to about 95.5.
        Do("click Play", "f");
        Assert.StartsWith("Flashlight | světlo 0 ", Radek("Flashlight"));
        Do("wait 180");
        Assert.Equal(95, Postava.sanity);
        Do("f", "wait 60");
        Assert.StartsWith("Flashlight | světlo 2 ", Radek("Flashlight"));
        Assert.InRange(Postava.sanity, 95.4f, 95.6f);
        Do("wait 300");
        Assert.Equal(99, Postava.batteryLife);
    }

    [Fact]
    public void BatteryHudSpriteStepsDownToEmpty()
    {
        Start();
        Do("click Play");
        // Each battery level is set and then held for 301 frames before the HUD sprite is read:
        // 80.5 shows hud1, 30.5 shows hud3 and 0.5 shows hud5.
        foreach ((float zivot, string sprite) in new[] { (80.5f, "baterie_hud1"), (30.5f, "baterie_hud3"), (0.5f, "baterie_hud5") })
        {
            Postava.batteryLife = zivot;
            Do("wait 301");
            Assert.Equal("Battery | obrázek " + sprite + " průhlednost 1", Radek("Battery"));
        }
        // With the battery drained this far, F no longer lights the flashlight.
        Do("f");
        Assert.StartsWith("Flashlight | světlo 0 ", Radek("Flashlight"));
    }

    [Fact]
    public void LampAddsSanity()
    {
        Start();
        // Walking down for 96 frames brings the player to the lamp, where sanity set to 50 climbs
        // to 55–56 within 61 frames.
        Do("click Play", "s 96");
        Postava.sanity = 50;
        Do("wait 61");
        Assert.InRange(Postava.sanity, 55, 56);
    }

    [Fact]
    public void TabShowsInfoWhileHeld()
    {
        Start();
        // Info is shown only while Tab is held. It is still listed as "skryto" one frame later,
        // because Look hides only objects under a disabled parent canvas.
        Do("click Play", "tab 5");
        Assert.Equal("Info (0, 0) | zobrazeno", Radek("Info"));
        Do("wait 1");
        Assert.Equal("Info (0, 0) | skryto", Radek("Info"));
    }

    [Fact]
    public void BatteriesFlyToPlayerAndAddScore()
    {
        Start();
        // After 20 frames Battery2 has already moved toward the player. After 300 it is gone and
        // counts as nine of ten, and the 270 total is saved to the file.
        Do("click Play", "a 96", "wait 20");
        Assert.True(Pozice("Battery2").x > -10);
        Do("wait 300");
        Assert.Null(Radek("Battery2"));
        Assert.Equal("LevelScore | \"09/10\"", Radek("LevelScore"));
        Assert.Equal("TotalScore | \"Skóre: 270\"", Radek("TotalScore"));
        Assert.Contains("\"totalScore\":270", Soubor("scoreData.json"));
    }

    [Fact]
    public void RightPinSwitchesGeneratorOff()
    {
        Start();
        // The keypad buttons are named after the digits, so the PIN is entered with one click per
        // character.
        Do("click Play", "d 96", "e");
        Assert.Equal("Keypad (0, 0) | zobrazeno", Radek("Keypad"));
        foreach (char znak in Skript<Generator>().GetPIN())
        {
            Do("click " + znak);
        }
        Assert.Equal("Generator (8, 0) | Generator idUkolu=1 | světlo 0 dosah 2 barva (1, 1, 1) | zvuk generator ticho", Radek("Generator"));
        Assert.Equal("Keypad (0, 0) | skryto", Radek("Keypad"));
        Assert.Equal("Objectives | \"1. Seber 10 baterií / 2. Splněno - Vypni generátor\"", Radek("Objectives"));
        Assert.Equal("LevelScore | \"01/10\"", Radek("LevelScore"));
        Assert.Equal(300, Postava.totalScore);
    }

    [Fact]
    public void KeypadClearsWrongCodeAndIsClosedUntilE()
    {
        Start();
        Do("click Play");
        // Before E the keypad canvas is disabled, so the digit button is refused as hidden.
        Assert.Equal("Nelze kliknout: 1\n", Hra.Do("click 1"));
        Do("d 96", "e");
        // The chosen wrong code always differs from the PIN: "222" when the PIN is "111",
        // otherwise "111".
        string spatny = Skript<Generator>().GetPIN() == "111" ? "222" : "111";
        Do("click " + spatny[0], "click " + spatny[1], "click " + spatny[2]);
        Assert.Equal("Display | \"Špatné heslo, zkuste znovu!\"", Radek("Display"));
        Do("click 5");
        Assert.Equal("Display | \"5\"", Radek("Display"));
        Assert.EndsWith("zvuk generator hraje", Radek("Generator"));
    }

    [Fact]
    public void NoteShowsPinAndHoldsPlayer()
    {
        Start();
        // While the note is open, 12 frames of W leave y at 6. After E closes it, W moves the
        // player again.
        Do("click Play", "d 96", "w 72", "e");
        Assert.Equal("PinText | \"" + Skript<Generator>().GetPIN() + "\"", Radek("PinText"));
        Do("w 12");
        Assert.Equal(6f, Postava.transform.position.y, 3);
        Do("e", "w 12");
        Assert.Equal("PinCanvas (0, 0) | skryto", Radek("PinCanvas"));
        Assert.True(Postava.transform.position.y > 6.5f);
    }

    [Fact]
    public void ZombieFollowsAttacksAndForgetsPlayerWhoGetsAway()
    {
        Start();
        Do("click Play");
        // Stání má méně snímků než chůze
        Skript<ZombieEnemy>().idleDownSprites = new[] { new Sprite { name = "zombie_stoji" } };
        Do("w 96", "wait 30");
        Assert.True(Pozice("Zombie").y < 11.6f);
        // Waits up to 400 frames for the first hit, which costs 11 to 16 health.
        CekejNa(() => Postava.health < 100, 400);
        Assert.InRange(100 - Postava.health, 11, 16);
        // After fleeing for 360 frames the zombie stops, and its position stays the same for 60
        // more frames.
        Do("s 360");
        Vector3 zombie = Pozice("Zombie");
        Do("wait 60");
        Assert.Equal(zombie, Pozice("Zombie"));
        // Hráč se vrátí: zombie ho znovu vidí a animace běží dál
        Do("w 120", "wait 60");
        Assert.NotEqual(zombie.y, Pozice("Zombie").y);
        // Hrac.Start sends Console.Error to this log, so an exception written while the sprite
        // arrays differ in length would show up here.
        Assert.DoesNotContain("Exception", log.ToString());
    }

    [Fact]
    public void ZombieSeesFartherAtLowSanity()
    {
        foreach (float sanity in new[] { 100f, 15f })
        {
            // Each round uses a new folder, so nothing saved in the first round is read by the
            // second.
            slozka += "x";
            Start();
            Do("click Play");
            Postava.sanity = sanity;
            Do("w 96", "wait 10", "s 72");
            float zombie = Pozice("Zombie").y;
            Do("wait 30");
            // Only at sanity below 20 does the zombie keep following the retreating player.
            Assert.Equal(sanity < 20, Pozice("Zombie").y != zombie);
        }
    }

    [Fact]
    public void PunchHitsZombieInFrontNotBehind()
    {
        Start();
        // Facing down, the punch misses the zombie above and the hit sound stays silent. Turning
        // up with one frame of W makes the next punches land.
        Do("click Play", "w 120", "s 1", "mouse", "wait 40");
        Assert.Contains("zvuk zasah ticho", Radek("Player"));
        Do("w 1");
        for (int i = 0; i < 4; i++)
        {
            Do("mouse", "wait 40");
        }
        Assert.Contains("zvuk zasah hraje", Radek("Player"));
        Assert.NotNull(Radek("Zombie"));
        Do("wait 120");
        Assert.Null(Radek("Zombie"));
    }

    [Fact]
    public void DeathShowsScreenAndRestartOrMenuGoOn()
    {
        Start();
        Do("click Play", "w 120");
        CekejNa(() => Postava.health < 100, 300);
        // Health is padded to three digits, so 88 would show as "088".
        Assert.Equal("HP | \"0" + Postava.health + "\"", Radek("HP"));
        CekejNa(() => Radek("DeathScreen").Contains("zobrazeno"), 1200);
        Do("click Restart");
        Assert.Equal("Level1", Scena);
        Assert.Equal("HP | \"100\"", Radek("HP"));
        Postava.TakeDamage(100);
        Do("click DeathToMenu");
        Assert.Equal("Menu", Scena);
    }

    [Fact]
    public void ExitWithTenOpensNextLevel()
    {
        // Level2 už je odemčený: znovu hraný Level1 uloží zase 2 (hra soubor přepíše odsazený)
        Soubor("levels.json", "{\"level\":2}");
        Start();
        Do("click Play", "a 96", "wait 300", "d 192", "w 72", "e");
        // The PIN is the text between the first pair of quotes on the note line.
        string pin = Radek("PinText").Split('"')[1];
        // Closes the note, walks back to the generator and opens the keypad there.
        Do("e", "s 72", "e");
        Do(pin.Select(c => "click " + c).ToArray());
        Assert.Equal("Objectives | \"1. Seber 10 baterií ✅ / 2. Splněno - Vypni generátor\"", Radek("Objectives"));
        Do("d 96", "e");
        Assert.Equal("Level2", Scena);
        Assert.Contains("\"level\": 2", Soubor("levels.json"));
    }

    [Fact]
    public void ExitRefusedBelowTen()
    {
        Start();
        Do("click Play", "d 192");
        // With fewer than ten the exit prompt is half transparent, E keeps Level1 and no
        // levels.json is written.
        Assert.Equal("ExitE | obrázek klavesa_E průhlednost 0.5", Radek("ExitE"));
        Do("e");
        Assert.Equal("Level1", Scena);
        Assert.False(File.Exists(Path.Combine(slozka, "levels.json")));
    }

    [Fact]
    public void CompassPointsAtExit()
    {
        Soubor("scoreData.json", "{\"pistole\":true}");
        Start();
        Do("click Play");
        Assert.Equal("Compass | Kompas | obrázek strelka průhlednost 1", Radek("Compass"));
        Do("w 48", "wait 1");
        // 48 frames up turn the compass needle to -14.04 degrees.
        Assert.Equal("Compass | Kompas | obrázek strelka průhlednost 1 úhel -14.04", Radek("Compass"));
    }

    [Fact]
    public void EscPausesAndResumesOrGoesToMenu()
    {
        Start();
        Do("click Play", "d 96", "e", "esc");
        // Esc freezes time, opens the pause menu and closes the keypad. While paused, 30 frames of
        // A leave x at 8.
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(Radek("PauseMenu"));
        Assert.Equal("Keypad (0, 0) | skryto", Radek("Keypad"));
        Do("a 30");
        Assert.Equal(8f, Postava.transform.position.x, 3);
        // A second Esc resumes, so the same keys now move the player below x = 7.
        Do("esc", "a 30");
        Assert.True(Postava.transform.position.x < 7);
        Do("esc", "click Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Radek("PauseMenu"));
        // Going to Menu from pause restores the time scale to 1.
        Do("esc", "click PauseToMenu");
        Assert.Equal("Menu", Scena);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ScarySoundPlaysAtStartAndAgainLater()
    {
        Start();
        Do("click Play");
        // The sound plays when the level starts and is stopped here. It stays silent through 2150
        // frames and is playing again within 500 more.
        AudioSource zvuk = Skript<RandomZvuk>().zdrojZvuku;
        Assert.True(zvuk.isPlaying);
        zvuk.Stop();
        Do("wait 2150");
        Assert.False(zvuk.isPlaying);
        Do("wait 500");
        Assert.True(zvuk.isPlaying);
    }
}
