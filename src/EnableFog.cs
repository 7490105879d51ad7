/*
 * Fades the fog sprite by the camera view. In view 0 its alpha rises toward 1. In view 1, once
 * ToggleCamera has set backToPos_1, the alpha falls toward 0 and the object deactivates when fully
 * faded.
 */
using UnityEngine;

public class EnableFog : MonoBehaviour {

	private UISprite texture;

	private Color colorFog;

	public static bool backToPos_1;

	// Use this for initialization
	void Start () {
		texture = GetComponent<UISprite> ();
		colorFog = texture.color;
	}

	void OnEnable(){
		colorFog.a = 0;
		backToPos_1 = false;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		if (CameraScript.cameraPosIngame == 0) {
			// A lerp at 3 times deltaTime only approaches 1, so the alpha snaps to 1 above 0.97;
			// the fade-out snaps to 0 below 0.03.
			if (colorFog.a < 1) {
				colorFog.a = Mathf.Lerp (colorFog.a, 1, 3 * Time.deltaTime);
				if (colorFog.a > 0.97f) {
					colorFog.a = 1;
				}
				texture.color = colorFog;
			}
		} else if (CameraScript.cameraPosIngame == 1) {
			if(colorFog.a > 0 && backToPos_1){
				colorFog.a = Mathf.Lerp (colorFog.a, 0, 3 * Time.deltaTime);
				if (colorFog.a < 0.03f) {
					colorFog.a = 0;	
					gameObject.SetActive(false);
				}
				texture.color = colorFog;
			}
		}
	}
}
