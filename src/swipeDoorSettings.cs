/*
 * Slides a door between its start position and an offset position when an enemy enters or leaves
 * its trigger, or the player does while the parent switch is unlocked. changePosition flips the
 * target, and Update moves the door toward it at vitDecalage units per second until it is within
 * 0.1 units. alreadyDetected pairs each enter with one exit, so the door opens once on entry and
 * closes once on exit.
 */
using UnityEngine;

public class swipeDoorSettings : MonoBehaviour
{
    // S'occupe d'animer les portes
    

    //integer 1 == X
    //integer 2 == Z
    public float orientation; 
    /// <summary>
    /// The offset is added along X when orientation is 1 and along Z otherwise; a negative value
    /// slides the door the other way.
    /// </summary>
    public float indDecalage;
    /// <summary>
    /// Speed passed to MoveTowards, in world units per second.
    /// </summary>
    public float vitDecalage;

    private bool bPositionClosed;
    private bool doorInTranslate;
    private bool alreadyDetected;

    private Vector3 positionClosed;
    private Vector3 positionOpenned;
    private Vector3 nextPosition;

    //Components
    private GameObject listEnnemy;
    private bool locked;
    private Collider boxCollider;
    

    // Start is called before the first frame update
    void Start()
    {
        listEnnemy = GameObject.FindGameObjectWithTag("Ennemys");
        boxCollider = gameObject.GetComponent<BoxCollider>();
        // Read once here, while the triggers below check the parent's current locked state each
        // time.
        locked = transform.GetComponentInParent<interrupteurSettings>().locked;

        // initialiser une position de base
        positionClosed = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        // Initialiser les positions voulues

        if(orientation == 1)
        {
            // Example: at x 10 with indDecalage 2 and orientation 1, the door opens to x 12.
            positionOpenned = new Vector3(transform.position.x+indDecalage, transform.position.y, transform.position.z);

        }
        else
        {
            positionOpenned = new Vector3(transform.position.x, transform.position.y, transform.position.z + indDecalage);
        }

        
        

        // flag
        bPositionClosed = true;
        doorInTranslate = false;
        alreadyDetected = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(doorInTranslate == true)
        {
            transform.position = Vector3.MoveTowards(transform.position, nextPosition, vitDecalage * Time.deltaTime);
            // MoveTowards does not overshoot, so the door reaches the target and the slide ends
            // within 0.1 units of it.
            if (Vector3.Distance(transform.position, nextPosition) < 0.1f)
            {
                doorInTranslate = false;
            }
            
        }

        
    }

    void OnTriggerEnter(Collider other)
    {
        // Enemies are recognised as any descendant of the object tagged "Ennemys"; the player
        // counts only while the parent switch is unlocked.
        if (other.transform.IsChildOf(listEnnemy.transform) || (other.name == "Player" && !transform.GetComponentInParent<interrupteurSettings>().locked))
        {
            if(!alreadyDetected)
            {
                changePosition();
                alreadyDetected = true;
            }
            
        }

    }

    void OnTriggerExit(Collider other)
    {
        if (other.transform.IsChildOf(listEnnemy.transform) || (other.name == "Player" && !transform.GetComponentInParent<interrupteurSettings>().locked))
        {
            // An exit toggles the door only after a matching enter, which sends it back to the
            // position it had before.
            if(alreadyDetected)
            {
                changePosition();
                alreadyDetected = false;
            }
        }
    }

    private void changePosition()
    {
        // A reversal during a slide just changes the target, and Update carries on from wherever
        // the door is.
        if(bPositionClosed == true)
        {
            nextPosition = positionOpenned;
            bPositionClosed = false;
            doorInTranslate = true;
        }
        else
        {
            nextPosition = positionClosed;
            bPositionClosed = true;
            doorInTranslate = true;
        }
    }


}
