// Stand-in for ex2D's exSpriteFont: a text label with its top and bottom colours; nothing is drawn.
using UnityEngine;

public class exSpriteFont : MonoBehaviour
{
	public string text = "";
	public Color topColor = new Color(1, 1, 1, 1);
	public Color botColor = new Color(1, 1, 1, 1);
}
