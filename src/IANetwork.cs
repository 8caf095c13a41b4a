/*
 * Holds alert state for the enemy group: whether the player is in view, whether it is detected,
 * and its last known position, all exposed through getters and setters. Start gathers the children
 * of "Rooms" and the EnemyLife components under "Enemies". The setter for the view flag consults
 * those components.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IANetwork : MonoBehaviour
{
    private bool playerInfieldOfView;
    private bool playerDetected;

    private Vector3 lastPositionOfPlayer;

    private GameObject listRoom;
    private List<Transform> listWaysRoom;
    private ArrayList listWaysRoomVisited;
    private static GameObject enemies;
    /// <summary>
    /// Static, so every instance shares the array filled by the latest Start.
    /// </summary>
    private static EnemyLife[] listEnemies;

    private void Awake() {
        // Found in Awake so that Start can read its children.
        listRoom = GameObject.Find("Rooms");
    }

    private void Start() {
        listWaysRoom = new List<Transform>();

        for (int i = 0; i < listRoom.transform.childCount; i++) {
            listWaysRoom.Add(listRoom.transform.GetChild(i));
        }

        enemies = GameObject.Find("Enemies");
        listEnemies = new EnemyLife[enemies.transform.childCount];
        for (int i = 0; i < listEnemies.Length; i++) {
            listEnemies[i] = enemies.transform.GetChild(i).GetComponent<EnemyLife>();
        }
    }

    public bool getPlayerInfieldOfView() {
        return playerInfieldOfView;
    }

    public bool getPlayerDetected() {
        return playerDetected;
    }

    public Vector3 getLastPositionPlayer() {
        return lastPositionOfPlayer;
    }

    /// <summary>
    /// Passing true sets the flag only if some enemy's getPlayerIsInFieldOfView returns true;
    /// otherwise the previous value stays. Passing false clears it.
    /// </summary>
    public void setPlayerInfieldOfView(bool b) {
        if (b) {
            bool find = false;
            for (int i = 0; i < listEnemies.Length; i++) {
                if (listEnemies[i].getPlayerIsInFieldOfView()) {
                    find = true;
                    Debug.Log("");
                }
            } if (find) {
                playerInfieldOfView = true;
            }
        } else {
            playerInfieldOfView = b;
        }
    }

    public void setPlayerDetected(bool b) {
        playerDetected = b;
    }

    public void setLastPositionPlayer(Vector3 position) {
        lastPositionOfPlayer = position;
    }
}
