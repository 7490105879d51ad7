/*
 * Flags a map change when a living player leaves this trigger.
 */
using UnityEngine;

public class TriggerChangeMapPosition : MonoBehaviour {

	void OnTriggerExit(Collider other){
        if (other.tag.Equals("Player") && !PlayerController.isDead)
        {
			MapManager.isChangeCurrentMap = true;
		}
	}

}
