using UnityEngine;

public class CameraRotate : MonoBehaviour {
	public float speed=10;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(0,speed*Time.deltaTime,0);
	}
}
