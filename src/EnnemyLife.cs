/*
 * Runs one enemy's patrol, chase and search behaviour on a NavMeshAgent, and ends the round when
 * the enemy touches the player. Detection flags and the player's last seen position are static, so
 * once any enemy spots the player every enemy chases or searches toward the same point. Each frame
 * Update checks sight, then chases, then searches random points inside unvisited rooms for a 10
 * second timer, then falls back to walking between patrol points. Coroutines pause movement at
 * patrol and search points, and flags such as canMove and inPause tell Update which branch may
 * drive the agent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class EnnemyLife : MonoBehaviour {
    private int interval = 3;

    /// <summary>
    /// Shared by every enemy: true from the first sighting until the search timer ends, which keeps
    /// the search branch active after the player is lost.
    /// </summary>
    private static bool playerHaveBeenDetected = false;
    /// <summary>
    /// Shared: true while at least one enemy still sees the player. stopFollowPlayer clears it only
    /// when none does.
    /// </summary>
    private static bool playerDetected = false;
    /// <summary>
    /// Shared target for chasing, and the starting point of a search.
    /// </summary>
    private static Vector3 lastPosPlayer;
    private static UIsettings UIscript;

    // objet dans la scene //
    private static GameObject Ennemys;
    /// <summary>
    /// Every child of the object tagged "Ennemys"; stopFollowPlayer expects each child to carry an
    /// EnnemyLife.
    /// </summary>
    private static Transform[] listEnnemys;
    private NavMeshAgent agent;
    public Transform[] pointsMoves;
    public Transform[] wayRooms;
    private Transform[] listRooms;
    /// <summary>
    /// Parallel to listRooms: index i becomes true once room i has been searched in the current
    /// cycle.
    /// </summary>
    private bool[] listRoomsVisited;
    Transform targetMove;
    private GameObject player;
    public GameObject listTargetMove;
    GameObject rooms;
    private Animation animations;
    private Vector3 searchingPosition;
    private Rigidbody rb;

    /// <summary>
    /// Index into pointsMoves of the current patrol target; it wraps back to 0 after the last
    /// point.
    /// </summary>
    private int targetMoveIndex;

    // Verification //
    private bool canMove;
    private bool canChangeTarget;
    private bool backToTargetMove;
    /// <summary>
    /// Per instance: true while this enemy itself has the player in sight. Other enemies read it in
    /// stopFollowPlayer.
    /// </summary>
    private bool playerInViewOfField = false;
    private bool searching = false;
    private bool searchingPositionReached = false;
    private bool firstReachedPoint = false;
    private bool roomFind = false;
    private bool inPause = false;
    /// <summary>
    /// Index of the room being searched, or -1 when none has been picked yet.
    /// </summary>
    private int indRoom;

    
    private GameObject[] listGoLights;
    Light[] listLights;
    Light ambientLight;

    private bool inWalkRound;

    private bool playerSee;
    private bool searchPlayer;

    //Variables ENNEMYLIFE() //
    private bool debug = true; // verifie dans la console //

    // varibles public //
    public static float walkSpeed = 4; // 4 //
    public static float runSpeed = 13; // 13 //

    public static float turnSpeed = 2000;

    /// <summary>
    /// Half-angle of the sight cone in degrees, so the cone spans 120 degrees around the forward
    /// direction.
    /// </summary>
    private static float maxAngle = 60; // 60 //


    private void Awake() {
        UIscript = GameObject.Find("UI").GetComponent<UIsettings>();
        rooms = GameObject.FindGameObjectWithTag("Rooms");
        Ennemys = GameObject.FindGameObjectWithTag ("Ennemys");

        // Awake fills these lists before any Start runs, so any enemy can read listEnnemys later.
        listEnnemys = new Transform[Ennemys.transform.childCount] ;
        for (int i = 0; i < listEnnemys.Length; i++)
        {
            listEnnemys[i] = Ennemys.transform.GetChild(i);
        }

        listRooms = new Transform[rooms.transform.childCount];
        for (int i = 0; i < listRooms.Length; i++)
        {
            listRooms[i] = rooms.transform.GetChild(i);
        }

        // The public pointsMoves array is replaced by the children of listTargetMove, in hierarchy
        // order, which becomes the patrol order.
        pointsMoves = new Transform[listTargetMove.transform.childCount];

        for (int i = 0; i < pointsMoves.Length; i++) {
            pointsMoves[i] = listTargetMove.transform.GetChild(i);
        }

        agent = GetComponent<NavMeshAgent>();

        ambientLight = GameObject.FindGameObjectWithTag("ambientLight").GetComponent<Light>();

        listGoLights = GameObject.FindGameObjectsWithTag("Light");
        listLights = new Light[listGoLights.Length];

        for (int i = 0; i < listGoLights.Length; i++) {
            listLights[i] = listGoLights[i].GetComponent<Light>();
        }
    }

    private void Start() {
        rb = GetComponent<Rigidbody>();

        rb.velocity = transform.forward * 0;

        player = GameObject.Find("Player");
        rooms = GameObject.Find("Rooms");

        targetMove = pointsMoves[0];
        animations = gameObject.GetComponent<Animation>();

        targetMoveIndex = 0;
        // Each enemy's Start resets these statics, so a reloaded scene begins with no detection
        // left over from the last round.
        playerDetected = false;
        playerHaveBeenDetected = false;

        searching = false;
        
        canMove = true;
        canChangeTarget = true;
        backToTargetMove = false;

        // Set true so the first search frame picks a room at once; firstReachedPoint true skips
        // the 2 second pause for that first pick.
        searchingPositionReached = true;
        roomFind = false;
        playerInViewOfField = false;
        inPause = false;
        firstReachedPoint = true;

        listRoomsVisited = new bool[listRooms.Length];
        indRoom = -1;
        searchingPosition = new Vector3(0f, 0f, 0f);
        inWalkRound = false;
        playerSee = searchPlayer = false;
    }

    void OnTriggerEnter(Collider other) {

        if (other.name == "Player") {
            // Stopping time halts every enemy Update, which checks timeScale. The coroutine uses
            // real time, so the defeat canvas still appears.
            Time.timeScale = 0f;
            UIscript.desablePauseMenu();
            // The coroutine starts only when getStateCanvasDefeat returns false, so repeated
            // contacts do not queue extra activations.
            if (!UIscript.getStateCanvasDefeat()) {
                StartCoroutine(activeCanvas());
            }

            // Red tint of 253/255 red, 3/255 green and 0 blue, applied to the ambient light and to
            // every Light-tagged light.
            Color color = new Color(253f / 255, 3f / 255, 0);
            ambientLight.color = color;
            ambientLight.intensity = 0.005f;

            for (int i = 0; i < listLights.Length; i++) {
                listLights[i].color = color;
                listLights[i].intensity = 0.1f;
            }
        }
    }

    /// <summary>
    /// Turns only part of the way per call: Slerp by Time.deltaTime * 20, about a third of the
    /// remaining angle at 60 frames per second. Targets closer than 0.1 units are skipped so the
    /// look direction is never near zero.
    /// </summary>
    void InstantlyTurn(Vector3 destination) {
        if ((destination - transform.position).magnitude < 0.1f) {
            return;
        }

        Quaternion targetRotation = Quaternion.LookRotation((destination - transform.position).normalized);
        transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * 20.0f);
    }


    void Update() {
        
            if (Time.timeScale != 0f) {

            if (playerInFieldOfView()) {
                RaycastHit hit;
                Vector3 direction = (player.transform.position - transform.position);
                Vector3 dir = direction / direction.magnitude;

                Debug.DrawRay(transform.position, direction, Color.red);

                // The raycast runs every frame, but its result is used only on every fifth frame.
                // On other frames, or when nothing lies within 50 units, nothing changes here.
                if (Physics.Raycast(transform.position, dir, out hit, 50) && Time.frameCount % 5 == 0) {
                    if (hit.transform.gameObject == player) {
                        if (debug && playerSee == false) {
                            playerSee = true;
                            searchPlayer = false;
                            inWalkRound = false;
                            Debug.Log("JOUEUR EN VISUEL");
                        }

                        if (agent.speed != runSpeed) {
                            agent.speed = runSpeed;
                        }


                        // Each confirmed sighting refreshes the shared last position. Setting
                        // searchingPositionReached true makes a later search pick a fresh room
                        // instead of an old point.
                        lastPosPlayer = player.transform.position;
                        searchingPositionReached = true;

                        if (backToTargetMove) {
                            backToTargetMove = false;
                        }

                        if (playerDetected == false) {
                            playerDetected = true;
                        }

                        if (playerInViewOfField == false) {
                            playerInViewOfField = true;
                        }

                        if (playerHaveBeenDetected == false) {
                            playerHaveBeenDetected = true;
                        }

                        if (firstReachedPoint == false) {
                            firstReachedPoint = true;
                        }

                        // Braking is off while chasing so the agent does not slow near each
                        // updated destination; the search branch turns it back on.
                        if (agent.autoBraking == true) {
                            agent.autoBraking = false;
                        }
                        // This sits inside the fifth-frame gate, so turning and re-pathing happen
                        // only on frames divisible by both 5 and 3, for example frames 15, 30 and
                        // 45.
                        if(Time.frameCount % interval == 0) {

                            InstantlyTurn(player.transform.position);
                            agent.SetDestination(player.transform.position);

                        }
                        animations.Play("Running@InPlace@Male");

                    } else {
                        // The ray hit something else first, so the player is treated as hidden
                        // behind it.
                        if (playerInViewOfField == true) {
                            stopFollowPlayer();
                        }
                    }
                }
            } else {
                if (playerInViewOfField == true) {
                    stopFollowPlayer();
                }
            }

            // Runs when this enemy does not see the player but the shared flag is still set, for
            // example because another enemy sees it or setPlayerDetected was called. The enemy
            // then heads to the shared last position.
            if (playerInViewOfField == false && playerDetected) {

                if (agent.speed != runSpeed) {
                    agent.speed = runSpeed;
                }
                InstantlyTurn(lastPosPlayer);
                agent.SetDestination(lastPosPlayer);
                
                animations.Play("Running@InPlace@Male");
            }



            // Search phase: the player was seen this round but no enemy sees it now. It ends when
            // setTimeSearching clears playerHaveBeenDetected.
            if (playerDetected == false && playerHaveBeenDetected == true) {
                if (agent.speed != runSpeed && inPause == false) {
                    agent.speed = runSpeed;
                }

                if (debug && searchPlayer == false) {
                    playerSee = false;
                    searchPlayer = true;
                    inWalkRound = false;
                    Debug.Log("RECHERCHE DU JOUEUR");
                }


                // First runs to the last known position. Within 0.4 units the search starts along
                // with the 10 second timer, only once because searching then stays true.
                if (searching == false) {
                    if (Vector3.Distance(lastPosPlayer, transform.position) >= 0.4f) {
                        InstantlyTurn(lastPosPlayer);
                        agent.SetDestination(lastPosPlayer);
                        animations.Play("Running@InPlace@Male");
                    } else {
                        Debug.Log("DEBUT DES RECHERCHES");
                        searching = true;
                        StartCoroutine(setTimeSearching(10f));
                    }
                }

                if (searching == true) {
                    if (Vector3.Distance(searchingPosition, transform.position) <= 0.4f) {
                        Debug.Log("Position atteinte");

                        searchingPositionReached = true;
                    }

                    if (searchingPositionReached == true) {
                      // Every point after the first gets a 2 second pause. The first pick skips it
                      // and clears firstReachedPoint, so later picks do pause.
                      if (firstReachedPoint == false)  {
                            StartCoroutine(doPause(2f));
                        // je fais une pause de 2 sec avant la recherche
                      }
                        else {
                            firstReachedPoint = false;
                        }

                        // Marks the room just finished before choosing again; -1 means no room had
                        // been chosen.
                        if (indRoom != -1) {
                            listRoomsVisited[indRoom] = true;
                        }
                        indRoom = -1;
                        roomFind = false;

                        // Draws random indices until an unvisited room comes up, and resets all
                        // flags once every room is visited, so the loop can end. With rooms
                        // flagged true, true, false, draws of 0 or 1 fail, the scan finds room 2
                        // free, and drawing repeats until 2 comes up.
                        while (roomFind == false) {
                            bool allVisited = true;
                            indRoom = Random.Range(0, listRooms.Length);
                            if (listRoomsVisited[indRoom] == false) {
                                roomFind = true;
                                Debug.Log("piece trouvé : " + listRooms[indRoom]);
                            }
                            // Setting i to the length ends the scan at the first unvisited room.
                            for (int i = 0; i < listRooms.Length; i++) {
                                if (listRoomsVisited[i] == false) {
                                    allVisited = false;
                                    i = listRooms.Length;
                                    Debug.Log("Pieces restante");
                                }
                            }
                            if (allVisited) {
                                iniListRoomsVisited();
                            }
                        }

                        // Room bounds are the room's position plus or minus half its localScale;
                        // an x of 10 with scale x 4 gives 8 to 12.
                        float minXRoom = listRooms[indRoom].transform.position.x - listRooms[indRoom].transform.localScale.x / 2;
                        float maxXRoom = listRooms[indRoom].transform.position.x + listRooms[indRoom].transform.localScale.x / 2;
                        float minZRoom = listRooms[indRoom].transform.position.z - listRooms[indRoom].transform.localScale.z / 2;
                        float maxZRoom = listRooms[indRoom].transform.position.z + listRooms[indRoom].transform.localScale.z / 2;

                        float posX = Random.Range(minXRoom, maxXRoom);
                        float posZ = Random.Range(minZRoom, maxZRoom);

                        searchingPosition = new Vector3(posX, 0.5f, posZ);
                        searchingPositionReached = false;

                        Debug.Log("nouvelle positon : " + posX + " / " + posZ);
                    }

                    // While doPause runs, the agent keeps speed 0 and gets no new destination.
                    if (inPause == false) {

                        // Braking is on here so the agent stops at the search point and the 0.4
                        // unit arrival check can succeed.
                        if (agent.autoBraking == false) {
                            agent.autoBraking = true;
                        }

                        agent.SetDestination(searchingPosition);
                        animations.Play("Running@InPlace@Male");
                    }
                }
            }

            // Patrol runs only with no detection at all and while canMove, which getNextTargetMove
            // clears during a stop.
            if (canMove == true && playerDetected == false && playerHaveBeenDetected == false) {
                if (agent.autoBraking == true) {
                    agent.autoBraking = false;
                }

                if (debug && inWalkRound == false) {
                    playerSee = false;
                    searchPlayer = false;
                    inWalkRound = true;
                    Debug.Log("ENNEMI FAIT SA RONDE");
                }

                if (agent.speed != walkSpeed) {
                    agent.speed = walkSpeed;
                }


                agent.SetDestination(targetMove.position);
                animations.Play("Walking@InPlace@Male");

            }


            // This arrival check runs in every state. canChangeTarget keeps only one stop
            // coroutine running at a time.
            float distanceTargetMove = Vector3.Distance(targetMove.position, transform.position);

            if (distanceTargetMove <= 0.2f) {
                if (canChangeTarget == true) {
                    // The wait length comes from the MayPointsSettings component on the current
                    // patrol point.
                    StartCoroutine(getNextTargetMove(pointsMoves[targetMoveIndex].GetComponent<MayPointsSettings>().timerPause));
                }
            }
        }
    }

    /// <summary>
    /// Uses real time because timeScale is 0 when this starts, which would stall WaitForSeconds.
    /// </summary>
    IEnumerator activeCanvas() {
        yield return new WaitForSecondsRealtime(1);
        UIscript.setCanvasDefeat(true);
    }

    /// <summary>
    /// Stops the agent, waits sec, then advances to the next point. With 3 points at index 2, the
    /// index is set to -1 before the wait and incremented to 0 after, wrapping to the first point.
    /// </summary>
    IEnumerator getNextTargetMove(float sec) {
        agent.speed = 0f;
        canMove = false;
        canChangeTarget = false;
        animations.Play("idle_ennemy");
        if (targetMoveIndex >= pointsMoves.Length - 1) {
            targetMoveIndex = -1;
        }


        yield return new WaitForSeconds(sec);
        targetMoveIndex++;
        targetMove = pointsMoves[targetMoveIndex];
        canMove = true;
        canChangeTarget = true;
    }

    IEnumerator doPause(float sec) {
        animations.Play("idle_ennemy");
        agent.speed = 0f;
        inPause = true;
        yield return new WaitForSeconds(sec);
        inPause = false;
    }

    /// <summary>
    /// Game-time timer. When it ends, clearing playerHaveBeenDetected ends the search branch and
    /// lets patrol resume, and searching false allows a later search to start.
    /// </summary>
    IEnumerator setTimeSearching(float sec) {
        if (debug)
            Debug.Log("DEBUT DU TIMER SEARCHING");

        yield return new WaitForSeconds(sec);

        if (debug)
            Debug.Log("FIN DU TIMER SEARCHING");

        searching = false;
        backToTargetMove = true;
        playerHaveBeenDetected = false;

    }

    /// <summary>
    /// True when the player is within 60 degrees of forward and under 20 units away; 45 degrees at
    /// 15 units counts, 70 degrees does not. Walls are checked separately by the raycast in Update.
    /// </summary>
    bool playerInFieldOfView() {
        if (Vector3.Angle(player.transform.position - transform.position, transform.forward) <= maxAngle && Vector3.Distance(player.transform.position, transform.position) < 20) {
            return true;
        } else {
            return false;
        }
    }

    /// <summary>
    /// Clears this enemy's sight flag, then keeps the shared chase alive if any enemy in
    /// listEnnemys still sees the player. Otherwise it halts, faces the last position and clears
    /// playerDetected, which moves every enemy into the search branch.
    /// </summary>
    void stopFollowPlayer() {
        bool goToLastPos = true;

        playerInViewOfField = false;

        for (int i = 0; i < listEnnemys.Length; i++) {
            if (listEnnemys[i].GetComponent<EnnemyLife>().playerInViewOfField == true) {
                goToLastPos = false;
                i = listEnnemys.Length;
            }
        }
        if (goToLastPos) {
            agent.velocity = Vector3.zero;
            InstantlyTurn(lastPosPlayer);
            playerDetected = false;
        }
    }

    /// <summary>
    /// Called when every room has been visited, so the next cycle can pick any room.
    /// </summary>
    void iniListRoomsVisited() {
        Debug.Log("Reset les pieces");
        for (int i = 0; i < listRoomsVisited.Length; i++) {
            listRoomsVisited[i] = false;
        }
    }

    /// <summary>
    /// Because all three fields are shared, this sends every enemy chasing toward trfm's position.
    /// </summary>
    public void setPlayerDetected(Transform trfm) {
        playerHaveBeenDetected = true;
        playerDetected = true;
        lastPosPlayer = trfm.position;
    }
}
