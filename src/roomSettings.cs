/*
 * Computes the world-space X and Z extents of this object's BoxCollider in Start, stores them in
 * public fields and prints them to the console.
 */
using UnityEngine;

public class roomSettings : MonoBehaviour
{

    public float max_X;
    public float min_X;
    public float max_Z;
    public float min_Z;
    // Start is called before the first frame update
    void Start()
    {
        BoxCollider boxCollider = this.GetComponent<BoxCollider>();

        // Bounds are axis-aligned in world space; for example, a centre x of 5 with size x of 4
        // gives min_X 3 and max_X 7.
        max_X = boxCollider.bounds.center.x + (boxCollider.bounds.size.x / 2);
        min_X = boxCollider.bounds.center.x - (boxCollider.bounds.size.x / 2);
        max_Z = boxCollider.bounds.center.z + (boxCollider.bounds.size.z / 2);
        min_Z = boxCollider.bounds.center.z - (boxCollider.bounds.size.z / 2);
        print("Max X : " + max_X + " Min X : " + min_X + " Max z : " + max_Z+ " Min_Z : " + min_Z);

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
