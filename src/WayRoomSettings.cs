using UnityEngine;

/// <summary>
/// Picks nbVoisin neighbouring rooms for this room from the children of the object tagged listRoom.
/// </summary>
public class WayRoomSettings : MonoBehaviour
{
    // les pièces qui entoures la pièce courante
    public int nbVoisin;
    private Transform[] wayRooms;
    public Transform[] wayArround; // envelopPiece

    /// <summary>
    /// pere is set by other scripts through setPere; visited starts false on every Start.
    /// </summary>
    public Transform pere;
    public bool visited;

    private GameObject listWayRooms;

    private int nbElementArround;

    void setVoisin()
    {
        //Variable pour calculer la distance la plus courte entre la pièce courante et la pièce going to
        float min_dist = 0;

        // min_dist is the largest distance in the filled slots, the one a closer room replaces.
        for (int i = 0; i < wayRooms.Length; i++)
        { // We take the element next to current room 
            // init array
            // A room is matched to this one by name and never takes a slot.
            if (nbElementArround <= nbVoisin-1 && wayRooms[i].name != this.transform.name)
            {
                wayArround[nbElementArround] = wayRooms[i]; //On l'enregistre
                nbElementArround++;
                if(Vector3.Distance(wayRooms[i].transform.position,this.transform.position) > min_dist)
                {
                    min_dist = Vector3.Distance(wayRooms[i].transform.position, this.transform.position);
                }
            }
            else 
            { // Le tableau est rempli, on regarde maintenant pour savoir s'il faut remplacer une pièce à un moment dans le tableau
                // Once the slots are full, a closer room that is not this one replaces the first
                // slot at exactly min_dist. min_dist then becomes the largest distance left in the
                // slots.
                if (Vector3.Distance(wayRooms[i].transform.position, this.transform.position) < min_dist && wayRooms[i].name != this.transform.name)
                {
                    for(int j = 0; j<wayArround.Length;j++)
                    {
                        if (min_dist == Vector3.Distance(wayArround[j].transform.position, this.transform.position))
                        {
                            wayArround[j] = wayRooms[i];
                            j = wayArround.Length;
                        }
                    }
                    min_dist = 0;

                    // On met à jour la distance min
                    for (int j = 0; j < wayArround.Length; j++)
                    {
                        if(min_dist < Vector3.Distance(wayArround[j].transform.position, this.transform.position))
                        {
                            min_dist = Vector3.Distance(wayArround[j].transform.position, this.transform.position);
                        }
                    }
                }
                
            }
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        listWayRooms = GameObject.FindGameObjectWithTag("listRoom");

        wayRooms = new Transform[listWayRooms.transform.childCount];
        
        for(int i =0; i < wayRooms.Length; i++)
        {
            wayRooms[i] = listWayRooms.transform.GetChild(i);
        }

        // This replaces any array set in the inspector with one sized to nbVoisin.
        wayArround = new Transform[nbVoisin];
        nbElementArround = 0;
        visited = false;

        setVoisin();
    }

    public void setPere(Transform pere)
    {
        this.pere = pere;
    }

    /// <summary>
    /// Returns the array itself, so changes made by the caller affect this room.
    /// </summary>
    public Transform[] getVoisin()
    {
        return wayArround;
    }
}
