// Stand-in for the AutoFade community script: the fade is drawing, which is not rebuilt here, so
// it only loads the level.
using UnityEngine;

public class AutoFade
{
	public static void LoadLevel (string level, float fadeOutTime, float fadeInTime, Color color) { Application.LoadLevel (level); }
}
