// Stand-in for NGUI's UILabel: the label's text, which the game's HUD sets. Nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}
