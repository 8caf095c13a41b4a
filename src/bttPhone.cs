/*
 * Holds four on-screen direction flags, for up, down, left and right, that other components set
 * and read through paired setters and getters; Start clears them all.
 */
using UnityEngine;

public class bttPhone : MonoBehaviour
{
    // Start is called before the first frame update
    private bool upDown;
    private bool downDown;
    private bool leftDown;
    private bool rightDown;
    void Start()
    {
        upDown = false;
        downDown = false;
        leftDown = false;
        rightDown = false;
    }

    /// <summary>
    /// joystickListener keeps at most one of these flags true at a time.
    /// </summary>
    public bool getUpValue()
    {
        return upDown;
    }

    public bool getDownValue()
    {
        return downDown;
    }

    public bool getLeftValue()
    {
        return leftDown;
    }

    public bool getRightValue()
    {
        return rightDown;
    }

    public void setUp(bool b)
    {
        upDown = b;
    }

    public void setDown(bool b)
    {
        downDown = b;
    }

    public void setLeft(bool b)
    {
        leftDown = b;
    }
    public void setRight(bool b)
    {
        rightDown = b;
    }
}
