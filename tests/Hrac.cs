using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Náhrada enginu drží stav ve statických polích: testy běží po jednom
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Hráč u konzole: spustí hru ve vlastní složce s daty a píše příkazy jako v example/
public abstract class Hrac
{
    /// <summary>
    /// A new temporary folder per test instance, so save files from other tests are never read.
    /// </summary>
    protected string slozka = Path.Combine(Path.GetTempPath(), "hra-" + Guid.NewGuid().ToString("N"));
    protected StringWriter log = new StringWriter();

    protected void Start()
    {
        // Captures standard error; tests search it for "Exception".
        Console.SetError(log);
        // Nový proces hry by statická pole obchodu vynuloval
        ScoreManager.totalScore = 0;
        ScoreManager.total = 0;
        Hra.Start(slozka);
    }

    protected static string Scena => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

    protected static Vector3 Pozice(string jmeno) => Engine.objects.Find(o => o.name == jmeno).transform.position;

    // Snímek po snímku čeká, až cíl nastane
    protected void CekejNa(Func<bool> cil, int snimku)
    {
        // Stops as soon as the goal holds, and fails if it still does not hold after the frame
        // limit.
        for (int i = 0; i < snimku && !cil(); i++)
        {
            Do("wait 1");
        }
        Assert.True(cil());
    }

    protected void Do(params string[] prikazy)
    {
        foreach (string prikaz in prikazy)
        {
            // Every command must return empty, so a refused click or the help text fails the test.
            Assert.Equal("", Hra.Do(prikaz));
        }
    }

    // Řádek obrazovky daného objektu, null když není vidět
    protected string Radek(string jmeno)
    {
        // Needs an exact name or the name plus a space, so "Battery" does not match "Battery2".
        return Hra.Look().Split('\n').FirstOrDefault(r => r == jmeno || r.StartsWith(jmeno + " "));
    }

    protected static T Skript<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    protected void Soubor(string jmeno, string obsah)
    {
        Directory.CreateDirectory(slozka);
        File.WriteAllText(Path.Combine(slozka, jmeno), obsah);
    }

    protected string Soubor(string jmeno)
    {
        return File.ReadAllText(Path.Combine(slozka, jmeno));
    }
}
