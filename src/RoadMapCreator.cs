/*
 * Builds a road level from tile prefabs laid on a 130-unit grid. CrearWorld generates a random
 * chain of tiles within the easy, medium and hard quotas and records each tile's name, position
 * and angle in parallel lists. CreatLevel rebuilds the level from those lists by matching names
 * against the prefabs in maps, then adds the start and end maps. ClearAllChild destroys everything
 * under this object.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoadMapCreator : MonoBehaviour {
	
    public GameObject[] maps;
	public int easyCount;
	public int mediumCount;
	public int hardCount;
	private int easyCountSave;
	private int mediumCountSave;
	private int hardCountSave;

	public GameObject startMap;
	public GameObject endMap;

	public bool autoCreat = true;
	public List<Vector2> mapIndex = new List<Vector2> ();
	public List<Map> loadmap = new List<Map> ();

	public Vector2 nowVec = Vector2.zero;
    public int nowIndex;

	public int roadNumber = 10;				//地图个数
	public List<string> mapsName;		//地图名字
	public List<Vector3> mapsPosition;	//地图位置
	public List<Vector3> mapsAnlge;	//地图角度
	public Vector3 startMapPosition;					//起始点地图位置
	public Vector3 endMapPosition;						//终点地图位置
	public Vector3 startMapAngle;						//起始点地图角度
	public Vector3 endMapAngle;							//终点地图角度

	public float BestTime;

	public int weather = 0;

	public bool truckIsFullValue = false;

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
        if (autoCreat) 
		{
			CreatLevel ();
		}

    }

	[ContextMenu("加载关卡")]
	public void LoadLevel()
	{
		CreatLevel ();
	}

	public void CreatLevel()
	{
		GameObject temp;
		// Every prefab in maps whose name equals the saved name is spawned, so duplicate prefab
		// names produce overlapping copies.
		for (int i = 0; i < mapsName.Count; i++) 
		{
			for (int j = 0; j < maps.Length; j++) 
			{
				if (mapsName [i] == maps [j].name) {
					temp = Instantiate (maps [j], mapsPosition [i], Quaternion.Euler(mapsAnlge[i]));
					temp.transform.parent = this.transform;
				}
			}
		}

		temp = Instantiate (startMap, startMapPosition, Quaternion.Euler(startMapAngle));
		temp.transform.parent = this.transform;
		temp = Instantiate (endMap, endMapPosition, Quaternion.Euler(endMapAngle));
		temp.transform.parent = this.transform;
	}

	[ContextMenu("清空关卡")]
	public void ClearAllChild()
	{
		// The array includes this transform itself and objects whose parent is destroyed earlier
		// in the loop; the null check skips those already-destroyed children.
		Transform[] childtemp = this.GetComponentsInChildren<Transform>();
		for (int i = 0; i < childtemp.Length; i++) {

			if (childtemp[i]!=null && childtemp[i] != this.transform) {
				DestroyImmediate (childtemp[i].gameObject);
			}
		}
	}

	[ContextMenu("CreatMap")]
	private void CrearWorld()
	{
		Clear ();
		easyCountSave = easyCount;
		mediumCountSave = mediumCount;
		hardCountSave = hardCount;
        
		// CreatOne never takes a counter below zero, so the loop condition stays true and this cap
		// of 1000 steps ends it. Each step either places a tile or returns without one.
		int i = 1000;
        while (easyCountSave >= 0 && mediumCountSave >= 0 && hardCountSave >= 0)
		{
			CreatOne();
            i--;
            if (i <= 0)
            {
                break;
            }
		}

		Map map;

		//start
		map = Instantiate (startMap, new Vector3 (0, 0, 0), Quaternion.Euler (0f, 0f, 0f)).GetComponent<Map> ();
		// The start map sits at the origin and is put at the front of loadmap, ahead of the
		// generated tiles.
		loadmap.Insert (0, map);
		map.transform.parent = this.transform;

		startMapPosition = map.transform.position;
		startMapAngle = map.transform.eulerAngles;

		// Moves one cell past the last tile in its exit direction. If no tile was placed, the
		// start map's exit is used instead.
		nowVec += loadmap [loadmap.Count - 1].outMapVec;
		//end
		map = Instantiate (endMap, new Vector3 (nowVec.x * 130 , 0, nowVec.y * 130), Quaternion.Euler (0f, 0f, 0f)).GetComponent<Map> ();
		// The end map's yaw follows the exit direction, for example (1,0) gives 270. Later checks
		// overwrite earlier ones if both components are nonzero.
		if (loadmap [loadmap.Count - 1].outMapVec.x == 1) {
			map.transform.localEulerAngles = new Vector3 (0f,270f,0f);
		}
		if (loadmap [loadmap.Count - 1].outMapVec.x == -1) {
			map.transform.localEulerAngles = new Vector3 (0f,90f,0f);
		}
		if (loadmap [loadmap.Count - 1].outMapVec.y == 1) {
			map.transform.localEulerAngles = new Vector3 (0,180,0);
		}
		if (loadmap [loadmap.Count - 1].outMapVec.y == -1) {
			map.transform.localEulerAngles = new Vector3 (0,0,0);
		}
		loadmap.Add (map);
		map.transform.parent = this.transform;

		endMapPosition = map.transform.position ;
		endMapAngle =  map.transform.eulerAngles;

		// Allows 13 per generated tile, so 10 tiles give 130.
		BestTime = mapsName.Count * 13;
	}

	private void Clear()
	{
		nowIndex = 0;
		nowVec = Vector2.zero;
		for (int i = 0; i < loadmap.Count; i++) 
		{
			if (loadmap [i] != null) {
				DestroyImmediate (loadmap[i].gameObject);
			}

		}
		mapIndex.Clear();
		loadmap.Clear();

		mapsName.Clear ();
		mapsPosition.Clear ();
		mapsAnlge.Clear ();
	}

	/// <summary>
	/// Picks a random prefab and returns without placing anything once a quota its flags require is
	/// used up. A prefab with several flags has already used up the quotas checked before the
	/// failing one.
	/// </summary>
	private void CreatOne()
    {
        int index = Random.Range(0, maps.Length);

		if (maps [index].GetComponent<Map> ().easy) {
			if(easyCountSave > 0)
			{
				easyCountSave--;
			}
			else
			{
				return;
			}
		}
		if (maps [index].GetComponent<Map> ().medium) {
			if(mediumCountSave > 0)
			{
				mediumCountSave--;
			}
			else
			{
				return;
			}
		}
		if (maps [index].GetComponent<Map> ().hard) {
			if(hardCountSave > 0)
			{
				hardCountSave--;
			}
			else
			{
				return;
			}
		}
        
        Vector2 vec;
		
        // The first tile always steps in +y, so it lands at grid (0,1), which is world (0,0,130).
        // Later tiles follow the previous tile's outMapVec.
        if (nowIndex == 0)
        {
			vec = new Vector2 (0,1);
        }
        else
		{
			vec = loadmap [loadmap.Count - 1].outMapVec;
        }
		nowVec += vec;
        Map newMap = Instantiate(maps[index], new Vector3(nowVec.x * 130, 0, nowVec.y * 130), Quaternion.Euler(0f, 0f, 0f)).GetComponent<Map>();
		newMap.name = maps [index].name;
		newMap.ChooseRotateRandom (vec);
		newMap.transform.parent = this.transform;
		loadmap.Add (newMap);

		// These lists grow together, so index i refers to the same tile in each of them.
		mapIndex.Add (nowVec);

		mapsName.Add (newMap.gameObject.name);

		mapsPosition.Add (newMap.transform.position);
		mapsAnlge.Add (newMap.transform.eulerAngles);
		nowIndex ++;
    }
}
