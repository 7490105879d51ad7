using UnityEngine;

/// <summary>
/// Follows the player 20 units behind on z, switches between a high and a low view, and shakes
/// after death.
/// </summary>
public class CameraScript : MonoBehaviour {

	public Transform player;

	/// <summary>
	/// These are static, so they outlive a scene; OnDestroy calls Reset to restore them for the
	/// next run.
	/// </summary>
	private static float shake = 1.5f;		// how long the object should shake for
	private static float shakeAmount = 1f;			// amount of shaking
	private float decreaseFactor = 1f;		// how quickly the effect ends

	public static bool changeView;
	public static byte cameraPosIngame;

	private Transform cameraTrans; 
	private Vector3 originalPos;
	private Vector3 v;

	private static bool flagShake;
	
	void Start() 
	{
		flagShake = false;
		cameraTrans = transform.GetChild(0);
		changeView = false;
		cameraPosIngame = 0;	
	}
	
	void LateUpdate() 
	{
		// store the original position to recalculate it each frame
		if(!PlayerController.isDead){
			v = transform.position;
			v.z = player.position.z-20;
			transform.position = v;
			
			// Captured only while alive, so the death shake jitters around the last live position.
			originalPos = transform.position;
			
			if(changeView){
				// View 0 is high (y 16.83, pitch 31.97), view 1 is low (y 9.59, pitch 19.9);
				// CarAISpawner and EnableFog read this value.
				if(cameraPosIngame == 0){
					v = transform.position;
					v.y = 9.587339f;
					transform.position = Vector3.Lerp(transform.position, v, 2*Time.deltaTime);
					cameraTrans.rotation = Quaternion.Lerp(cameraTrans.rotation, Quaternion.Euler(19.9f, 0, 0),2*Time.deltaTime);
					// Lerp at 2*deltaTime never lands exactly, so snap once close and clear
					// changeView.
					if(transform.position.y <= 9.6f){
						if(cameraTrans.rotation.x <= 20f){
							v = transform.position;
							v.y = 9.587339f;
							transform.position = v;
							cameraTrans.rotation = Quaternion.Euler(19.9f, 0, 0);
							cameraPosIngame = 1;
							changeView = false;
						}
					}
				}
				else{
					v = transform.position;
					v.y = 16.83401f;
					transform.position = Vector3.Lerp(transform.position, v, 2*Time.deltaTime);						
					cameraTrans.rotation = Quaternion.Lerp(cameraTrans.rotation, Quaternion.Euler(31.97157f, 0, 0), 2*Time.deltaTime);
					if(transform.position.y >= 16.8f){
						if(cameraTrans.localRotation.x >= 0.272543f){
							v = transform.position;
							v.y = 16.83401f;
							transform.position = v;
							cameraTrans.rotation = Quaternion.Euler(31.97157f, 0, 0);
							cameraPosIngame = 0;
							changeView = false;
						}
					}
				}
			}
		}
		else{
			// if there is shake remaining
			if (shake > 0)
			{
				// calcuate a shake amount based on a random point inside a unit sphere and the shakeamount
				transform.position = originalPos + Random.insideUnitSphere * shakeAmount;
				
				// lerp the shake amount down, this results in a smoother shake
				shakeAmount = Mathf.Lerp(shakeAmount, 0.0f, 5*Time.deltaTime);
				
				// reduce the shake at a rate defined by decrease factor
				shake -= Time.deltaTime * decreaseFactor;
			}
			// reset the values if shake is finished
			else if(!flagShake){
				shake = 0f;
				shakeAmount = 1f;
				transform.position = originalPos;
				// flagShake makes this final reset run once, leaving the camera still after the
				// shake.
				flagShake = true;
			}
		}
		 
	}

	void OnDestroy(){
		Reset ();
	}

	public static void Reset(){
		shake = 1.5f;		// how long the object should shake for
		shakeAmount = 1f;			// amount of shaking
		flagShake = false;
	}

}
