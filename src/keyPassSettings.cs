using UnityEngine;

public class keyPassSettings : MonoBehaviour
{
    private GameObject[] listDoors;

    // Start is called before the first frame update
    void Start()
    {
        // Doors are cached at Start, and each must carry interrupteurSettings.
        listDoors = GameObject.FindGameObjectsWithTag("door");
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter(Collider other){
        if(other.name == "Player")
        {
            Debug.Log("Joueur récupère le pass");
            // deverouiller toutes les portes
            for(int i = 0; i < listDoors.Length; i++)
            {
                // setLocked toggles, so this flips each door's state.
                listDoors[i].GetComponent<interrupteurSettings>().setLocked();
            }
            // Removing the pass stops it from toggling the doors again.
            Destroy(gameObject);
            
        }
    }
}
