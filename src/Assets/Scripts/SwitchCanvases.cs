using UnityEngine;

/// <summary>
/// Switches main-menu screens by activating one of five panel objects and deactivating the other
/// four, so one panel is visible after any Show call. Each public method logs a short tag and then
/// sets all five panels explicitly.
/// </summary>
public class switchCanvas : MonoBehaviour
{
    public GameObject MeinMenu;
    public GameObject tutorial;
    public GameObject settings;
    public GameObject levelSelector;
    public GameObject shop;  // Shop objekt

    /// <summary>
    /// Start does nothing, so the panels keep their scene-authored active states until a Show
    /// method is first called.
    /// </summary>
    void Start()
    {
        
    }

    /// <summary>
    /// Each Show method must set all five panels, or a panel left on by an earlier screen stays
    /// visible; adding a panel means updating every method.
    /// </summary>
    public void ShowMain()
    {
        Debug.Log("Main");
        MeinMenu.SetActive(true);
        tutorial.SetActive(false);
        settings.SetActive(false);
        levelSelector.SetActive(false);
        shop.SetActive(false);  // Schovat Shop canvas
    }

    public void ShowTUT()
    {
        Debug.Log("Tut");
        MeinMenu.SetActive(false);
        tutorial.SetActive(true);
        settings.SetActive(false);
        levelSelector.SetActive(false);
        shop.SetActive(false);  // Schovat Shop canvas
    }

    public void ShowSet()
    {
        Debug.Log("Set");
        MeinMenu.SetActive(false);
        tutorial.SetActive(false);
        settings.SetActive(true);
        levelSelector.SetActive(false);
        shop.SetActive(false);  // Schovat Shop canvas
    }

    public void ShowLVL()
    {
        Debug.Log("lvl");
        MeinMenu.SetActive(false);
        tutorial.SetActive(false);
        settings.SetActive(false);
        levelSelector.SetActive(true);
        shop.SetActive(false);  // Schovat Shop canvas
    }

    public void ShowShop()
    {
        Debug.Log("lvl");
        MeinMenu.SetActive(false);
        tutorial.SetActive(false);
        settings.SetActive(false);
        levelSelector.SetActive(false);
        shop.SetActive(true); // Zobrazit Shop canvas
    }
}
