/*
 * Builds the level selection list. On first run it copies the level index and each level's JSON
 * from Resources into the persistent data folder, then reads those copies back and creates one
 * panel per level under the tagged content object. Each panel shows its picture, name, difficulty
 * and state in the language read from gameData.txt, which must already exist. Unlocked panels load
 * their level's scene when clicked, and RETURN_MAIN_MENU goes back to MainMenu.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class selectLevel : MonoBehaviour {
    GameSettings game;
    GameString strings;
    LevelInfo levelInfo;
    string chemin, jsonString;
    Level[] ensLevel;
    Button[] ensButtonPanel;
    GameObject content;
    public GameObject panel;
    string applicationPath;

    public bool gameSettingsExist() {
        if (System.IO.File.Exists(applicationPath + "/gameData.txt")) {
            Debug.Log("FICHIER TROUVER");
            return true;
        } else {
            Debug.Log("FICHIER NON TROUVER");
            return false;
        }

    }

    /// <summary>
    /// Copies lvlInfo and then lvl1 to lvlN, where N is nbLevel; for example, nbLevel 3 writes
    /// lvl1.txt, lvl2.txt and lvl3.txt. Start calls this only when lvlInfo.txt is missing, so
    /// copies already on disk are not replaced.
    /// </summary>
    public void CreateLevelSettings() {
        Debug.Log("CREATION LEVELSETTINGS");

        string chemin = "StreamingAssets/lvlList/lvlInfo";
        TextAsset levelDataRetreive = Resources.Load<TextAsset>(chemin);
        Debug.Log("Create file : " + levelDataRetreive.text);
        levelInfo = JsonUtility.FromJson<LevelInfo>(levelDataRetreive.text);
        File.WriteAllText(applicationPath + "/lvlInfo.txt", levelDataRetreive.text);
        string cheminNiveaux = "StreamingAssets/lvlList/";
        for (int i = 0; i < levelInfo.nbLevel; i++) {
            TextAsset levelRetreive = Resources.Load<TextAsset>(cheminNiveaux +"lvl"+(i+1));
            string chemin_fichier_niveau = applicationPath + "/lvl" + (i+1) + ".txt";
            Debug.Log("CHEMIN NIVEAU : " + chemin_fichier_niveau);
            File.WriteAllText(chemin_fichier_niveau, levelRetreive.text);
        }
        Debug.Log("Create lvlList finish ");

    }

    public bool levelSettingsExist() {
        if (System.IO.File.Exists(applicationPath + "/lvlInfo.txt")) {
            Debug.Log("FICHIER TROUVER");
            return true;
        } else {
            Debug.Log("FICHIER NON TROUVER");
            return false;
        }
    }

    public void LoadLevelSettings() {
        string json = File.ReadAllText(applicationPath + "/lvlInfo.txt");
        levelInfo = JsonUtility.FromJson<LevelInfo>(json);
        //creation tableau d'object level
        string path = applicationPath + "/";
        ensLevel = new Level[levelInfo.nbLevel];
        ensButtonPanel = new Button[levelInfo.nbLevel];
        // Levels are read in file order, lvl1 first, because the lock test below looks at the
        // entry just before the current one.
        for (int i = 0; i < levelInfo.nbLevel; i++) {
            string levelString = System.IO.File.ReadAllText(path + "lvl" + (i + 1) + ".txt");
            Debug.Log("STRING LEVEL : " + levelString);
            Level level = JsonUtility.FromJson<Level>(levelString);
            game = JsonUtility.FromJson<GameSettings>(File.ReadAllText(applicationPath + "/gameData.txt"));
            TextAsset itemsJson = Resources.Load<TextAsset>("StreamingAssets/strings_" + game.language + "/strings");
            strings = JsonUtility.FromJson<GameString>(itemsJson.text);
            bool isLock = false;
            ensLevel[i] = level;
            GameObject panelLevel = Instantiate(Resources.Load<GameObject>("Prefabs/UI/Panel_level"));
            Debug.Log(panelLevel);
            string str_difficulty = "";
            switch (level.difficulty) {
                case 1:
                    str_difficulty = strings.panelLevel_difficulty_1;
                    break;
                case 2:
                    str_difficulty = strings.panelLevel_difficulty_2;
                    break;
                case 3:
                    str_difficulty = strings.panelLevel_difficulty_3;
                    break;
            }

            string str_state = "";
            Debug.Log("image/lvlPicture/" + level.picture);
            panelLevel.transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("image/lvlPicture/" + level.picture);
            panelLevel.transform.GetChild(1).GetComponent<Text>().text = strings.panelLevel_name + " " + level.lvlName;
            panelLevel.transform.GetChild(2).GetComponent<Text>().text = strings.panelLevel_difficulty +" : " + str_difficulty;

            // A level with a previous level stays locked while the array entry before it has
            // finish "no". For example, lvl2 stays red and gets no click listener until lvl1's
            // finish changes. A previous of "none" is what lets the first level skip the i - 1
            // lookup.
            if (level.previous != "none" && ensLevel[i - 1].finish == "no") {
                panelLevel.transform.GetChild(3).GetComponent<Text>().text = strings.panelLevel_state + " : " + strings.panelLevel_state_3;
                panelLevel.GetComponent<Image>().color = new Color(255, 0, 0);
                isLock = true;
            } else if (level.finish == "no") {
                panelLevel.transform.GetChild(3).GetComponent<Text>().text = strings.panelLevel_state + " : " + strings.panelLevel_state_1;
            } else {
                panelLevel.transform.GetChild(3).GetComponent<Text>().text = strings.panelLevel_state + " : " + strings.panelLevel_state_2;
            }

            if (!isLock) {
                Debug.Log("Niveau jouable");
                // level is declared inside the loop, so each listener keeps its own level, whose
                // scene field is the scene name passed to LoadScene.
                panelLevel.GetComponent<Button>().onClick.AddListener(() => LOAD_LEVEL(level.scene, level));
            }
            // SetParent keeps the world transform by default, so the local scale is reset to 1
            // under the content object.
            panelLevel.transform.SetParent(content.transform);
            panelLevel.transform.localScale = new Vector3(1, 1, 1);

        }
        Debug.Log("Create lvlList finish ");
    }

    // Start is called before the first frame update
    void Start() {
        // The path must be set before the existence check and the loads, which all build file
        // names from it.
        applicationPath = Application.persistentDataPath;
        content = GameObject.FindGameObjectWithTag("contentSelectLevel");

        if (!levelSettingsExist()) {
            CreateLevelSettings();
        }
        LoadLevelSettings();

    }

    public void LOAD_LEVEL(string lvlName, Level level) {
        SceneManager.LoadScene(lvlName);
    }

    public void RETURN_MAIN_MENU() {
        SceneManager.LoadScene("MainMenu");
    }
}

/// <summary>
/// Shape of each lvlN.txt: finish is compared with "no", previous with "none", and difficulty 1 to
/// 3 picks the localized difficulty label; any other difficulty shows an empty label.
/// </summary>
public class Level {
    public string lvlName, scene, previous, next, finish, picture;
    public int difficulty;
}

public class LevelInfo {
    public int nbLevel;
}
