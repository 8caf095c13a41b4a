/*
 * Drives the in-game menus: pause, options, defeat and victory. Start looks up the player, the
 * language settings script and each menu object by name. It then fills the button sprites and
 * title texts for the current language and hides every menu. The smartphone UI is also hidden
 * except on mobile. The public methods are the menu and button handlers: they switch menus on and
 * off, freeze or resume time, and record whether the defeat and victory canvases are shown. Every
 * other method relies on the references that Start fills in.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIsettings : MonoBehaviour
{
    public GameObject canvas_defeat;
    public GameObject canvas_victory;
    private GameObject options_menu;
    private GameObject pause_menu;
    private GameObject pause;
    private GameObject smartphoneUI;
    private GameObject player;

    private optionSettings optionScript;

    /// <summary>
    /// These flags change only through the two setters below, so they miss any other change to the
    /// canvases' active state.
    /// </summary>
    private bool canvas_defeat_active = false;
    private bool canvas_victory_active = false;

    void Start()
    {   
        player = GameObject.Find("Player");
        optionScript = GameObject.Find("UI").GetComponent<optionSettings>();

        // GameObject.Find returns only active objects, so these menus must be active in the scene
        // when Start runs; they are hidden a few lines later. These lookups overwrite anything
        // assigned to the public fields in the inspector.
        canvas_defeat = GameObject.Find("defeat_menu");
        canvas_victory = GameObject.Find("victory_menu");
        options_menu = GameObject.Find("options_menu");
        pause_menu = GameObject.Find("pause_menu");
        pause = GameObject.Find("Pause");
        smartphoneUI = GameObject.Find("SmartphoneUI");

        updateUI();

        Debug.Log("TEST 1 ");

        canvas_defeat.SetActive(false);
        canvas_victory.SetActive(false);
        options_menu.SetActive(false);
        pause_menu.SetActive(false);
        // The touch UI stays visible only in Android and iOS players; the editor and desktop
        // builds hide it.
        if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
        {
            smartphoneUI.SetActive(false);
        }

        Debug.Log("TEST 2 ");
    }

    public void setCanvasDefeat(bool b)
    {
        canvas_defeat_active = b;
        canvas_defeat.SetActive(b);
    }

    public void setCanvasVictory(bool b)
    {
        Debug.Log("DEBUG VICTORY START");
        canvas_victory_active = b;
        Debug.Log("DEBUG VICTORY MID");
        Debug.Log("BOOLEAN : " + b);
        Debug.Log("CANVAS  : " + canvas_victory);
        canvas_victory.SetActive(b);
        Debug.Log("DEBUG VICTORY END");
    }

    public bool getStateCanvasDefeat()
    {
        return canvas_defeat_active;
    }
    public bool getStateCanvasVictory()
    {
        return canvas_victory_active;
    }

    public void desablePauseMenu()
    {
        pause.SetActive(false);
    }

    public void updateUI()
    {
        // Each path is built from the language setting, so a language value L loads
        // "image/buttons_L/resume". Children are addressed by index, so reordering them in the
        // hierarchy swaps sprites.
        pause_menu.transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("image/buttons_"+optionScript.getLanguage()+"/resume");
        pause_menu.transform.GetChild(1).GetComponent<Image>().sprite = Resources.Load<Sprite>("image/buttons_" + optionScript.getLanguage() + "/options");
        pause_menu.transform.GetChild(2).GetComponent<Image>().sprite = Resources.Load<Sprite>("image/buttons_" + optionScript.getLanguage() + "/main_menu");

        // On the defeat canvas, child 0 holds the title text and child 1 holds the buttons.
        canvas_defeat.transform.GetChild(1).GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("image/buttons_" + optionScript.getLanguage() + "/levels");
        canvas_defeat.transform.GetChild(1).GetChild(1).GetComponent<Image>().sprite = Resources.Load<Sprite>("image/buttons_" + optionScript.getLanguage() + "/restart");
        canvas_defeat.transform.GetChild(1).GetChild(2).GetComponent<Image>().sprite = Resources.Load<Sprite>("image/buttons_" + optionScript.getLanguage() + "/main_menu");

        // The victory buttons are ordered differently from the defeat ones: child 0 is "next
        // level" and child 1 is "levels".
        canvas_victory.transform.GetChild(1).GetChild(1).GetComponent<Image>().sprite = Resources.Load<Sprite>("image/buttons_" + optionScript.getLanguage() + "/levels");
        canvas_victory.transform.GetChild(1).GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("image/buttons_" + optionScript.getLanguage() + "/next_level");
        canvas_victory.transform.GetChild(1).GetChild(2).GetComponent<Image>().sprite = Resources.Load<Sprite>("image/buttons_" + optionScript.getLanguage() + "/main_menu");


        canvas_defeat.transform.GetChild(0).GetComponent<Text>().text = optionScript.getStrings().defeat_title;
        canvas_victory.transform.GetChild(0).GetComponent<Text>().text = optionScript.getStrings().victory_title;
    }


    public void PAUSE()
    {
        // A time scale of zero stops time-scaled gameplay while the pause menu stays usable.
        Time.timeScale = 0f;
        pause_menu.SetActive(true);
        pause.SetActive(false);
    }

    public void STOP_PAUSE()
    {
        Time.timeScale = 1f;
        pause_menu.SetActive(false);
        pause.SetActive(true);
    }

    public void BACK_OPTIONS_TO_PAUSE_MENU()
    {
        pause_menu.SetActive(true);
        options_menu.SetActive(false);
        // Sprites and texts are reloaded only when the options script reports a language change.
        if (optionScript.languageChange)
        {
            updateUI();
        }
        // Player input is refreshed every time the options menu closes, whether or not the
        // language changed.
        player.transform.GetComponent<PlayerMotor>().updateInput();

    }

    public void OPTIONS_MENU()
    {
        pause_menu.SetActive(false);
        options_menu.SetActive(true);
    }

    public void RETURN_MAIN_MENU()
    {
		// Time.timeScale persists across scene loads, so leaving from the pause menu without this
		// reset would keep the main menu frozen.
		Time.timeScale = 1f;
		SceneManager.LoadScene("MainMenu", LoadSceneMode.Single);
    }
}
