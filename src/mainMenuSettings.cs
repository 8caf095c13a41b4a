/*
 * Shows the main and quit menu buttons in the player's language by loading button sprites from
 * Resources folders named after the language code that the options component reports. Start
 * applies them once, and updateUI reapplies the same sprites, so calling it after a language
 * change brings the menu in line.
 */
using UnityEngine;
using UnityEngine.UI;
public class mainMenuSettings : MonoBehaviour {
    GameObject mainMenu, quitMenu;
    optionSettings optionScript;
    // Start is called before the first frame update
    void Start() {
        optionScript = GameObject.Find("options_menu").GetComponent<optionSettings>();
        mainMenu = GameObject.Find("main_menu");
        quitMenu = GameObject.Find("quit_menu");

        // Sprites are chosen by child index: main menu children 0, 1 and 2 get play, options and
        // left_game. For language fr, the first path is image/buttons_fr/play.
        mainMenu.transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("image/buttons_" + optionScript.getLanguage() + "/play");
        mainMenu.transform.GetChild(1).GetComponent<Image>().sprite = Resources.Load<Sprite>("image/buttons_" + optionScript.getLanguage() + "/options");
        mainMenu.transform.GetChild(2).GetComponent<Image>().sprite = Resources.Load<Sprite>("image/buttons_" + optionScript.getLanguage() + "/left_game");
        Debug.Log("TEST UI : " + quitMenu.transform.childCount);
        // Quit menu child 0 is left as it is; children 1 and 2 become the yes and no buttons.
        quitMenu.transform.GetChild(1).GetComponent<Image>().sprite = Resources.Load<Sprite>("image/buttons_" + optionScript.getLanguage() + "/yes");
        quitMenu.transform.GetChild(2).GetComponent<Image>().sprite = Resources.Load<Sprite>("image/buttons_" + optionScript.getLanguage() + "/no");
    }

    public void updateUI() {
        mainMenu.transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("image/buttons_" + optionScript.getLanguage() + "/play");
        mainMenu.transform.GetChild(1).GetComponent<Image>().sprite = Resources.Load<Sprite>("image/buttons_" + optionScript.getLanguage() + "/options");
        mainMenu.transform.GetChild(2).GetComponent<Image>().sprite = Resources.Load<Sprite>("image/buttons_" + optionScript.getLanguage() + "/left_game");
        quitMenu.transform.GetChild(1).GetComponent<Image>().sprite = Resources.Load<Sprite>("image/buttons_" + optionScript.getLanguage() + "/yes");
        quitMenu.transform.GetChild(2).GetComponent<Image>().sprite = Resources.Load<Sprite>("image/buttons_" + optionScript.getLanguage() + "/no");
    }
}
