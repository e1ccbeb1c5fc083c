using UnityEngine;

public class SetParent : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Init();
	}
    void Init()
    {
        // transform.root never has a parent, so this always detaches the object to the scene's top
        // level.
        transform.parent = transform.root.parent;
    }
}
