/*
 * Runs the in-game HUD and pause state. Awake registers the instance in GameData.gameControl, so
 * cars, buttons and the player can push score, speed and skill values into its labels. TogglePause
 * switches Time.timeScale between 0 and 1, swaps the pause and in-game panels, and pauses or
 * resumes both audio sources. EndGameStats stores a new best score and reports it when logged in,
 * then adds the run's score to the spending total and saves preferences. OnDestroy resets the time
 * scale so a scene left while paused does not stay frozen.
 */
using UnityEngine;

public class GameplayController : MonoBehaviour {

	public UILabel labelScore;
	public UILabel labelVelocity;

	public UILabel labelSkillCount;
	public UILabel labelScoreEndGame;
	public UILabel labelBestScore;

	public UILabel labelSkillPart;

	public UISprite skillIcon;
	public Animation skillIconAnim;

	// UI
	public GameObject GuiInGame;
	public GameObject GuiEndGame;
	public GameObject GuiPauseGame;
	public GameObject policeLight;
	public GameObject fog;

	private SoundManager soundManager;

	void Awake(){
		GameData.gameControl = this;
	}

	void Start(){
		soundManager = GameObject.FindGameObjectWithTag ("Player").GetComponent<SoundManager> ();
		GoogleAnalytics.LogScreen ("Play screen");
	}

	void Update(){
		// The back key leaves to the choose scene after death and toggles pause during play.
		if(Input.GetKeyUp(KeyCode.Escape)){
			if(PlayerController.isDead){
				AutoFade.LoadLevel ("2-Choose", 0.5f, 0.5f, Color.black);
				StartApp.StartAppWrapper.removeBanner();
			}
			else{
				TogglePause();
			}
		}
	}

	void OnDestroy(){
		Time.timeScale = 1;
	}

	public void UpdateVelocity(string vel){
		labelVelocity.text = vel;
	}

	public void UpdateScore(int m){
		GameData.score = m;
		labelScore.text = m + "m";
	}

	public void UpdateSkillCount(){
		labelSkillCount.text = "x "+GameData.skillCount;
	}

	public void PlayPoliceSound(){
		// The guard keeps repeated calls from restarting the siren and light while they are
		// already on.
		if (!GetComponent<AudioSource> ().isPlaying) {
			GetComponent<AudioSource> ().Play ();
			policeLight.SetActive(true);
		}
	}

	public void StopPoliceSound(){
		GetComponent<AudioSource> ().Stop ();
		policeLight.SetActive (false);

	}

	public void ShowEndGameStats(){
		GuiInGame.SetActive(false);
		GuiEndGame.SetActive (true);
	}

	public void AnimateSkillIcon(){
		skillIconAnim.Play ("SkillAnimate");
	}

	/// <summary>
	/// Both are shown first, then the case for the selected motor hides or reskins them: motor 0
	/// hides both, and motor 2 keeps only the icon.
	/// </summary>
	public void ChangeSkillIcon(){
		skillIcon.gameObject.SetActive (true);
		labelSkillCount.gameObject.SetActive (true);
		
		switch (GameData.MOTO){
		// zero mean normal mode
		case 0:
			skillIcon.gameObject.SetActive (false);
			labelSkillCount.gameObject.SetActive (false);
			break;
			// Fly
		case 1:
			skillIcon.spriteName = "skillFly";
			break;
		case 2:
			skillIcon.spriteName = "skillBonus";
			labelSkillCount.gameObject.SetActive (false);
			break;
		case 3:
			skillIcon.spriteName = "skillPolice";
			break;
		case 4:
			skillIcon.spriteName = "skillReborn";
			break;
		case 5:
			skillIcon.spriteName = "skillHulk";
			break;
		}
	}
	public void EndGameStats(){
		if (GameData.MOTO == 2) {
			labelScoreEndGame.text = GameData.score + " (30% bonus)";		
		} else {
			labelScoreEndGame.text = GameData.score + "m";
		}
		
		// update if score is better
		if(GameData.score > GameData.bestScore){
			GameData.bestScore = GameData.score;
			Profile.setInt ("BestScore", GameData.score);
			
			// report score google play
			if(StartGameConfig.isLoginSuccess){
				Social.ReportScore(GameData.bestScore, "YOUR_LEADERBOARD_ID", (bool success) => {
				});
			}
			
			// get achivement
			if(GameData.bestScore > 3000){
				// 3000m				
				if(StartGameConfig.isLoginSuccess)
					Social.ReportProgress("YOUR_ACHIEVEMENT_3000M_ID", 100.0f, (bool success) => {
					});
			}
			if(GameData.bestScore > 5000){
				// 5000m
				if(StartGameConfig.isLoginSuccess)
					Social.ReportProgress("YOUR_ACHIEVEMENT_5000M_ID", 100.0f, (bool success) => {
					});
			}
			if(GameData.bestScore > 10000){
				// 10000m
				if(StartGameConfig.isLoginSuccess)
					Social.ReportProgress("YOUR_ACHIEVEMENT_10000M_ID", 100.0f, (bool success) => {
					});
			}
		}
		labelBestScore.text = GameData.bestScore + "m";

		// Every run's score adds to the spending total, whether or not it is a new best.
		GameData.scoreToBuyItem += GameData.score;
		Profile.setInt ("ScoreToBuyItem", GameData.scoreToBuyItem);
		PlayerPrefs.Save ();
		
		GoogleAnalytics.LogScreen ("Game over - Score:" + GameData.score + "; Motor:"+GameData.MOTO);
	}

	public void TogglePause(){
		// The exact comparison holds because pausing sets the scale to exactly 0.
		if (Time.timeScale == 0f) {
			Time.timeScale = 1f;
			GuiPauseGame.SetActive(false);
			GuiInGame.SetActive(true);
			soundManager.audio.Play();
			// The siren resumes only if the police light was on when the game was paused.
			if (policeLight.activeSelf) gameObject.audio.Play();
			StartApp.StartAppWrapper.removeBanner();
		} else {
			Time.timeScale = 0f;
			GuiPauseGame.SetActive(true);
			GuiInGame.SetActive(false);
			gameObject.audio.Pause();
			soundManager.audio.Pause();
			GoogleAnalytics.LogScreen ("Pause Game");
			StartApp.StartAppWrapper.addBanner(StartApp.StartAppWrapper.BannerType.AUTOMATIC, StartApp.StartAppWrapper.BannerPosition.BOTTOM);
		}
	}

	public void ToggleCamera(){
		// changeView starts CameraScript's transition; fog is switched on when leaving view 0 and
		// told to fade when leaving view 1.
		CameraScript.changeView = true;
		if (CameraScript.cameraPosIngame == 0) {
			fog.SetActive (true);
		} else {
			EnableFog.backToPos_1 = true;
		}
	}

	public void UpdateSkillPart(byte number){
		// Shows the shared counter against its limit, for example "7/20".
		labelSkillPart.text = number + "/20";
	}
}
