/*
 * Adds nothing to the base Joystick; unlike the floating and dynamic variants, it neither moves
 * nor hides the background.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FixedJoystick : Joystick
{

}
