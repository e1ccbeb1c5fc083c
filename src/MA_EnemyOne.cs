using UnityEngine;

public class MA_EnemyOne : MonoBehaviour
{
		public GameObject ExplosionParticlePrefab;
		private Transform trans;

		private float speed;
//水平速度
		private float horizSpeed;
	
		void Awake ()
		{
				useGUILayout = false;
				trans = transform;
			//生成随机速度
				speed = Random.Range (-3, -8);
			// Int Range excludes 3, so drift is -3 to 2 per second, scaled by each frame's time step.
			horizSpeed = Random.Range (-3, 3);
		}
	
		void OnCollisionEnter (Collision collision)
		{
				// Spawns the explosion only; this enemy is not destroyed here.
				Instantiate (ExplosionParticlePrefab, trans.position, Quaternion.identity);
		}
	
		void Update ()
		{
				Vector3 position = trans.position;
			//叠加敌人沿水平的速度和垂直的速度
				position.x += horizSpeed * Time.deltaTime;
				position.y += speed * Time.deltaTime;
				trans.position = position;

		//使敌人沿y轴旋转
				trans.Rotate (Vector3.down * 300.0f * Time.deltaTime);

				if (trans.position.y < -5.0f) {
						Destroy (gameObject);
				}
		}
}
