/*
 * Streams road segments along z. Three consecutive entries of listMaps are active at once,
 * starting at index 18. When the player's rounded z is a multiple of 1200, ChangeMap moves to the
 * next group of three, wrapping at the end of the list. It places mapMidle and the new group
 * 113.82 apart after the last placed segment and raises motoSpeed by 5. Whenever the static
 * isChangeCurrentMap is true, one segment of the current group moves ahead, cycling through the
 * three.
 */
using UnityEngine;

public class MapManager : MonoBehaviour {

	public GameObject mapMidle;
	public GameObject[] listMaps;
	public static bool isChangeCurrentMap;

	// for spawn route
	private Transform player;
	private Vector3 newPos;
	private GameObject[] currentMap;
	private int mapIndex, tempMapIndex, mapIndexChange;
	private int timeLoopMap = 3;
	private float zCurrent;
	private bool flagNextMap;
	private bool flagDisableOldMap;

	void Start(){
		player = GameObject.FindGameObjectWithTag ("Player").transform;
		currentMap = new GameObject[3];
		isChangeCurrentMap = false;

		// listMaps needs a length that is a multiple of 3 and at least 21, so mapIndex + 2 stays
		// in range; with 24 entries the groups run 18, 21, 0.
		mapIndex = 18;
		tempMapIndex = mapIndex;
		listMaps [mapIndex].SetActive (true);
		listMaps [mapIndex + 1].SetActive (true);
		listMaps [mapIndex + 2].SetActive (true);
		
		currentMap[0] = listMaps [mapIndex];
		currentMap[1] = listMaps [mapIndex + 1];
		currentMap[2] = listMaps [mapIndex + 2];
	}
	
	void Update(){
		// Requiring tempMapIndex == mapIndex blocks a second switch until the old group has been
		// disabled.
		if (Mathf.RoundToInt(player.position.z) % 1200 == 0 && !flagNextMap && tempMapIndex == mapIndex) {
			flagNextMap = true;
			PlayerController.motoSpeed += 5;
		}
		if (flagNextMap) {
			ChangeMap();
		}
		if(isChangeCurrentMap){
			// Old groups are turned off only on the recycle of slot 2 after a switch; tempMapIndex
			// then catches up and re-arms the 1200 trigger.
			if(flagDisableOldMap && mapIndexChange == 2){
				for(int i=0; i<mapIndex; i++){
					listMaps[i].SetActive(false);
				}
				for(int i=mapIndex+3; i<listMaps.Length; i++){
					listMaps[i].SetActive(false);
				}
				flagDisableOldMap = false;
				tempMapIndex = mapIndex;
			}
			newPos = currentMap [mapIndexChange].transform.position;
			// Each recycled segment goes to timeLoopMap times 113.82; for example, timeLoopMap 3
			// gives z 341.46.
			newPos.z = timeLoopMap * 113.82f;
			zCurrent = newPos.z;
			currentMap[mapIndexChange].transform.position = newPos;
			timeLoopMap++;
			mapIndexChange ++;
			mapIndexChange %= 3;
			isChangeCurrentMap = false;
		}
	}

	void ChangeMap(){
		mapIndex += 3;
		mapIndex %= listMaps.Length;
		mapMidle.SetActive (true);
		newPos = Vector3.zero;
		// The new group follows the last recycled position, so the road continues without a gap.
		newPos.z = zCurrent + 113.82f;
		mapMidle.transform.position = newPos;
		timeLoopMap ++;

		listMaps[mapIndex].SetActive (true);
		newPos.z = newPos.z + 113.82f;
		listMaps [mapIndex].transform.position = newPos;

		listMaps[mapIndex + 1].SetActive (true);
		newPos.z = newPos.z + 113.82f;
		listMaps [mapIndex + 1].transform.position = newPos;

		listMaps[mapIndex + 2].SetActive (true);
		newPos.z = newPos.z + 113.82f;
		listMaps [mapIndex + 2].transform.position = newPos;

		currentMap [0] = listMaps [mapIndex];
		currentMap [1] = listMaps [mapIndex + 1];
		currentMap [2] = listMaps [mapIndex + 2];

		mapIndexChange = 0;
		flagDisableOldMap = true;

		flagNextMap = false;
	}

}
