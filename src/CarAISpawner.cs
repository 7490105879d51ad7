/*
 * Keeps three traffic cars on the road by activating inactive children of this object as a pool.
 * While fewer than three are active and the player is alive, it picks random children and places
 * each inactive one in the next lane. Spawned cars appear 70 units ahead of the player, or 77 when
 * camera view 1 is active. Cars lower carActived themselves when they hide, which starts the
 * refill.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarAISpawner : MonoBehaviour {

	public static byte carActived;

	private float[] xPos = new float[]{-2.689225f, 0, 2.689225f};
	List<Transform> listCar;
	int xPosIndex;

	// for spawn xe ngay sau playerr
	Transform player;
	Vector3 pos;

	void Start(){
		carActived = 0;
		listCar = new List<Transform>();
		player = GameObject.FindGameObjectWithTag ("Player").transform;
		for(int i=0; i<transform.childCount; i++){
			listCar.Add(transform.GetChild(i));
		}
	}

	void FixedUpdate() {
		if (carActived < 3 && !PlayerController.isDead) {
					// Random picks are retried within a single FixedUpdate until the active count
					// reaches three.
					while (true) {
							int i = Random.Range (0, listCar.Count);				
							if (!listCar [i].gameObject.activeInHierarchy) {
								carActived++;
								pos.x = xPos [xPosIndex];
								pos.y = 0.2655827f;

                                if (CameraScript.cameraPosIngame == 1)
                                {
                                    pos.z = player.position.z + 77f; 
                                }
                                else
                                {
                                    pos.z = player.position.z + 70f; 
                                }

								// Lanes cycle left, middle, right, so consecutive spawns never
								// share a lane.
								xPosIndex = (xPosIndex + 1) % 3;
								listCar [i].position = pos;
								listCar [i].gameObject.SetActive (true);
							}
							i = (i + 1) % listCar.Count;
							if (carActived >= 3) {
									break;
							}
					}
		}
	}

}
