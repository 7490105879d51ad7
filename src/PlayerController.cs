using UnityEngine;

/// <summary>
/// The bike: rides forward at motoSpeed, steered by the phone's tilt, and ends the run when it hits
/// a traffic car.
/// </summary>
public class PlayerController : MonoBehaviour {

	public static bool isDead;
	public static int motoSpeed;
	public static bool skillPolice, skillHulk;

	private float startZ, skillTime;
	private Vector3 v;

	void Start () {
		isDead = false;
		motoSpeed = 30;
		skillPolice = false;
		skillHulk = false;
		startZ = transform.position.z;
		GameData.gameControl.ChangeSkillIcon ();
		GameData.gameControl.UpdateSkillCount ();
	}

	void FixedUpdate () {
		if (!isDead) {
			v = rigidbody.velocity;
			v.x = Input.acceleration.x * 10;
			v.z = motoSpeed;
			rigidbody.velocity = v;
		}
	}

	void Update () {
		if (!isDead) {
			// Kept on the road, between the outer lanes.
			v = transform.position;
			v.x = Mathf.Clamp (v.x, -2.689225f, 2.689225f);
			transform.position = v;
			// Bike 2's skill is a 30% bonus on the distance.
			GameData.gameControl.UpdateScore ((int)((v.z - startZ) * (GameData.MOTO == 2 ? 1.3f : 1f)));
			GameData.gameControl.UpdateVelocity (motoSpeed + " km/h");
		}
		if (skillTime > 0) {
			skillTime -= Time.deltaTime;
			if (skillTime <= 0) {
				EndSkill ();
			}
		}
	}

	/// <summary>
	/// Spends a charge on the bike's skill for five seconds: police on bike 3, hulk on bike 5.
	/// </summary>
	public void UseSkill () {
		if (GameData.skillCount > 0 && (GameData.MOTO == 3 || GameData.MOTO == 5)) {
			GameData.skillCount--;
			GameData.gameControl.UpdateSkillCount ();
			skillTime = 5;
			if (GameData.MOTO == 3) {
				skillPolice = true;
				GameData.gameControl.PlayPoliceSound ();
			} else {
				skillHulk = true;
			}
		}
	}

	void EndSkill () {
		if (skillPolice) {
			GameData.gameControl.StopPoliceSound ();
		}
		skillPolice = false;
		skillHulk = false;
	}

	void OnCollisionEnter (Collision other) {
		if (other.gameObject.tag == "ColliderDead" && !skillHulk && !isDead) {
			isDead = true;
			rigidbody.velocity = Vector3.zero;
			EndSkill ();
			GameData.gameControl.ShowEndGameStats ();
			GameData.gameControl.EndGameStats ();
		}
	}
}
