/*
 * Four on-screen buttons switch between three snow effect objects, showing one at a time or none.
 * Start turns all three off first.
 */
using UnityEngine;

public class Snow : MonoBehaviour {
    public GameObject Blizzard;
    public GameObject FastSnow;
    public GameObject FluffySnow;

	// Use this for initialization
	void Start ()
    {
        Blizzard.SetActiveRecursively(false);
        FastSnow.SetActiveRecursively(false);
        FluffySnow.SetActiveRecursively(false);
	}

    void OnGUI()
    {
        // GUILayout.Button returns true only in the OnGUI pass for the click, so each branch runs
        // once per press. Each of the first three branches enables one effect and disables the
        // other two.
        if (GUILayout.Button("Blizzard"))
        {
            Blizzard.SetActiveRecursively(true);
            FastSnow.SetActiveRecursively(false);
            FluffySnow.SetActiveRecursively(false);
        }

        if (GUILayout.Button("FastSnow"))
        {
            FastSnow.SetActiveRecursively(true);
            Blizzard.SetActiveRecursively(false);
            FluffySnow.SetActiveRecursively(false);
        }

        if (GUILayout.Button("FluffySnow"))
        {
            FluffySnow.SetActiveRecursively(true);
            Blizzard.SetActiveRecursively(false);
            FastSnow.SetActiveRecursively(false);
        }


        // Close turns all three off, which is the same state Start leaves.
        if (GUILayout.Button("Close"))
        {
            Blizzard.SetActiveRecursively(false);
            FastSnow.SetActiveRecursively(false);
            FluffySnow.SetActiveRecursively(false);
        }

    }
}
