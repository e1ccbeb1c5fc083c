using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;

public class test : MonoBehaviour {

	// Use this for initialization
	void Start () {
        
	}

    // Update is called once per frame
    void Update () {
        
    }

}
