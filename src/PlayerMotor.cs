/*
 * Moves the player on four fixed headings from keyboard keys or on-screen phone buttons, and keeps
 * the camera at a fixed offset above it. Exactly one turn flag marks the current heading. Pressing
 * the matching direction moves forward through the Rigidbody, while any other direction only
 * rotates the body to that heading on that step. OnGUI keeps a list of held keys so that only the
 * most recently pressed key drives movement. Key bindings come from optionSettings on the UI
 * object, at Start and again through updateInput.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerMotor : MonoBehaviour
{

    Animation animations;

    public float walkSpeed;
    public float runSpeed;
    public float turnSpeed;

    bool canRun;

    public string inputForward;
    public string inputBackward;
    public string inputLeft;
    public string inputRight;
    public string inputRun;

    private GameObject button_pack;

    private bool upDown;
    private bool downDown;
    private bool leftDown;
    private bool rightDown;

    int testInt;

    private bool turnForward;
    private bool turnBackward;
    private bool turnLeft;
    private bool turnRight;

    /// <summary>
    /// Held keys as KeyCode names in press order, without duplicates; only the last entry may move
    /// the player.
    /// </summary>
    private List<string> listKeyPressed;

    /// <summary>
    /// Starting heading: 1 forward, 2 backward, 3 left, and any other value right.
    /// </summary>
    public int turnStart;

    private CapsuleCollider playerCollider;
    private GameObject camera;
    optionSettings optionScript;

    Rigidbody rb;

    /// <summary>
    /// Awake runs before Start, so optionScript is ready when Start reads the bindings.
    /// </summary>
    private void Awake() {
        optionScript = GameObject.Find("UI").GetComponent<optionSettings>();
        rb = GetComponent<Rigidbody>();
    }

    private void Start() {
        Debug.Log("START PLAYER");

        //set from optionscript //
        testInt = -5;
        inputForward = optionScript.getInputForward();
        inputBackward = optionScript.getInputBackward();
        inputLeft = optionScript.getInputLeft();
        inputRight = optionScript.getInputRight();
        button_pack = GameObject.Find("SmartphoneUI");

        listKeyPressed = new List<string>();

        camera = GameObject.Find("Camera");

        animations = gameObject.GetComponent<Animation>();

        playerCollider = gameObject.GetComponent<CapsuleCollider>();

        // turn//
        if (turnStart == 1) {
            turnForward = true;
            turnBackward = false;
            turnLeft = false;
            turnRight = false;
        } else if (turnStart == 2) {
            turnForward = false;
            turnBackward = true;
            turnLeft = false;
            turnRight = false;
        } else if (turnStart == 3) {
            turnForward = false;
            turnBackward = false;
            turnLeft = true;
            turnRight = false;
        } else {
            turnForward = false;
            turnBackward = false;
            turnLeft = false;
            turnRight = true;
        }
    }
    void FixedUpdate() {
        // Follows the player on x and z at a fixed height of 27 with a z offset of 10; this runs
        // even while time is stopped.
        camera.transform.position = new Vector3(transform.position.x, 27, transform.position.z + 10);

        if (Time.timeScale != 0f) {
            // pour verifier le mouvement d'une touche seulement
            if ((Input.GetKey(inputForward) && listKeyPressed.Count > 0 && listKeyPressed[listKeyPressed.Count - 1] == inputForward.ToUpper()) || button_pack.GetComponent<bttPhone>().getUpValue()) {
                // If already facing forward, step runSpeed * deltaTime along forward. Otherwise
                // rotate without moving: 180 degrees from backward, +90 from left, -90 from right.
                if (turnForward) {
                    rb.MovePosition(transform.position + transform.forward * runSpeed * Time.deltaTime);
                    animations.Play("Running@InPlace@Male");
                } else if (turnBackward) {
                    transform.Rotate(Vector3.up * 180);
                    turnBackward = false;
                    turnForward = true;
                } else if (turnLeft) {
                    transform.Rotate(Vector3.up * 90);
                    turnLeft = false;
                    turnForward = true;
                } else {
                    transform.Rotate(Vector3.up * -90);
                    turnRight = false;
                    turnForward = true;
                }
            }

            if ((Input.GetKey(inputBackward) && listKeyPressed.Count > 0 && listKeyPressed[listKeyPressed.Count - 1] == inputBackward.ToUpper()) || button_pack.GetComponent<bttPhone>().getDownValue()) {
                // Same scheme with backward as the target heading: 180 degrees from forward, -90
                // from left, +90 from right.
                if (turnBackward) {
                    rb.MovePosition(transform.position + transform.forward * runSpeed * Time.deltaTime);
                    animations.Play("Running@InPlace@Male");
                } else if (turnForward) {
                    transform.Rotate(Vector3.up * 180);
                    turnForward = false;
                    turnBackward = true;
                } else if (turnLeft) {
                    transform.Rotate(Vector3.up * -90);
                    turnLeft = false;
                    turnBackward = true;
                } else {
                    transform.Rotate(Vector3.up * 90);
                    turnRight = false;
                    turnBackward = true;
                }
            }

            if ((Input.GetKey(inputLeft) && listKeyPressed.Count > 0 && listKeyPressed[listKeyPressed.Count - 1] == inputLeft.ToUpper()) || button_pack.GetComponent<bttPhone>().getLeftValue()) {
                // Left target heading: -90 degrees from forward, +90 from backward, 180 from
                // right.
                if (turnLeft) {
                    rb.MovePosition(transform.position + transform.forward * runSpeed * Time.deltaTime);
                    animations.Play("Running@InPlace@Male");
                } else if (turnForward) {
                    transform.Rotate(Vector3.up * -90);
                    turnForward = false;
                    turnLeft = true;
                } else if (turnBackward) {
                    transform.Rotate(Vector3.up * 90);
                    turnBackward = false;
                    turnLeft = true;
                } else {
                    transform.Rotate(Vector3.up * 180);
                    turnRight = false;
                    turnLeft = true;
                }
            }

            if ((Input.GetKey(inputRight) && listKeyPressed.Count > 0 && listKeyPressed[listKeyPressed.Count - 1] == inputRight.ToUpper()) || button_pack.GetComponent<bttPhone>().getRightValue()) {
                // Right target heading: +90 degrees from forward, -90 from backward, 180 from
                // left.
                if (turnRight) {
                    rb.MovePosition(transform.position + transform.forward * runSpeed * Time.deltaTime);
                    animations.Play("Running@InPlace@Male");
                } else if (turnForward) {
                    transform.Rotate(Vector3.up * 90);
                    turnForward = false;
                    turnRight = true;
                } else if (turnBackward) {
                    transform.Rotate(Vector3.up * -90);
                    turnBackward = false;
                    turnRight = true;
                } else {
                    transform.Rotate(Vector3.up * 180);
                    turnLeft = false;
                    turnRight = true;
                }
            }

            // Idle only when no bound key and no phone button is held. It checks plain GetKey, so
            // a held key that lost the latest-key rule still keeps the player out of idle.
            if (!Input.GetKey(inputForward) && !Input.GetKey(inputBackward) && !Input.GetKey(inputLeft) && !Input.GetKey(inputRight) &&
                !button_pack.GetComponent<bttPhone>().getUpValue() && !button_pack.GetComponent<bttPhone>().getDownValue() && !button_pack.GetComponent<bttPhone>().getLeftValue() && !button_pack.GetComponent<bttPhone>().getRightValue()) {
                animations.Play("idle");
                rb.velocity = Vector3.zero; // pour évité les coup de glace //
            }
        }
    }

    private bool noObjectFormward() {
        // on check l'avant du joueur
        RaycastHit hit;

        if (Physics.Raycast(transform.position, transform.position * runSpeed, out hit)) {
            Debug.Log("RAYCAST : " + hit.transform.name);
            return true;
        }

        return true;
    }

    /// <summary>
    /// KeyDown appends the key name if absent and KeyUp removes it, so releasing the latest key
    /// hands control back to an earlier key still held. Hold W then D and D moves; release D and W
    /// moves again.
    /// </summary>
    private void OnGUI() {
        Event e = Event.current;

        if (e.type == EventType.KeyDown) {
            if (Input.GetKeyDown(e.keyCode)) {
                bool find = false;

                /*
                 * permet de verifier si la touche n'a pas deja été enregistré
                 */
                for (int i = 0; i < listKeyPressed.Count; i++) {
                    // OnGUI can run several times in a frame where GetKeyDown is true, so this
                    // check keeps each key name at most once.
                    if (e.keyCode + "" == listKeyPressed[i]) {
                        find = true;
                    }
                }

                if (find == false) {
                    listKeyPressed.Add(e.keyCode + "");
                }
            }
        } else if (e.type == EventType.KeyUp) {
            if (Input.GetKeyUp(e.keyCode)) {
                for (int i = 0; i < listKeyPressed.Count; i++) {
                    if (e.keyCode + "" == listKeyPressed[i]) {
                        // Remove deletes the first match; since names are never duplicated, one
                        // call clears that key.
                        listKeyPressed.Remove(e.keyCode + "");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Re-reads the four movement bindings from optionScript without restarting the component.
    /// </summary>
    public void updateInput() {
        inputForward = optionScript.getInputForward();
        inputBackward = optionScript.getInputBackward();
        inputLeft = optionScript.getInputLeft();
        inputRight = optionScript.getInputRight();
    }
}
