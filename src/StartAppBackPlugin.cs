/*
 * Loads a StartApp ad at start; Escape quits unless the wrapper reports the back press handled.
 */
using UnityEngine;
using StartApp;
public class StartAppBackPlugin : MonoBehaviour {
	
	void Start () {
		StartAppWrapper.loadAd ();
	}
	
	void Update () {
		if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (!StartAppWrapper.onBackPressed(gameObject.name))
            {
                exit();
            }
        }
	}
	
	private void exit()
    {
        Application.Quit();
    }
}
