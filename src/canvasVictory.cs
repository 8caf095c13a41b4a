/*
 * Finds the current scene's entry in level JSON data when this component starts, loading the text
 * through Resources. The two nested plain classes are what JsonUtility fills from that text. It
 * reads the level count first, then each numbered level entry in turn, comparing each entry's
 * scene with the active scene's name.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public class canvasVictory : MonoBehaviour
{
   /// <summary>
   /// JsonUtility fills only public fields whose names match the JSON keys, so these field names
   /// must match the level files.
   /// </summary>
   public class LevelInfo {
    public int nbLevel;
    }

    public class Level {
        public string lvlName;
        public string scene;
        public int difficulty;
        public string previous;
        public string next;
        public string finish;
        public string picture;
    }

    void Start()
    {
        // Level data is read as JSON from Resources/StreamingAssets: lvlInfo gives the count, and
        // lvl1 to lvlN hold each level.
        string filePath = "StreamingAssets/lvlList/lvlInfo";
        string contentOfFile = Resources.Load<TextAsset>(filePath).text;
        LevelInfo result = JsonUtility.FromJson<LevelInfo>(contentOfFile);
        Level[] listLevel = new Level[result.nbLevel];

        for (int i = 0; i < result.nbLevel; i++) {
            filePath = "StreamingAssets/lvlList/lvl" + (i+1);
            contentOfFile = Resources.Load<TextAsset>(filePath).text;
            Level lvl = JsonUtility.FromJson<Level>(contentOfFile);
            // The active scene name is read again for every entry compared.
            if (lvl.scene == SceneManager.GetActiveScene().name) {
                if (lvl.next == "none") { //CONTIENT LE DERNIER NIVEAU
                    
                } else {
                    
                }
            }
        }
    }

    void Update()
    {
        
    }
}
