/*
 * Drives the end-of-level buttons. Each button resets the global time scale and then loads a scene
 * by name: a fixed menu scene, the current scene again, or the next level. The next level is found
 * by reading level JSON files from the persistent data folder and matching them against the scene
 * name captured in Start.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndLevelMenu : MonoBehaviour
{
    private Scene scene;

    private string applicationPath;
    /*
     * fichier texte qui contient les info du niveau 
    {
        "lvlName":"TST Office",
        "scene":"SampleScene",
        "difficulty":1,
        "previous":"none",
        "next":"none",
        "finish":false,
        "picture":"Ressources/Screenshots/Map/Office/TST_office.jpeg"
    }
     */

    private void Start() {
        // Captured once here; getNextLevel uses this name to find this level's entry.
        scene = SceneManager.GetActiveScene();
        applicationPath = Application.persistentDataPath;
    }

    public void RESTART_LEVEL() {
        // Time.timeScale is global and survives scene loads, and gameplay can leave it at 0, so
        // without this the loaded scene would start frozen.
        Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name, LoadSceneMode.Single);
    }
    public void LOAD_SELECT_MENU() {
        Time.timeScale = 1;
        SceneManager.LoadScene("SelectedLevelMenu");
    }

    public void LOAD_MAIN_MENU() {
        Time.timeScale = 1;
        SceneManager.LoadScene("MainMenu");
    }

    public void NEXT_LEVEL() {
        Time.timeScale = 1;
        string nextLv = getNextLevel();
        Debug.Log("Prochain niveau : " + nextLv);
        SceneManager.LoadScene(nextLv, LoadSceneMode.Single);
    }

    /// <summary>
    /// Reads nbLevel from lvlInfo.txt, then opens lvl1.txt to lvlN.txt in order. With nbLevel 3 it
    /// opens lvl1, lvl2 and lvl3, and returns the first next field whose entry's scene equals the
    /// captured name and whose next is not "none". Otherwise it returns an empty string.
    /// </summary>
    private string getNextLevel() {
        string filePath = applicationPath + "/lvlInfo.txt";
        string contentOfFile = File.ReadAllText(filePath);
        LevelInfo result = JsonUtility.FromJson<LevelInfo>(contentOfFile);
        string baseFilePath = applicationPath + "/";

        for (int i = 0; i < result.nbLevel; i++) {
            filePath = baseFilePath + "lvl" + (i+1) + ".txt";
            contentOfFile = File.ReadAllText(filePath);
            Debug.Log("STRING LEVEL : "+contentOfFile);
            Level lvl = JsonUtility.FromJson<Level>(contentOfFile);
            Debug.Log("2 --- level name : " + lvl.scene + " / scene name : " + scene.name);
            if (lvl.scene == scene.name && lvl.next != "none") {
                return lvl.next;
            }
        }
        return "";
    }
}
