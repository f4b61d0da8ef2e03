// Start hry: konzolový hostitel místo Unity. Registruje scény, krokuje snímky,
// bere psané příkazy a na "look" vypíše obrazovku.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;

public static class Hra
{
    /// <summary>
    /// Returned instead of acting when a key word is unknown or a slide value is not a number, so a
    /// bad line changes nothing.
    /// </summary>
    const string Napoveda = "Příkazy: KLÁVESA[+KLÁVESA...] [snímky] (w a s d up down left right shift e f tab esc mouse), "
        + "wait N, type TEXT, click JMÉNO, slide JMÉNO HODNOTA, look, quit\n";

    /// <summary>
    /// Key words that commands can use. Several can be joined with "+", so "d+shift" holds D and
    /// left Shift together.
    /// </summary>
    static readonly Dictionary<string, KeyCode> klavesy = new Dictionary<string, KeyCode>
    {
        ["w"] = KeyCode.W, ["a"] = KeyCode.A, ["s"] = KeyCode.S, ["d"] = KeyCode.D,
        ["up"] = KeyCode.UpArrow, ["down"] = KeyCode.DownArrow, ["left"] = KeyCode.LeftArrow, ["right"] = KeyCode.RightArrow,
        ["shift"] = KeyCode.LeftShift, ["e"] = KeyCode.E, ["f"] = KeyCode.F, ["tab"] = KeyCode.Tab,
        ["esc"] = KeyCode.Escape, ["mouse"] = KeyCode.Mouse0,
    };

    public static void Main(string[] args)
    {
        // The first argument names the save folder, "save" by default.
        Start(args.Length > 0 ? args[0] : "save");
        string line;
        // The quit flag is checked before the next line is read, so after "click Quit" later lines
        // such as "look" never run. The end of input or the word "quit" also stops the loop.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            // Printed without an added newline, since Do returns either "" or text ending in a
            // newline.
            Console.Write(Do(line));
        }
    }

    // Scény v pořadí sestavení, načte Menu a nechá proběhnout první snímek
    public static void Start(string dataFolder)
    {
        // Start can run more than once in one process. It resets the data path, the quit flag and
        // the time scale (a pause leaves it at 0) and refills the scenes, so each run begins at
        // Menu with whatever the folder holds.
        Directory.CreateDirectory(dataFolder);
        Application.persistentDataPath = Path.GetFullPath(dataFolder);
        Application.quitRequested = false;
        Time.timeScale = 1;
        Engine.scenes.Clear();
        // A scene's position in the list is its index. Each level factory gets the name of the
        // scene after it, so Level1 leads to Level2 and Level2 back to Menu.
        Engine.scenes.Add(("Menu", Sceny.Menu));
        Engine.scenes.Add(("Level1", () => Sceny.Level("Level2")));
        Engine.scenes.Add(("Level2", () => Sceny.Level("Menu")));
        Engine.Load(0);
        Snimky(new HashSet<KeyCode>(), 1, "");
    }

    public static string Do(string line)
    {
        // Splits into at most two parts, the command word and the rest, so "slide Volume 50" gives
        // "slide" and "Volume 50".
        string[] w = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return "";
        string arg = w.Length > 1 ? w[1] : "";
        int pocet;
        switch (w[0])
        {
            case "look":
                return Look();
            // A "wait" without a whole number fails this guard and falls through to the key
            // parsing below. There "wait" is not a key, so the help text is returned.
            case "wait" when int.TryParse(arg, out pocet):
                Snimky(new HashSet<KeyCode>(), pocet, "");
                return "";
            case "type":
                Snimky(new HashSet<KeyCode>(), 1, arg);
                return "";
            case "click":
                return Click(arg);
            case "slide":
                // The first word is the object name and the second is the value, parsed with the
                // invariant culture so "0.5" is read the same everywhere. "slide Volume padesát"
                // finds the slider but returns the help text.
                string[] a = arg.Split(' ');
                Slider slider = Najdi(a[0])?.GetComponent<Slider>();
                if (slider == null || a.Length < 2) return "Posuvník nenalezen: " + arg + "\n";
                if (!float.TryParse(a[1], CultureInfo.InvariantCulture, out float hodnota)) return Napoveda;
                slider.value = hodnota;
                Snimky(new HashSet<KeyCode>(), 1, "");
                return "";
        }
        HashSet<KeyCode> keys = new HashSet<KeyCode>();
        foreach (string k in w[0].Split('+'))
        {
            if (!klavesy.ContainsKey(k)) return Napoveda;
            keys.Add(klavesy[k]);
        }
        // No count means one frame, and a count that is not a number means zero frames, so "d xyz"
        // silently does nothing.
        Snimky(keys, arg == "" ? 1 : int.TryParse(arg, out pocet) ? pocet : 0, "");
        return "";
    }

    static void Snimky(HashSet<KeyCode> keys, int pocet, string text)
    {
        List<GameObject> scena = Engine.objects;
        for (int i = 0; i < pocet && !Application.quitRequested; i++)
        {
            // The keys are held on every frame, but the first-frame flag and the typed text are
            // passed only on the first one.
            Input.Set(keys, i == 0, i == 0 ? text : "");
            Engine.Frame();
        }
        // Nově načtená scéna se ukáže až po svém prvním snímku (po Start), jako v Unity
        if (Engine.objects != scena)
        {
            Snimky(new HashSet<KeyCode>(), 1, "");
        }
    }

    // Klikne jako člověk: jen na viditelné, aktivní a povolené tlačítko
    static string Click(string name)
    {
        GameObject go = Najdi(name);
        Button button = go?.GetComponent<Button>();
        if (button == null || Skryto(go.transform) || !button.interactable) return "Nelze kliknout: " + name + "\n";
        button.onClick.Invoke();
        Snimky(new HashSet<KeyCode>(), 1, "");
        return "";
    }

    static GameObject Najdi(string name)
    {
        // Only active objects match. If several share a name, the first in engine order wins.
        return Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
    }

    static bool Skryto(Transform t)
    {
        // Walks from t up to the root. A null start, such as a root object's parent, gives false.
        for (; t != null; t = t.parent)
        {
            Canvas canvas = t.GetComponent<Canvas>();
            if (canvas != null && !canvas.enabled) return true;
        }
        return false;
    }

    public static string Look()
    {
        string screen = "== " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + " ==\n";
        // The hiding check starts at the parent, so a disabled Canvas object is still listed and
        // shows "skryto", while everything under it is left out.
        foreach (GameObject go in Engine.objects.Where(o => o.activeInHierarchy && !Skryto(o.transform.parent)))
        {
            Vector3 p = go.transform.position;
            // Only root objects show their position.
            screen += go.name + (go.transform.parent == null ? " (" + F(p.x) + ", " + F(p.y) + ")" : "");
            foreach (Component c in go.GetComponents<Component>())
            {
                string shown = Ukaz(c);
                if (shown != null) screen += " | " + shown;
            }
            screen += "\n";
        }
        return screen;
    }

    static string Ukaz(Component c)
    {
        // Cases are tried in order and the first match wins. Components that match none, such as
        // Transform, are left off the line.
        switch (c)
        {
            case TextMeshProUGUI t:
                return "\"" + t.text.Trim().Replace("\n", " / ") + "\"";
            case Canvas canvas:
                return canvas.enabled ? "zobrazeno" : "skryto";
            case Image i:
                Vector2 at = i.rectTransform.anchoredPosition;
                // A visible image also shows its anchored position when that is not zero and its z
                // angle when that is not zero, for example "obrázek strelka průhlednost 1 úhel
                // -14.04".
                return !i.enabled ? "obrázek skrytý" : "obrázek " + i.sprite?.name + " průhlednost " + F(i.color.a)
                    + (at != Vector2.zero ? " na (" + F(at.x) + ", " + F(at.y) + ")" : "")
                    + (i.rectTransform.rotation.eulerAngles.z != 0 ? " úhel " + F(i.rectTransform.rotation.eulerAngles.z) : "");
            case Button b:
                return b.interactable ? "tlačítko" : "tlačítko zamčeno";
            case Slider s:
                return "posuvník " + F(s.value);
            case Light2D l:
                return "světlo " + F(l.intensity) + " dosah " + F(l.pointLightOuterRadius) + " barva (" + F(l.color.r) + ", " + F(l.color.g) + ", " + F(l.color.b) + ")";
            case AudioSource a:
                return "zvuk " + (a.clip != null ? a.clip.name + " " : "") + (a.isPlaying ? "hraje" : "ticho");
            case SpriteRenderer r:
                return "sprite " + r.sprite?.name;
            case MonoBehaviour m:
                // A script shows its type name and those of its own public instance fields that
                // Pole can format; inherited fields are skipped. Example: "Generator idUkolu=1".
                return m.GetType().Name + string.Concat(m.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                    .Select(f => Pole(f.Name, f.GetValue(m))).Where(s => s != null).Select(s => " " + s));
        }
        return null;
    }

    static string Pole(string name, object value)
    {
        switch (value)
        {
            case float f: return name + "=" + F(f);
            case int or bool or string: return name + "=" + value;
            // A mixer is shown by its "Volume" parameter in decibels and is left out if GetFloat
            // fails.
            case AudioMixer mixer when mixer.GetFloat("Volume", out float db): return name + ".Volume=" + F(db);
        }
        return null;
    }

    static string F(float f)
    {
        // Rounds to two places. Adding 0f turns a negative zero into plain zero, and "0.##" drops
        // trailing zeros, so -14.0362 gives "-14.04", 17.50 gives "17.5" and -0.001 gives "0".
        return (MathF.Round(f, 2) + 0f).ToString("0.##", CultureInfo.InvariantCulture);
    }
}
