/*
 * Each frame turns the joystick's analog axes into one of four digital directions on the
 * SmartphoneUI's bttPhone component, so code reading those flags sees at most one direction held.
 * When both axes are within 0.3 of centre, every direction is released.
 */
using UnityEngine;

public class joystickListener : MonoBehaviour
{
    // Start is called before the first frame update
    private bttPhone bttPhoneScript;
    private Joystick joy;
    /// <summary>
    /// Dead zone: a direction registers only when at least one axis reaches 0.3 in either
    /// direction.
    /// </summary>
    private float valueSensor = 0.3f;
    void Start()
    {
        bttPhoneScript = GameObject.Find("SmartphoneUI").GetComponent<bttPhone>();
        joy = FindObjectOfType<Joystick>();
    }

    // Update is called once per frame
    void Update()
    {
        float horizontal = joy.Horizontal;
        float vertical = joy.Vertical;
        // A centred stick, both axes exactly 0, releases all four directions.
        if(vertical != 0 || horizontal != 0)
        {
            // Either axis at or beyond ±0.3 is enough; for example (0.1, -0.35) passes because
            // vertical is at most -0.3.
            if ((horizontal >= valueSensor || vertical >= valueSensor || horizontal <= (-1.0 * valueSensor) || vertical <= (-1.0 * valueSensor)))
            {
                bool modUp = false;
                bool modDown = false;
                bool modLeft = false;
                bool modRight = false;
                // The signs pick one horizontal and one vertical candidate, and the values are
                // made positive so their sizes can be compared below. An axis of exactly 0 counts
                // as right or up.
                if (horizontal < 0)
                {
                    horizontal *= (-1);
                    modLeft = true;

                }
                else
                {
                    modRight = true;
                }

                if (vertical < 0)
                {
                    vertical *= (-1);
                    modDown = true;
                }
                else
                {
                    modUp = true;
                }

                // Within each quadrant the axis with the larger size wins, and on a tie the
                // vertical direction wins. Example: (-0.6, 0.4) is up-left, and 0.6 > 0.4, so up
                // is dropped and left remains.
                if(modUp && modLeft)
                {
                    if(horizontal > vertical)
                    {
                        modUp = false;
                    }
                    else
                    {
                        modLeft = false;
                    }
                }
                else if(modUp && modRight)
                {
                    if (horizontal > vertical)
                    {
                        modUp = false;

                    }
                    else
                    {
                        modRight = false;
                    }
                }
                else if(modDown && modRight)
                {
                    // Example: (0.1, -0.35) is down-right, and 0.1 is not greater than 0.35, so
                    // right is dropped and down remains.
                    if (horizontal > vertical)
                    {
                        modDown = false;

                    }
                    else
                    {
                        modRight = false;
                    }
                }
                else
                {
                    // This branch is the remaining quadrant, down and left.
                    if (horizontal > vertical)
                    {
                        modDown = false;

                    }
                    else
                    {
                        modLeft = false;
                    }
                }
                // One flag is set true and the other three false, tested in the order up, down,
                // left, right.
                if (modUp)
                {
                    bttPhoneScript.setUp(true);
                    bttPhoneScript.setDown(false);
                    bttPhoneScript.setLeft(false);
                    bttPhoneScript.setRight(false);
                }
                else if (modDown)
                {
                    bttPhoneScript.setUp(false);
                    bttPhoneScript.setDown(true);
                    bttPhoneScript.setLeft(false);
                    bttPhoneScript.setRight(false);
                }
                else if (modLeft)
                {
                    bttPhoneScript.setUp(false);
                    bttPhoneScript.setDown(false);
                    bttPhoneScript.setLeft(true);
                    bttPhoneScript.setRight(false);
                }
                else
                {
                    bttPhoneScript.setUp(false);
                    bttPhoneScript.setDown(false);
                    bttPhoneScript.setLeft(false);
                    bttPhoneScript.setRight(true);
                }
                
            }
            else
            {
                // Non-zero input inside the dead zone releases all directions.
                bttPhoneScript.setUp(false);
                bttPhoneScript.setDown(false);
                bttPhoneScript.setLeft(false);
                bttPhoneScript.setRight(false);
            }
        }
        else
        {
            bttPhoneScript.setUp(false);
            bttPhoneScript.setDown(false);
            bttPhoneScript.setLeft(false);
            bttPhoneScript.setRight(false);
        }
    }
}
