/*
 * Drives one pooled traffic car. On enable it picks a random speed, chooses one of the two outer
 * lanes as its target and sets its forward velocity. Each physics step it slows to match a car
 * found ahead and steers into its outer lane while the police skill is active. It hides itself
 * once the player is 12 units past it, and each car passed adds to a shared 20-step skill counter.
 * A collision turns gravity on and clears the Z freeze. Whenever a car hides itself, it lowers the
 * spawner's active count.
 */
using UnityEngine;

public class CarAI : MonoBehaviour {

	[HideInInspector]
	public float speed = 25;
	/// <summary>
	/// X positions of the two outer lanes; CarAISpawner adds a middle lane at 0.
	/// </summary>
	private float[] leftRight = new float[]{-2.689225f, 2.689225f};

	private Transform player;
	private RaycastHit hit;
	private float newSpeed;

	/// <summary>
	/// Static, so progress toward a skill charge counts every car passed rather than restarting per
	/// car.
	/// </summary>
	private static byte countSkill = 0;

	private float tempPos, tempRota;
	private bool frontObs, flagLeftRight, flagCollision;

	private Vector3 vel;
	private Quaternion q;

	void Start() {
		player = GameObject.FindGameObjectWithTag ("Player").transform;
		Vector3 massC = rigidbody.centerOfMass;
		if (massC.y > 0) {
			massC.y = -1;
		}
		rigidbody.centerOfMass = massC;
	}

	void OnEnable(){
		flagCollision = false;
		frontObs = false;
		// The speed lies between 15 and 4 below the player's motoSpeed, so the player normally
		// overtakes traffic.
		speed = Random.Range (15, PlayerController.motoSpeed - 4);
		// Integer Range excludes its upper bound, so this yields index 0 or 1: left or right lane.
		tempPos = leftRight [Random.Range (0, 2)];
		// The side's sign sets the steering direction: tempPos ±2.689225 times 5 adds about ±13.4
		// degrees of yaw.
		tempRota = transform.rotation.y+tempPos*5;
		transform.localRotation = Quaternion.Euler (0f, 0f, 0f);
		rigidbody.angularVelocity = Vector3.zero;
		rigidbody.useGravity = false;
		rigidbody.constraints = RigidbodyConstraints.FreezePositionZ;
		rigidbody.velocity = Vector3.forward * speed;

		GameData.gameControl.UpdateSkillPart (countSkill);
	}

	void FixedUpdate() {
		if (PlayerController.isDead && !flagCollision) {
			// After the player dies, intact cars keep driving and are recycled once they are 65
			// units ahead.
			if(transform.position.z - player.position.z >= 65){
				CarAISpawner.carActived--;
				gameObject.SetActive(false);
			}
		}

		// skill Police
		if (PlayerController.skillPolice) {
			// After the snap below, |x| equals the lane value exactly, which ends the steering for
			// this car.
			if (Mathf.Abs (transform.position.x) != 2.689225f && !flagCollision) {
				vel = rigidbody.velocity;
				vel.x = Mathf.Lerp (vel.x, tempPos, Time.fixedDeltaTime);
				// Near the centre the car turns toward its lane; further out it straightens back
				// to zero yaw.
				if (Mathf.Abs (transform.position.x) <= 1.3f) {
					q = Quaternion.Euler (0f, tempRota, 0f);
					transform.rotation = Quaternion.Slerp (transform.rotation, q, Time.fixedDeltaTime);
				} else {
					q = Quaternion.Euler (0f, 0f, 0f);
					transform.rotation = Quaternion.Slerp (transform.rotation, q, 1.5f * Time.fixedDeltaTime);
				}

				// At |x| of 2.6 or more, the car is placed exactly on its lane, its sideways
				// velocity is cleared and it faces forward again.
				if (Mathf.Abs (transform.position.x) >= 2.6f) {
					Vector3 newPos = transform.position;
					newPos.x = tempPos;
					transform.position = newPos;
					vel.x = 0;
					transform.rotation = Quaternion.Euler (0f, 0f, 0f);
				}
				rigidbody.velocity = vel;
			}
		}

		// speed balance between two xe
		if (!frontObs) {
			// A 10-unit forward ray reads the speed of a ColliderDead car ahead. frontObs then
			// stays true until the next OnEnable, so the car only matches the first car it finds.
			if (Physics.Raycast (transform.position, Vector3.forward, out hit, 10)) {
				if(hit.transform.tag.Equals("ColliderDead")){
					newSpeed = hit.transform.GetComponent<CarAI>().speed;
					frontObs = true;
				}
			}
		} else {
			// Eases speed toward the leader's at 2.5 times fixedDeltaTime and snaps within 0.2 of
			// it, because the lerp alone would only approach it.
			if(rigidbody.velocity.z > newSpeed){
				speed = Mathf.Lerp(speed, newSpeed, Time.fixedDeltaTime*2.5f);
				vel = rigidbody.velocity;
					vel.z = speed;
				if(vel.z <= newSpeed+.2f){
					vel.z = newSpeed;
				}
				rigidbody.velocity = vel;
			}
		}

		// Passing a car adds one step; at 20, one skill charge is granted and the counter returns
		// to 0.
		if (transform.position.z < player.position.z - 12 && !PlayerController.isDead) {
			countSkill+=1;
			if(countSkill == 20){
				GameData.skillCount+=1;
				GameData.gameControl.UpdateSkillCount ();
				GameData.gameControl.AnimateSkillIcon ();
				countSkill = 0;
			}
			GameData.gameControl.UpdateSkillPart (countSkill);
			CarAISpawner.carActived--;
			gameObject.SetActive(false);
		}
	}

	void OnCollisionEnter(Collision other){
		flagCollision = true;
		rigidbody.useGravity = true;
		// Releasing the Z freeze lets the impact push the car along the road.
		rigidbody.constraints &= ~RigidbodyConstraints.FreezePositionZ;
		
		// skill hulk
		if (GameData.MOTO == 5 && PlayerController.skillHulk) {
			rigidbody.AddForce(Random.Range(-1000, 1000), 10000, 0);
		}
	}

}
