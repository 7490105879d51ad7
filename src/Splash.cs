/*
 * Splash screen that sets resolution and keeps the screen awake, activates Play Games, and draws
 * the background. After two seconds, it fades to the start scene and tries sign-in.
 */
using UnityEngine;
using GooglePlayGames;

public class Splash : MonoBehaviour {

    public Texture2D background;
    private Rect loadingSize;
    private bool isLoad = false;

	void Awake () {

       

        Screen.SetResolution(480, 800, true);
	    Screen.sleepTimeout =  SleepTimeout.NeverSleep;
	
		
	}

    void Start () {
       
       
        loadingSize = new Rect(0, 0, 800, 480);
                                    
        PlayGamesPlatform.DebugLogEnabled = false;
        PlayGamesPlatform.Activate();

    }

    void OnGUI () {

        // Maps an 800x480 design space onto the real screen, so the rect below fills it.
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / 800f, Screen.height / 480f, 1f));
        GUI.DrawTexture(loadingSize, background);
        
        // OnGUI runs repeatedly, so isLoad makes the load and sign-in happen once. They are
        // skipped if already logged in.
        if (!isLoad && Time.timeSinceLevelLoad > 2 && !StartGameConfig.isLoginSuccess)
        {
            AutoFade.LoadLevel("1-Start", 0.5f, 0.5f, Color.black);
            isLoad = true;

            Social.localUser.Authenticate((bool success) => {
                StartGameConfig.isLoginSuccess = success;
            });
        }
        
    }

}
