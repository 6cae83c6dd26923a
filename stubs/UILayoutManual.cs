// Stand-in for the UI layout component of the HUD: the scripts only enable it.
using UnityEngine;

public class UILayoutManual : MonoBehaviour
{
}
