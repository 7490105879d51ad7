/*
 * Routes each UI button release to an action chosen by the button GameObject's name. The actions
 * are loading the choose scene, pausing, switching the camera and using a skill through the shared
 * gameplay controller, opening the leaderboard or achievement screens, opening external share and
 * store pages, or quitting. The leaderboard and achievement buttons read the static login flag
 * first. If the player is not logged in, they authenticate, store the result, and show the screen
 * only on success. Names that match no case do nothing.
 */
using UnityEngine;

public class ButtonOnclickProcess : MonoBehaviour
{
	public FacebookUserInfoHandler facebookUserInfoHandler;

	/// <summary>
	/// OnPress gets true on press-down and false on release; only the release acts, so one tap
	/// fires once.
	/// </summary>
	void OnPress (bool isPressed)
	{	
			if (!isPressed) {
			// Dispatch is by GameObject name, so renaming a button object in the scene disconnects
			// it from its action.
			switch (name) {
			case "Facebook":
					facebookUserInfoHandler.postStatus ();
					break;
			case "Twitter":
				Application.OpenURL ("https://twitter.com/home?status=Awesome%203D%20endless%20motor%20game:%20https://play.google.com/store/apps/details?id=fast.racing.motor.drift.speed.duaxe3d");
					break;
			case "Google":
				Application.OpenURL ("https://plus.google.com/share?url=https://play.google.com/store/apps/details?id=fast.racing.motor.drift.speed.duaxe3d");
					break;
			case "Button Play":
				// Fades to the choose scene and removes the start menu's banner.
				AutoFade.LoadLevel ("2-Choose", 0.5f, 0.5f, Color.black);
				StartApp.StartAppWrapper.removeBanner();
					break;
			case "Button High Score":
					if (StartGameConfig.isLoginSuccess) {
						Social.ShowLeaderboardUI ();
					} else {
						// Authentication answers later through this callback; storing the result
						// lets the next press skip straight to the screen.
						Social.localUser.Authenticate ((bool success) => {
								StartGameConfig.isLoginSuccess = success;
								if (success) {
									Social.ShowLeaderboardUI ();
								}
						});
					}
					break;
			case "Button Quit":
					// The quit prompt belongs to the StartGameConfig on the object tagged
					// "Finish", which must be in the scene.
					GameObject.FindGameObjectWithTag ("Finish").GetComponent<StartGameConfig> ().ToogleConfirmQuitGame ();
					break;
			case "Challenge":
					if (StartGameConfig.isLoginSuccess)
						Social.ShowAchievementsUI ();
					else {
						Social.localUser.Authenticate ((bool success) => {
							StartGameConfig.isLoginSuccess = success;
							if (success) {
								Social.ShowAchievementsUI ();
							}
						});
					}
					print ("Challenge");
					break;
			case "Retry":
				AutoFade.LoadLevel ("2-Choose", 0.5f, 0.5f, Color.black);
				StartApp.StartAppWrapper.removeBanner();
					break;
			case "Pause":
					// pause
					GameData.gameControl.TogglePause ();
					break;
			case "Continue":
					// continue
					GameData.gameControl.TogglePause ();
					break;
			case "ExitGame":
				AutoFade.LoadLevel ("2-Choose", 0.5f, 0.5f, Color.black);
				StartApp.StartAppWrapper.removeBanner();
					break;
			case "FeedBack":
					print ("FeedBack");
				Application.OpenURL ("market://details?id=fast.racing.motor.drift.speed.duaxe3d");
					break;
			case "Pumpkin":
					print ("Pumpkin");
					break;
			case "Change Camera":
					GameData.gameControl.ToggleCamera ();
					break;
			case "Skill":
					// The skill goes to the PlayerController on the object tagged "Player".
					GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerController> ().UseSkill ();
					break;
			case "QuitGame":
				Application.Quit();
					break;
			}
	}
	}
}
