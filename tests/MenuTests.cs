/*
 * Checks the Menu scene through console commands: panel switching, the volume slider, level
 * buttons, quitting, the shop, a typed secret word and the saved score. Save files are written
 * into the test folder beforehand, and a second Start in the same folder acts as a restart, so the
 * tests can show what is kept between runs.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Hrac
{
    [Fact]
    public void EachMenuButtonShowsOnlyItsPanel()
    {
        Start();
        string[] panely = { "MainMenu", "TutorialPanel", "SettingsPanel", "LevelsPanel", "ShopPanel" };
        foreach (string panel in new[] { "Tutorial", "Settings", "Levels", "Shop" })
        {
            Do("click " + panel);
            // After each menu button exactly one panel is on screen, and its Back button leaves
            // only MainMenu.
            Assert.Equal(new[] { panel + "Panel" }, panely.Where(p => Radek(p) != null));
            Do("click " + panel + "Back");
            Assert.Equal(new[] { "MainMenu" }, panely.Where(p => Radek(p) != null));
        }
    }

    [Fact]
    public void VolumeSliderSetsMixerAndIsKeptForNextStart()
    {
        Start();
        Do("click Settings");
        // A value that is not a number returns the help text and changes nothing.
        Assert.StartsWith("Příkazy:", Hra.Do("slide Volume padesát"));
        Do("slide Volume 50");
        // Volume 50 sets the mixer to -47.5 dB and shows as "050%". After a restart the slider
        // reads 50 again.
        Assert.Contains("SliderUI mixer.Volume=-47.5 volume=50", Radek("Canvas"));
        Assert.Equal("VolumeText | \"050%\"", Radek("VolumeText"));
        Start();
        Do("click Settings");
        Assert.Equal("Volume | posuvník 50", Radek("Volume"));
    }

    [Fact]
    public void UnlockedLevelButtonAndPlayLoadTheirLevels()
    {
        // A saved level of 2 unlocks the Level2 button, while Play still loads Level1.
        Soubor("levels.json", "{\"level\": 2}");
        Start();
        Do("click Levels", "click Level2");
        Assert.Equal("Level2", Scena);
        Start();
        Do("click Play");
        Assert.Equal("Level1", Scena);
    }

    [Fact]
    public void WithoutSavedLevelOnlyTheFirstButtonClicks()
    {
        Start();
        Do("click Levels");
        Assert.Equal("Level2 | \"Level 2\" | tlačítko zamčeno", Radek("Level2"));
        Assert.Equal("Nelze kliknout: Level2\n", Hra.Do("click Level2"));
        Do("click Level1");
        Assert.Equal("Level1", Scena);
    }

    [Fact]
    public void QuitEndsTheProgram()
    {
        StringWriter obrazovka = new StringWriter();
        // Clicking Quit sets the quit flag, so Main stops before "look" and nothing is printed.
        Console.SetIn(new StringReader("click Quit\nlook\n"));
        Console.SetOut(obrazovka);
        Hra.Main(new[] { slozka });
        Assert.Equal("", obrazovka.ToString());
    }

    [Fact]
    public void ShopBuysTicksAndKeepsPurchases()
    {
        // Starting from 400, the compass costs 250 and leaves 150, and a 100-point purchase leaves
        // 50. Both are still there after a restart, with the compass stored under "pistole".
        Soubor("scoreData.json", "{\"totalScore\":400}");
        Start();
        Do("click Shop", "click BuyCompass");
        Assert.Equal("ShopScore | \"Celkové skóre: 150\"", Radek("ShopScore"));
        Assert.NotNull(Radek("CompassCheck"));
        Skript<ScoreManager>().BuyItemTest("sanitka", 100);
        Start();
        Do("click Shop");
        Assert.Equal("ShopScore | \"Celkové skóre: 50\"", Radek("ShopScore"));
        Assert.NotNull(Radek("CompassCheck"));
        Assert.Contains("\"sanitka\":true,\"pistole\":true", Soubor("scoreData.json"));
    }

    [Fact]
    public void ShopRefusesTooLittleScoreAndSecondPurchase()
    {
        Soubor("scoreData.json", "{\"totalScore\":500}");
        Start();
        // 500 pays for one compass, leaving 250. The second compass and the better flashlight are
        // refused, and the file keeps only the one purchase.
        Do("click Shop", "click BuyCompass", "click BuyCompass", "click BuyFlashlight2");
        Assert.Equal("ShopScore | \"Celkové skóre: 250\"", Radek("ShopScore"));
        Assert.Null(Radek("Flashlight2Check"));
        Assert.Equal("{\"totalScore\":250,\"lepsiSvitilna\":false,\"lepsiSvitilna2\":false,\"lepsiStamina\":false,\"sanitka\":false,\"pistole\":true}", Soubor("scoreData.json"));
    }

    [Fact]
    public void Sigma45SlidesPictureInWithSoundAndOutAgain()
    {
        Start();
        // "sigma45" is typed in one frame. After 120 frames the picture is in with a jumpscare
        // sound and the music stopped, and 420 frames later everything is back as before.
        Do("type sigma45", "wait 120");
        Assert.Matches("^EasterEgg \\| obrázek strasak\\d průhlednost 1$", Radek("EasterEgg"));
        Assert.Matches("jumpscare\\d hraje$", Radek("EasterEggSound"));
        Assert.EndsWith("ticho", Radek("Music"));
        Do("wait 420");
        Assert.Equal("EasterEgg | obrázek skrytý", Radek("EasterEgg"));
        Assert.EndsWith("ticho", Radek("EasterEggSound"));
        Assert.EndsWith("hraje", Radek("Music"));
    }

    [Fact]
    public void MenuShowsSavedScoreAndAddScoreSavesIt()
    {
        // The extra "A" field in the file does not stop the score of 77 from loading.
        Soubor("score.json", "{\"A\":\"A\", \"score\":77}");
        Start();
        Assert.Equal("Score | \"Skóre: 77\"", Radek("Score"));
        int oznameno = 0;
        Action<int> posluchac = s => oznameno = s;
        Skore.OnScoreUpdated += posluchac;
        Skript<Skore>().AddScore(5);
        // The event is static, so the listener is removed to keep it from reacting in later tests.
        Skore.OnScoreUpdated -= posluchac;
        Assert.Equal(82, oznameno);
        Start();
        Assert.Equal("Score | \"Skóre: 82\"", Radek("Score"));
    }
}
