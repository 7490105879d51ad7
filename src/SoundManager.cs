using UnityEngine;

/// <summary>
/// The bike's sound on the Player; GameplayController pauses and resumes it.
/// </summary>
public class SoundManager : MonoBehaviour {

	void Start () {
		audio.Play ();
	}
}
