/*
 * Toggles a paused state with Escape. Pausing freezes game time, swaps the HUD for the pause menu,
 * calls the generator's CloseMinihra and disables every MonoBehaviour on the player. Resuming
 * reverses all of this except the generator call. isPaused is the flag Update reads to choose the
 * direction, and GoMenu restores time scale before loading the menu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour
{
    public GameObject player;
    public Generator gen;
    public GameObject pauseMenu;
    public GameObject hudCanvas;
    public bool isPaused;

    void Start()
    {
        gen = gen.GetComponent<Generator>();

        // Ensure the pause menu is initially hidden
        pauseMenu.SetActive(false);
        isPaused = false;
        // Time.timeScale is global and survives scene loads, so this restores normal time and
        // re-enables player scripts even if the scene was entered while frozen.
        ResumeGame();
        hudCanvas.SetActive(true);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (isPaused)
                ResumeGame();
            else
                PauseGame();
        }
    }

    public void PauseGame()
    {
        Time.timeScale = 0;
        pauseMenu.SetActive(true);
        hudCanvas.SetActive(false);
        gen.CloseMinihra();

        if (player != null)
        {
            // Disabling the player's scripts stops their Update calls, so they ignore input while
            // time is frozen.
            foreach (MonoBehaviour script in player.GetComponents<MonoBehaviour>())
            {
                script.enabled = false;
            }
        }
        isPaused = true;
    }

    public void ResumeGame()
    {
        Time.timeScale = 1;
        pauseMenu.SetActive(false);
        hudCanvas.SetActive(true);

        if (player != null)
        {
            // Enables every player script, including any that were disabled before the pause
            // began.
            foreach (MonoBehaviour script in player.GetComponents<MonoBehaviour>())
            {
                script.enabled = true;
            }
        }
        isPaused = false;
    }

    public void GoMenu()
    {
        Time.timeScale = 1; // Menu nesmí zůstat zastavené
        SceneManager.LoadScene("Menu");
    }
}
