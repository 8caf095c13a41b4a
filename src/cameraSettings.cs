/*
 * A trigger zone that, while the player stays inside, tests whether the player lies within 80
 * degrees of the forward direction of this object's first child. If so, it passes the player's
 * transform to the first child of the object tagged "Ennemys". Leaving the trigger only logs.
 */
using UnityEngine;

public class cameraSettings : MonoBehaviour
{
    // Start is called before the first frame update
    private Transform firstEnnemy;
    void Start()
    {
        // Cached once in Start, so only this first enemy is ever alerted.
        firstEnnemy = GameObject.FindGameObjectWithTag("Ennemys").transform.GetChild(0);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerStay(Collider other)
    {
        if(other.transform.name == "Player")
        {
            if(inFieldOfView(other.transform))
            { // déclencher la poursuite
                Debug.Log("Joueur détecté");
                firstEnnemy.GetComponent<EnnemyLife>().setPlayerDetected(other.transform);
            }
            else
            {
                Debug.Log("Joueur NON détecté");
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if(other.transform.name == "Player")
        {
            Debug.Log("Joueur NON détecté");
            }
        }


    private bool inFieldOfView(Transform trfm)
    {
        // The angle is measured from the first child's position and forward vector, not from this
        // object's.
        float fAngle = Vector3.Angle(trfm.position - this.transform.GetChild(0).transform.position, this.transform.GetChild(0).transform.forward);
        if (fAngle <= 80)
        {
            return true;
        }
        return false;
    }

}
