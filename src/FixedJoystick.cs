/*
 * Joystick with no overrides, so the base class handles all behaviour.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FixedJoystick : Joystick
{
}
