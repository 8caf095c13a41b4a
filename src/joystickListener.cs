using UnityEngine;

public class joystickListener : MonoBehaviour
{
    // Start is called before the first frame update
    private bttPhone bttPhoneScript;
    private Joystick joy;
    /// <summary>
    /// Dead zone: at least one axis must reach 0.3 in either direction before a press registers.
    /// </summary>
    private float valueSensor = 0.3f;
    void Start()
    {
        // Needs an object named SmartphoneUI carrying bttPhone, and a Joystick in the scene.
        bttPhoneScript = GameObject.Find("SmartphoneUI").GetComponent<bttPhone>();
        joy = FindObjectOfType<Joystick>();
    }

    // Update is called once per frame
    void Update()
    {
        float myangle = joy.Horizontal;
        float myangle2 = joy.Vertical;
        // A centred stick, both axes exactly 0, releases all four directions.
        if(myangle2 != 0 || myangle != 0)
        {
            if ((myangle >= valueSensor || myangle2 >= valueSensor || myangle <= (-1.0 * valueSensor) || myangle2 <= (-1.0 * valueSensor)))
            {
                bool modUp = false;
                bool modDown = false;
                bool modLeft = false;
                bool modRight = false;
                // Signs pick one horizontal and one vertical candidate; the values become
                // magnitudes for the comparison below.
                if (myangle < 0)
                {
                    myangle *= (-1);
                    modLeft = true;

                }
                else
                {
                    modRight = true;
                }

                if (myangle2 < 0)
                {
                    myangle2 *= (-1);
                    modDown = true;
                }
                else
                {
                    modUp = true;
                }

                // The larger magnitude wins and a tie keeps the vertical direction; e.g.
                // Horizontal -0.5 and Vertical 0.4 give left.
                if(modUp && modLeft)
                {
                    if(myangle > myangle2)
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
                    if (myangle > myangle2)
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
                    if (myangle > myangle2)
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
                    // This branch is the down-and-left case.
                    if (myangle > myangle2)
                    {
                        modDown = false;

                    }
                    else
                    {
                        modLeft = false;
                    }
                }
                // Exactly one flag is set and the other three cleared, so bttPhone never reports
                // two directions.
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
