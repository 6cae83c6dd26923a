using UnityEngine;
using IxlaVel.Gaming.Engine;

/// <summary>
/// Adds nothing to _SFXController; Scenes.Splash fills its Clips.
/// </summary>
public class SoundManager : _SFXController
{
}
