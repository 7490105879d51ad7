/*
 * Start-menu controller that loads saved scores and BuyXe flags into GameData, logs the screen and
 * shows a bottom banner. Escape toggles a quit confirmation.
 */
using UnityEngine;
using StartApp;
public class StartGameConfig : MonoBehaviour {

    public GameObject confirmBoard;

    public GameObject buttonPlay;
    public GameObject buttonHighScore;
    public GameObject buttonQuit;
    /// <summary>
    /// Written by the Splash sign-in callback, which may finish after this scene loads.
    /// </summary>
    public static bool isLoginSuccess = false;
	

	
	void Start () {

       
        GameData.bestScore = Profile.getInt("BestScore");
        GameData.scoreToBuyItem = Profile.getInt("ScoreToBuyItem");
        // Slot 0 is always owned; slots 1 to 5 come from keys BuyXe1 to BuyXe5.
        GameData.buyXe[0] = 1;
        GameData.buyXe[1] = Profile.getInt("BuyXe1");
        GameData.buyXe[2] = Profile.getInt("BuyXe2");
        GameData.buyXe[3] = Profile.getInt("BuyXe3");
        GameData.buyXe[4] = Profile.getInt("BuyXe4");
        GameData.buyXe[5] = Profile.getInt("BuyXe5");
        
        GoogleAnalytics.LogScreen("Start Game Screen");
        
       
        StartAppWrapper.addBanner(StartAppWrapper.BannerType.AUTOMATIC, StartAppWrapper.BannerPosition.BOTTOM);
       
		
	}

	
	void Update () {

        if(Input.GetKeyUp(KeyCode.Escape)){
            ToogleConfirmQuitGame();
        }
		
	}

    /// <summary>
    /// Shows either the confirm board or the three menu buttons, never both. The choice depends on
    /// whether the board is currently active in the hierarchy.
    /// </summary>
    public void ToogleConfirmQuitGame(){
        if(confirmBoard.activeInHierarchy){
            confirmBoard.SetActive(false);

            buttonPlay.SetActive(true);
            buttonHighScore.SetActive(true);
            buttonQuit.SetActive(true);

        }else{

            confirmBoard.SetActive(true);

            buttonPlay.SetActive(false);
            buttonHighScore.SetActive(false);
            buttonQuit.SetActive(false);
        }
    }

}
