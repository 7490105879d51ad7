using UnityEngine;

/// <summary>
/// Posts the game's status and store link through Facebook's web share address.
/// </summary>
public class FacebookUserInfoHandler : MonoBehaviour {

	public void postStatus(){
		Application.OpenURL ("https://www.facebook.com/sharer/sharer.php?quote=Awesome%203D%20endless%20motor%20game&u=https://play.google.com/store/apps/details?id=fast.racing.motor.drift.speed.duaxe3d");
	}
}
