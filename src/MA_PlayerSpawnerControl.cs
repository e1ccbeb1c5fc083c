/*
 * Reactivates the Player object one second after it is found inactive.
 */
using UnityEngine;

public class MA_PlayerSpawnerControl : MonoBehaviour
{
		public GameObject Player;
		private float nextSpawnTime;
	
		void Awake ()
		{
				useGUILayout = false;
				nextSpawnTime = -1.0f;
		}
	
		private bool PlayerActive {
				get {
						return Player.activeInHierarchy;
				}
		}
	
		void Update ()
		{
				if (!PlayerActive) {
						// A negative time means no respawn is pending, so only the first inactive
						// frame sets the deadline.
						if (nextSpawnTime < 0.0f) {
								nextSpawnTime = Time.time + 1.0f;
						}
						if (Time.time >= nextSpawnTime) {
								Player.SetActive (true);
								nextSpawnTime = -1.0f;
						}
				}
		}
}
