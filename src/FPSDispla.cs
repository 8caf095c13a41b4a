/*
 * A component with a deltaTime field and an empty per-frame Update.
 */
using UnityEngine;

public class FPSDispla : MonoBehaviour
{
    private float deltaTime;

    void Update()
    {   
    }
}
