/*
 * Moves this object up 10 units per second and destroys it above y = 7 or when it hits an enemy.
 */
using UnityEngine;

public class MA_Laser : MonoBehaviour
{
		private Transform trans;
	
		void Awake ()
		{
				useGUILayout = false;
				trans = transform;
		}
	
		void OnCollisionEnter (Collision collision)
		{
				// Instantiated copies are named like Enemy(Clone), which this prefix matches.
				if (collision.gameObject.name.StartsWith ("Enemy(")) {
						Destroy (collision.gameObject);
						Destroy (gameObject);
				}
		}
	
		void Update ()
		{
				float speed = 10.0f * Time.deltaTime;
			 //沿Y轴的正方向移动
				trans.position = new Vector3 (trans.position.x, trans.position.y + speed, trans.position.z);
			//当激光移动出可见区域后 
				if (trans.position.y > 7.0f) {
						Destroy (gameObject);
				}
		}
}
