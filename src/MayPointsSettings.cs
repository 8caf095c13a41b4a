/*
 * Holds the pause, in seconds, that a patrolling enemy waits at this waypoint; the getter returns
 * the same public field.
 */
using UnityEngine;

public class MayPointsSettings : MonoBehaviour
{
    public float timerPause;
    public float getTimerPause()
    {
        return timerPause;
    }
}
