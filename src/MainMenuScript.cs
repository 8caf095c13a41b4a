/*
 * Switches the main menu between its button panel, the quit confirmation and the options panel by
 * toggling their active state. It also loads the level selection scene and quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuScript : MonoBehaviour
{
    private GameObject btts_menu;
    private GameObject quit_menu;
    private GameObject options_menu;

    /// <summary>
    /// GameObject.Find returns only active objects, so all three panels must be active when the
    /// scene starts; the two secondary panels are hidden right after.
    /// </summary>
    private void Start() {
        btts_menu = GameObject.Find("main_menu");
        quit_menu = GameObject.Find("quit_menu");
        options_menu = GameObject.Find("options_menu");

        quit_menu.SetActive(false);
        options_menu.SetActive(false);
    }

    public void LOAD_SELECT_LEVEL_MENU() {
        SceneManager.LoadScene("SelectedLevelMenu", LoadSceneMode.Single);
    }

    public void OPTIONS_MENU() {
        btts_menu.SetActive(false);
        options_menu.SetActive(true);
    }


    public void BACK_OPTIONS_TO_MAIN_MENU() {
        btts_menu.SetActive(true);
        options_menu.SetActive(false);

        // This lookup works only because main_menu was reactivated just above; Find would not
        // return it while inactive.
        GameObject main_menu = GameObject.Find("main_menu");
        if (main_menu != null) {
            main_menu.GetComponent<mainMenuSettings>().updateUI();
        }
    }

    public void TEST() {
        Debug.Log("TEST BUTTON");
    }

    // Quitter jeu //

    public void QUIT_GAME() {
        Debug.Log("Jeu quitté");
        Application.Quit();
    }

    /// <summary>
    /// Hides the main buttons behind the confirmation panel; QUIT_GAME_NO reverses both changes.
    /// </summary>
    public void ASK_QUIT_GAME() {
        btts_menu.SetActive(false);
        quit_menu.SetActive(true);
    }

    public void QUIT_GAME_NO() {
        btts_menu.SetActive(true);
        quit_menu.SetActive(false);
    }
}
