/*
 * Concrete, attachable form of the abstract base, adding no members of its own.
 */
using UnityEngine;
using IxlaVel.Gaming.Engine;

public class DontDestroyOnLoad : _DontDestroyOnLoad
{
}
