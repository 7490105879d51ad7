/*
 * Keeps one persistent soundtrack object across scene loads by destroying other Soundtrack-tagged
 * objects when it starts.
 */
using UnityEngine;


public class Soundtrack : MonoBehaviour {
	
	// Use this for initialization
	void Start () {



        // The results include this object, hence the identity check below.
        GameObject[] gos = GameObject.FindGameObjectsWithTag("Soundtrack");
        
        
        DontDestroyOnLoad(gameObject);
        foreach (GameObject go in gos)
        {
            if (go != this.gameObject)
            {
               
                Destroy(go);
            }
        }

     
	}
}
