/*
 * Declares a global Button component that inherits _Button and adds nothing.
 */
using UnityEngine;
using IxlaVel.Gaming.Engine;

public class Button : _Button {
}
