/*
 * Declares the joystick's axis restriction choices and its placement modes.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Runtime.CompilerServices;
public enum AxisOptions {Both, Horizontal, Vertical}
public enum JoystickType {Fixed, Floating, Dynamic}
