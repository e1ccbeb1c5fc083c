/*
 * Keeps its object alive across scene loads, and a context menu action removes every object named
 * "Tree".
 */
using UnityEngine;

public class Dontde : MonoBehaviour {

	// Use this for initialization
	void Start () {
        DontDestroyOnLoad(this.gameObject);
	}


    [ContextMenu("fgfgd")]
    void sas() {
        // Find returns one match per call, so the loop repeats until none is left.
        while (GameObject.Find("Tree") != null) {
            DestroyImmediate(GameObject.Find("Tree"));
        }
    }
}
