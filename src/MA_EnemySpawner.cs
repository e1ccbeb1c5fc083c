using UnityEngine;
public class MA_EnemySpawner : MonoBehaviour
{
		public GameObject Enemy;
		public bool spawnerEnabled;
		
		private Transform trans;
		private float nextSpawnTime;
	    // Use this for initialization
		void Awake ()
		{
				//禁用GUI布局
				useGUILayout = false;
			//当前物体的变换组件
				trans = transform;
			//设置下次生成的时间(随机0.3到0.7秒之间)
				nextSpawnTime = Time.time + Random.Range(0.3f, 0.7f);
		}
	    // Update is called once per frame
		void Update ()
		{
			/*
			 * 如果生成器并未启用，则停止执行更新方法
			 * */
				if (!spawnerEnabled) {
						return;
				}
			/*生成当前帧是否已经到了生成时间
			 * Time.time：返回自游戏开始到当前经过的时间
			 * */
				if (Time.time >= nextSpawnTime) {
						// Copied once, so each enemy's x is randomized around the previous enemy's
						// x, not the spawner's.
						Vector3 _pos = trans.position; 
						//随机生成1~2个敌人
						int _count = Random.Range(1,3);
						// Int Range excludes 3, so one or two enemies per wave.
						for(int i=0;i<_count;i++){
							//重新设置生成器X轴的位置，在生成器X轴范围内的位置生成
							_pos.x = Random.Range(_pos.x-6,_pos.x+6);
							//生成敌人
							Instantiate (Enemy, _pos, Enemy.transform.rotation);
						}
				
                        //设置下次生成时间
						nextSpawnTime = Time.time + Random.Range(0.3f, 0.7f);
				}
		}
}
