/*
 * Keeps the player's settings in one GameSettings instance loaded from gameData.txt in the
 * persistent data folder, with a default copied from Resources on first launch. Awake loads it
 * along with the localized strings and finds the scene objects. Start then fills the option
 * widgets and wires the intensity buttons and key fields. Every change handler, including the
 * public language, joystick side and interface toggles, edits that instance and then writes it
 * back through SaveGameSettings.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class optionSettings : MonoBehaviour
{
    /// <summary>
    /// Settings as read from gameData.txt; each change handler mutates this instance and then calls
    /// SaveGameSettings, so the file mirrors it after every change.
    /// </summary>
    GameSettings game;
    GameString strings;
    public int typeOfPlateform;
    GameObject titleOptions;
    GameObject inputParams, inputForward, inputBacward, inputLeft, inputRight, joy, ctrl, language, joyButton, buttonBox, lightIntensity, lightIntensityTitle, intensity_languageBox;
    /// <summary>
    /// Default text color of the intensity buttons, captured in iniUI from the first button so that
    /// an unselected button can be restored later.
    /// </summary>
    Color intensityTextColor;
    string chemin, jsonString, cheminStrings, jsonStringStrings;
    public bool languageChange;
    GameObject ambientLight;
    private Dictionary<string, string> localizedText;
    string dataAsJson,applicationPath;
    /// <summary>
    /// The order is required: the file must exist before LoadGameSettings, resetStrings needs
    /// game.language, and updateStrings needs both strings and the objects found above it.
    /// </summary>
    private void Awake() {
        
        applicationPath = Application.persistentDataPath;
        titleOptions = GameObject.Find("Title"); 
        lightIntensityTitle = GameObject.Find("intensityTitle");
        languageChange = false;
        

        // On first launch no gameData.txt exists, so the default is copied in; later launches keep
        // the saved file.
        if (!gameSettingsExist()) {
            CreateGameSettings();
        }
        LoadGameSettings();
        Debug.Log("LANGUE : "+ game.language);
        resetStrings();
        joy = GameObject.Find("JoyBox");
        ctrl = GameObject.Find("Controller");
        buttonBox = GameObject.Find("buttonBox");
        inputParams = GameObject.Find("inputParams");
        inputForward = GameObject.Find("InputForward");
        inputBacward = GameObject.Find("InputBackward");
        inputLeft = GameObject.Find("InputLeft");
        inputRight = GameObject.Find("InputRight");
        language = GameObject.Find("Language");
        joyButton = GameObject.Find("joyButton");
        lightIntensity = GameObject.Find("intensityLayout");
        intensity_languageBox = GameObject.Find("intensity_languageBox");
        ambientLight = GameObject.Find("Ambient light");
        updateStrings();
        // The scene may have no object named Ambient light, and changeLightIntensity dereferences
        // it, so the light is only set when it was found.
        if (ambientLight != null) {
            changeLightIntensity();
        }
    }
    // Start is called before the first frame update
    void Start() {
        // Widgets are filled before listeners are wired, so setting the input fields' text in
        // iniUI does not fire changeInput.
        iniUI();

        for (int i = 0; i < lightIntensity.transform.childCount; i++) {
            Button btn = lightIntensity.transform.GetChild(i).GetComponent<Button>();
            // The label text is what changeIntensity parses with int.Parse, so each label must be
            // its level's digit. name is declared inside the loop, so each lambda keeps its own
            // value.
            string name = lightIntensity.transform.GetChild(i).transform.GetChild(0).GetComponent<Text>().text;
            btn.onClick.AddListener(() => changeIntensity(name));

        }
        Debug.Log("child input : "+inputParams.transform.childCount);
        for(int i = 0; i < inputParams.transform.childCount; i++) {
            // Children 0 and 2 get no listener. Every other child must carry an InputField, and
            // its GameObject name, such as InputForward, becomes the direction key that
            // changeInput matches.
            switch (i) {
                case 0:
                    continue;
                case 2:
                    continue;
                default:
                    InputField btn = inputParams.transform.GetChild(i).GetComponent<InputField>();
                    string direction = inputParams.transform.GetChild(i).transform.name;
                    // The lambda ignores the passed value and reads btn.text, which holds the same
                    // new text. It fires on each edit, so every keystroke saves the file.
                    btn.onValueChanged.AddListener((string a) => changeInput(btn.text, direction));
                    break;
            }
            
        }
        if (game.language == "en") {
            language.transform.GetChild(0).GetComponent<Text>().text = "Language : English";
        }
        // Joystick side 2 is shown by mirroring the joystick's x position; for example, x = -300
        // moves to 300. changeJoyPosition mirrors it again on each toggle.
        if (game.joyValue == 2 && joy != null) {
            float position = joy.GetComponent<RectTransform>().localPosition.x;
            joy.GetComponent<RectTransform>().localPosition = new Vector3(position * -1, joy.GetComponent<RectTransform>().localPosition.y, joy.GetComponent<RectTransform>().localPosition.z);
        }
        if (buttonBox != null && joy != null) {
            // Mode 1 shows the button box and hides the joystick and its side toggle; mode 2 shows
            // the joystick. Other values leave the layout as loaded.
            switch (game.UiModeValue) {
                case 1:
                    joy.SetActive(false);
                    buttonBox.SetActive(true);
                    joyButton.SetActive(false);
                    break;
                case 2:
                    buttonBox.SetActive(false);
                    joy.SetActive(true);
                    break;
            }
        } 
    }
    void iniUI() {        
        // Non-mobile platforms edit key bindings, so the fields show the saved keys (null as
        // empty) and the joystick controls are hidden. On Android and iPhone the key fields are
        // hidden and the remaining box is moved to the local origin.
        if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer) {
            inputForward.GetComponent<InputField>().text = game.inputForward == null ? "" : game.inputForward;
            inputBacward.GetComponent<InputField>().text = game.inputBackward == null ? "" : game.inputBackward;
            inputLeft.GetComponent<InputField>().text = game.inputLeft == null ? "" : game.inputLeft;
            inputRight.GetComponent<InputField>().text = game.inputRight == null ? "" : game.inputRight;

            joyButton.SetActive(false);
            ctrl.SetActive(false);
        } else {
            inputParams.SetActive(false);
            intensity_languageBox.GetComponent<RectTransform>().localPosition = Vector3.zero;
        }
        
        intensityTextColor = lightIntensity.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().color;
        // Intensity buttons are ordered from highest to lowest, so level 5 maps to child 0 and
        // level 1 to child 4. For example, a saved intensity of 3 highlights child 2 in white.
        int child = -1;
        switch (game.lightIntensity) {
            case 5:
                child = 0;
                break;
            case 4:
                child = 1;
                break;
            case 3:
                child = 2;
                break;
            case 2:
                child = 3;
                break;
            case 1:
                child = 4;
                break;
        }
        lightIntensity.transform.GetChild(child).transform.GetChild(0).GetComponent<Text>().color = new Color(255, 255, 255);
        Debug.Log(strings.options_title);
        Debug.Log(strings.options_lightIntensity);
        titleOptions.GetComponent<Text>().text = strings.options_title;
        lightIntensityTitle.GetComponent<Text>().text = strings.options_lightIntensity;
    }
    void resetStrings() {
        Debug.Log("DEBUG MESSAGE 0 : ");
        // Reads from a Resources folder, so for language en the asset is
        // StreamingAssets/strings_en/strings. Its keys must match GameString's field names.
        TextAsset itemsJson = Resources.Load<TextAsset>("StreamingAssets/strings_" + game.language + "/strings");
        Debug.Log("STRING : "+itemsJson.text);
        strings = JsonUtility.FromJson<GameString>(itemsJson.text);
    }

    /// <summary>
    /// Moves the white highlight from the current level's button to the pressed one, then saves and
    /// applies the new intensity. For example, pressing 4 while the saved level is 2 restores child
    /// 3 to intensityTextColor and turns child 1 white.
    /// </summary>
    void changeIntensity(string nameBtn) {
        int child = -1;
        int currentChild = -1;
        switch (int.Parse(nameBtn)) {
            case 5:
                child = 0;
                break;
            case 4:
                child = 1;
                break;
            case 3:
                child = 2;
                break;
            case 2:
                child = 3;
                break;
            case 1:
                child = 4;
                break;
        }
        switch (game.lightIntensity) {
            case 5:
                currentChild = 0;
                break;
            case 4:
                currentChild = 1;
                break;
            case 3:
                currentChild = 2;
                break;
            case 2:
                currentChild = 3;
                break;
            case 1:
                currentChild = 4;
                break;
        }

        lightIntensity.transform.GetChild(currentChild).transform.GetChild(0).GetComponent<Text>().color = intensityTextColor;
        lightIntensity.transform.GetChild(child).transform.GetChild(0).GetComponent<Text>().color = new Color(255, 255, 255);
        // The saved value is updated only after both lookups, since the second switch needs the
        // old level to find the button to restore.
        game.lightIntensity = int.Parse(nameBtn);
        SaveGameSettings();
        changeLightIntensity();
    }


    void changeInput(string newInput, string direction) {
        Debug.Log("SAUVEGARDE INPUT");
        // An empty field is ignored, so clearing a key does not save a blank binding.
        if (newInput.Length > 0) {
            Debug.Log("Direction : "+ direction + " touche : " +newInput);
            switch (direction) {
                case "InputForward":
                    game.inputForward = newInput;
                    break;
                case "InputBackward":
                    game.inputBackward = newInput;
                    break;
                case "InputLeft":
                    game.inputLeft = newInput;
                    break;
                case "InputRight":
                    game.inputRight = newInput;
                    break;
            }
            Debug.Log("SAUVEGARDE INPUT");
            SaveGameSettings();
        }
    }

    void changeLightIntensity() {
        Debug.Log("UPDATE LIGHT : " + game.lightIntensity);
            // Each level step is 0.05 of intensity: 5 gives 0.35 and 1 gives 0.15. Any other value
            // leaves the light unchanged.
            switch (game.lightIntensity) {
                case 5:
                    ambientLight.GetComponent<Light>().intensity = 0.35F;
                    break;
                case 4:
                    ambientLight.GetComponent<Light>().intensity = 0.30F;
                    break;
                case 3:
                    ambientLight.GetComponent<Light>().intensity = 0.25F;
                    break;
                case 2:
                    ambientLight.GetComponent<Light>().intensity = 0.20F;
                    break;
                case 1:
                    ambientLight.GetComponent<Light>().intensity = 0.15F;
                    break;
            }
    }
    /// <summary>
    /// Toggles between fr and en, and any other code is saved unchanged. Settings are saved before
    /// resetStrings loads the new language's file, and the titles and labels are then rewritten
    /// from it.
    /// </summary>
    public void changeLanguage() {
        languageChange = true;
        switch(game.language) {
            case "fr":
                game.language = "en";
                break;
            case "en":
                game.language = "fr";
                break;
        }
        SaveGameSettings();
        resetStrings();
        titleOptions.GetComponent<Text>().text = strings.options_title;
        lightIntensityTitle.GetComponent<Text>().text = strings.options_lightIntensity;
        updateStrings();
    }
    /// <summary>
    /// Toggles the joystick side between 1 and 2, relabels the side button and mirrors the
    /// joystick's x position to match, as Start does for a saved side 2.
    /// </summary>
    public void changeJoyPosition() {
        switch (game.joyValue) {
            case 1:
                game.joyValue = 2;
                joyButton.transform.GetChild(0).GetComponent<Text>().text = strings.options_rightHand;
                break;
            case 2:
                game.joyValue = 1;
                joyButton.transform.GetChild(0).GetComponent<Text>().text = strings.options_leftHand;
                break;
        }
        SaveGameSettings();
        Debug.Log("JOY POSITION : "+ joy.GetComponent<RectTransform>().localPosition.x);
        float position = joy.GetComponent<RectTransform>().localPosition.x;
        joy.GetComponent<RectTransform>().localPosition = new Vector3(position * -1, joy.GetComponent<RectTransform>().localPosition.y, joy.GetComponent<RectTransform>().localPosition.z);
    }

    public void changeInterface() {
        switch (game.UiModeValue) {
            case 1:
                game.UiModeValue = 2;
                ctrl.transform.GetChild(0).GetComponent<Text>().text = strings.ui_mode_joystick;
                if (buttonBox != null && joy != null) {
                    buttonBox.SetActive(false);
                    joy.SetActive(true);
                }
                joyButton.SetActive(true);
                break;
            case 2:
                game.UiModeValue = 1;
                ctrl.transform.GetChild(0).GetComponent<Text>().text = strings.ui_mode_button;
                if (buttonBox != null && joy != null) {
                    joy.SetActive(false);
                    buttonBox.SetActive(true);
                }
                joyButton.SetActive(false);
                break;

        }
        SaveGameSettings();
    }

    //GETTER
    public string getLanguage() {
        return game.language;
    }
    public string getInputForward() {
        return game.inputForward;
    }    
    public string getInputBackward() {
        return game.inputBackward;
    }    
    public string getInputLeft() {
        return game.inputLeft;
    }    
    public string getInputRight() {
        return game.inputRight;
    }
    public GameString getStrings() {
        return strings;
    }

    public int getTypeOfPlateform() {
        return typeOfPlateform;
    }

    /// <summary>
    /// Copies the default settings JSON shipped in Resources into gameData.txt unchanged;
    /// LoadGameSettings then parses it.
    /// </summary>
    public void CreateGameSettings() {
        Debug.Log("CREATION GAMESETTINGS");
        string chemin = "StreamingAssets/gameSettings";
        TextAsset gameDataRetreive = Resources.Load<TextAsset>(chemin);
        Debug.Log("Create file : " + gameDataRetreive.text);
        File.WriteAllText(applicationPath+"/gameData.txt", gameDataRetreive.text);
        Debug.Log("Create file finish ");
    }

    public bool gameSettingsExist() {
        if(System.IO.File.Exists(applicationPath + "/gameData.txt")) {
            Debug.Log("FICHIER TROUVER");
            return true;
        } else {
            Debug.Log("FICHIER NON TROUVER");
            return false;
        }
            
    }

    public void SaveGameSettings() {
        string json = JsonUtility.ToJson(game);
        File.WriteAllText(applicationPath + "/gameData.txt", json);
        Debug.Log("SAUVEGARDE GAMEDATA");
    }

    /// <summary>
    /// Replaces game with a new instance parsed from the file; fields absent from the JSON keep
    /// their defaults of null or 0.
    /// </summary>
    public void LoadGameSettings() {
        string json = File.ReadAllText(applicationPath + "/gameData.txt");
        game = JsonUtility.FromJson<GameSettings>(json);
        Debug.Log("LECTURE : "+ json);
    }



    void updateStrings() {
        string language = game.language;
        switch (language) {
            case "en":
                this.language.transform.GetChild(0).GetComponent<Text>().text = "Language : English";
                break;
            case "fr":
                this.language.transform.GetChild(0).GetComponent<Text>().text = "Langue : Français";
                break;
        }
        switch (game.joyValue) {
            case 1:
                joyButton.transform.GetChild(0).GetComponent<Text>().text = strings.options_leftHand;
                break;
            case 2:
                joyButton.transform.GetChild(0).GetComponent<Text>().text = strings.options_rightHand;
                break;
        }

        switch (game.UiModeValue) {
            case 1:
                ctrl.transform.GetChild(0).GetComponent<Text>().text = strings.ui_mode_button;
                break;
            case 2:
                ctrl.transform.GetChild(0).GetComponent<Text>().text = strings.ui_mode_joystick;
                break;
        }
    }
}

/// <summary>
/// Persisted shape of gameData.txt: joyValue is the joystick side (1 or 2), UiModeValue is the
/// control mode (1 for buttons, 2 for joystick), lightIntensity is a level from 1 to 5, and the
/// input fields hold key bindings.
/// </summary>
public class GameSettings {
    public string language;
    public int lightIntensity;
    public int joyValue;
    public int UiModeValue;
    public string inputForward, inputBackward, inputLeft, inputRight;
}

public class GameString {
    public string options_title, options_lightIntensity, options_rightHand, options_leftHand, ui_mode_button, ui_mode_joystick, defeat_title, victory_title, panelLevel_name, panelLevel_difficulty;
    public string panelLevel_difficulty_1, panelLevel_difficulty_2, panelLevel_difficulty_3, panelLevel_state, panelLevel_state_1, panelLevel_state_2, panelLevel_state_3;
}
