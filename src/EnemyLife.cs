using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Guard that patrols the children of listWays in order and switches to chasing whenever the shared
/// IANetwork reports the player in view.
/// </summary>
public class EnemyLife : MonoBehaviour
{
    [SerializeField]
    private GameObject listWays;
    private Transform[] ensWays;
    [SerializeField]
    private float walkSpeed = 4.0f; //4
    [SerializeField]
    private float runSpeed = 13.0f; //13
    [SerializeField]
    private float maxAngle = 80;
    private Transform nextWayPoint;
    private int nextWayPointIndex;
    private bool isWalking;
    private bool isFollowingPlayer;

    private bool playerIsInFieldOfView;
    private Animation animations;
    private NavMeshAgent agent;
    private GameObject player;
    private IANetwork iaNetwork;




    /// <summary>
    /// Needs objects named Player and Enemies, the latter with IANetwork; waypoints keep their
    /// child order.
    /// </summary>
    void Awake()
    {
        ensWays = new Transform[listWays.transform.childCount];
        for (int i = 0; i < listWays.transform.childCount; i++)
        {
            ensWays[i] = listWays.transform.GetChild(i);
        }
        agent = GetComponent<NavMeshAgent>();
        animations = gameObject.GetComponent<Animation>();
        player = GameObject.Find("Player");
        iaNetwork = GameObject.Find("Enemies").GetComponent<IANetwork>();
    }
    // Start is called before the first frame update
    void Start()
    {
        Time.timeScale = 1f;
        
        // At least one waypoint is required.
        nextWayPoint = ensWays[0];
        nextWayPointIndex = 0;
        isWalking = true;
        agent.SetDestination(nextWayPoint.position);
    }

    // Update is called once per frame
    void Update()
    {
        // The sight ray runs only within 20 units, matching the ray length, and only on every
        // tenth frame; at 60 fps that is about six checks a second.
        if(Vector3.Distance(player.transform.position, transform.position) < 20)
        {
            if(Time.frameCount % 10 == 0)
            {
                playerInFieldOfView();
            }
            
        }
        else if (playerIsInFieldOfView)
        {
            playerIsInFieldOfView = false;
            iaNetwork.setPlayerInfieldOfView(false);
        }

        // Runs every frame, so the shared view flag picks chase or patrol on each frame.
        testIfPlayerIsInFieldOfView();
        if (isFollowingPlayer)
        {

            //Change sa vitesse
            if (agent.speed != runSpeed)
            {
                agent.speed = runSpeed;
            }

            agent.SetDestination(iaNetwork.getLastPositionPlayer());

        }

        // Si il marche : 
        if (isWalking)
        {

            //change sa vitesse
            if (agent.speed != walkSpeed)
            {
                agent.speed = walkSpeed;
            }
            if (Vector3.Distance(nextWayPoint.position, transform.position) <= 0.2f)
            {
                // The pause length comes from the waypoint just reached.
                StartCoroutine(setNextWayPoint(ensWays[nextWayPointIndex].GetComponent<MayPointsSettings>().timerPause));
            }
            else
            {
                animations.Play("Walking@InPlace@Male");

            }

        }

    }

    private void testIfPlayerIsInFieldOfView()
    {
        if (iaNetwork.getPlayerInfieldOfView())
        { // Ok we must follow him ! ^^
            isFollowingPlayer = true;
            isWalking = false;
        }
        else if (isFollowingPlayer)
        { // He escape to us !! argh
            isFollowingPlayer = false;
            isWalking = true;
            agent.SetDestination(nextWayPoint.position);
        }

    }

    // Set the position to the next way point
    private IEnumerator setNextWayPoint(float sec)
    {

        isWalking = false;
        animations.Play("idle_ennemy");

        // After the last waypoint the index goes to -1, so the increment below wraps to 0; e.g.
        // with 3 waypoints, 2 becomes 0.
        if (nextWayPointIndex >= ensWays.Length - 1)
        {
            nextWayPointIndex = -1;
        }

        // Scaled time, so the pause stretches or stalls with Time.timeScale.
        yield return new WaitForSeconds(sec);

        nextWayPointIndex += 1;
        nextWayPoint = ensWays[nextWayPointIndex];

        agent.speed = walkSpeed;
        agent.SetDestination(nextWayPoint.position);
        isWalking = true;


    }

    //Detecte si le joueur est visible
    private void playerInFieldOfView()
    {
        playerIsInFieldOfView = false;
        // maxAngle applies on either side of forward.
        float fAngle = Vector3.Angle(player.transform.position - transform.position, this.transform.forward);
        //If the angle is respected
        if (fAngle <= maxAngle)
        {
            // Bloc de Requête du Raycast pour savoir si on voit le joueur et l'ennemi se dirige vers lui
            Vector3 rayDirection = player.transform.position - transform.position;
            Vector3 normalization = rayDirection / rayDirection.magnitude; // normalization because Raycast's parameter == normalize     
            Debug.DrawRay(transform.position, normalization * 20f, Color.red);
            // If we cross some objects that the ennemy can't see. But we are OP
            if (Physics.Raycast(transform.position, normalization, out RaycastHit hit, 20))
            {
                // A hit on anything else, a clear miss or a wide angle clears the view flag.
                if (hit.transform.name == "Player")
                {
                    Debug.Log("JOUEUR EN VUE");
                    playerIsInFieldOfView = true;
                    iaNetwork.setLastPositionPlayer(player.transform.position);
                    iaNetwork.setPlayerInfieldOfView(true);
                    iaNetwork.setPlayerDetected(true);
                }
                else
                {
                    iaNetwork.setPlayerInfieldOfView(false);
                }
            }
            else
            {
                iaNetwork.setPlayerInfieldOfView(false);
            }
        }
        else
        {
            iaNetwork.setPlayerInfieldOfView(false);
        }
    }

    public bool getPlayerIsInFieldOfView()
    {
        return playerIsInFieldOfView;
    }
}
