/*
 * When the player enters this trigger, time is paused, the ambient light and every light tagged
 * "Light" turn dim blue, and the current scene's level file is marked finished. After one
 * real-time second the victory canvas is shown through UIsettings. Level data lives in
 * persistentDataPath: lvlInfo.txt gives nbLevel, and lvl1.txt to lvlN.txt each hold a JSON Level
 * with scene, finish and next. isLastLevel reads the same files and compares against the scene
 * field, so that field must be set before wait() starts.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Exit : MonoBehaviour
{
    private GameObject[] listGoLights;
    private Light[] listLights;
    private Light ambientLight;
    private GameObject canvas_victory;
    private UIsettings UIscript;
    private Scene scene;

    string applicationPath;

    // Start is called before the first frame update
    void Start()
    {
        UIscript = GameObject.Find("UI").GetComponent<UIsettings>();
        // Cached once, and every level file path below is built from it.
        applicationPath = Application.persistentDataPath;
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.name == "Player")
        {
            // Set before StartCoroutine, because wait() runs synchronously up to its first yield
            // and its isLastLevel call compares against scene.name.
            scene = SceneManager.GetActiveScene();

            ambientLight = GameObject.FindGameObjectWithTag("ambientLight").GetComponent<Light>();

            listGoLights = GameObject.FindGameObjectsWithTag("Light");
            listLights = new Light[listGoLights.Length];
            for (int i = 0; i < listGoLights.Length;i++)
            {
                listLights[i] = listGoLights[i].GetComponent<Light>();
            }

            if (ambientLight != null)
            {
                Debug.Log("Ambient light existe");
            }
            else
            {
                Debug.Log("Ambient light n'existe pas");
            }



            // déclencher écran de fin
            StartCoroutine(wait());


            //Mettre le jeu en arrière plan
            Time.timeScale = 0;
            // Each component is divided by 255 because Color takes channel values from 0 to 1.
            Color myColor = new Color(24f / 255, 19f / 255, 207f / 255); //Bleu trop bien
            ambientLight.color = myColor;
            ambientLight.intensity = 0.005f;

            for (int i=0; i < listLights.Length; i++)
            {
                listLights[i].color = myColor;
                listLights[i].intensity = 0.1f;
            }
            // mettre la scène en bleu


            LevelInfo lvlInfos = JsonUtility.FromJson<LevelInfo>(File.ReadAllText(applicationPath + "/lvlInfo.txt"));
            string path = applicationPath + "/";

            // Files are numbered from 1, so index i reads lvl{i+1}.txt; with nbLevel 3 it reads
            // lvl1, lvl2 and lvl3.
            for(int i = 0; i< lvlInfos.nbLevel; i++)
            {
                string txtPath = path + $"lvl{i+1}" + ".txt";
                string contents = File.ReadAllText(txtPath);
                Debug.Log("STRING LEVEL : " + contents);
                Level myLevel = JsonUtility.FromJson<Level>(contents);
                Debug.Log("level name : " + myLevel.scene + " / scene name : " + scene.name);
                if (myLevel.scene == scene.name)
                {
                    Debug.Log("Test NAME");
                    // Only a file whose scene matches the active scene is rewritten, with finish
                    // set to "yes" and the rest of the Level serialised back unchanged.
                    myLevel.finish = "yes";
                    contents = JsonUtility.ToJson(myLevel);
                    Debug.Log("Test : " + contents);
                    File.WriteAllText(path + $"lvl{i + 1}" + ".txt", contents);
                }
            }
            
            Debug.Log("Test 5");
        }
    }

    IEnumerator wait()
    {
        // On the last level the first button under the victory canvas's second child is disabled.
        if(isLastLevel()){ UIscript.canvas_victory.transform.GetChild(1).GetChild(0).GetComponent<Button>().interactable = false; }
        UIscript.desablePauseMenu();
        Debug.Log("DEBUG exit 1");
        // A real-time wait is needed because OnTriggerEnter sets timeScale to 0 right after
        // starting this coroutine, and a scaled WaitForSeconds would then never finish.
        yield return new WaitForSecondsRealtime(1);
        Debug.Log("DEBUG exit 2");
        UIscript.setCanvasVictory(true);
        Debug.Log("DEBUG exit 3");
    }

    private bool isLastLevel()
    {
        LevelInfo lvlInfos = JsonUtility.FromJson<LevelInfo>(File.ReadAllText(applicationPath + "/lvlInfo.txt"));
        string path = applicationPath + "/";

        for (int i = 0; i < lvlInfos.nbLevel; i++)
        {
            string txtPath = path + $"lvl{i + 1}" + ".txt";
            string contents = File.ReadAllText(txtPath);
            Debug.Log("STRING LEVEL : " + contents);
            Level myLevel = JsonUtility.FromJson<Level>(contents);
            

            // Returns true at the first file that matches the active scene and whose next is
            // "none"; if no file matches both, the loop ends and false is returned.
            if (myLevel.scene == scene.name && myLevel.next =="none")
            {
                return true;
            }
        }
        return false;
    }
}
