// Stand-in for NGUI's widgets: a label's text and a sprite's name and colour. Nothing is drawn;
// the press message OnPress(bool) is sent by the host.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UISprite : MonoBehaviour
{
	public string spriteName;
	public Color color = new Color (1, 1, 1, 1);
}
