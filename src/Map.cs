/*
 * Sets up a map piece: it shows only the child whose name matches SceneChanger.index and batches
 * its static geometry 0.1 s after Awake. It can also pick a random exit for a road tile.
 * ChooseRotateRandom loads MapData from a "0Road" or "90Road" resource, chosen by is90, then
 * rotates the tile to the picked heading and stores that exit in outMapVec.
 */
using UnityEngine;

public class Map : MonoBehaviour {

    public bool easy;
    public bool medium;
    public bool hard;

    Renderer[] list;
    public MapData[] mapDatas;

    public bool is90=false;
    void Awake()
    {
        // Cached for SetVisibal and SetDisVisibal, which switch every child renderer on or off.
        list = this.transform.GetComponentsInChildren<Renderer>();
        Invoke("BatchObj", 0.1f);
    }
	void Start () {

        // Maps without a child "0" skip variant selection, and those that have it need children
        // "1" to "3" as well.
        if(this.transform.FindChild("0")==null) {
            return;
        }
        // Each variant other than the index is disabled. Index 2 leaves only "2" active, and an
        // index outside 0 to 3 leaves none.
        if (SceneChanger.index != 0)
        {
            transform.FindChild("0").gameObject.SetActive(false);

        }
        if (SceneChanger.index != 1)
        {
            transform.FindChild("1").gameObject.SetActive(false);
          
        }

        if (SceneChanger.index != 2)
        {
           
            transform.FindChild("2").gameObject.SetActive(false);
        }

        if (SceneChanger.index != 3)
        {
           
            transform.FindChild("3").gameObject.SetActive(false);
        }
	}
    void BatchObj() {
        StaticBatchingUtility.Combine(gameObject);
    }
    void SetDisVisibal()
    {
        for (int i = 0; i < list.Length; i++)
        {
            list[i].enabled = false;
        }
    }

    public Vector2 outMapVec;
    

    public void ChooseRotateRandom(Vector2 mapVec) {
        if (!is90)
        {
            // Replaces this map's own mapDatas with the resource's array.
            mapDatas = Resources.Load<GameObject>("RoadMapData/0Road").GetComponent<Map>().mapDatas;
        }
        else {
            mapDatas = Resources.Load<GameObject>("RoadMapData/90Road").GetComponent<Map>().mapDatas;
        }

        for (int i = 0; i < mapDatas.Length; i++)
        {
            if (mapDatas[i].inMap == mapVec)
            {
                // The same random index picks from outRotate and outMap, so the two must be of
                // equal length. With no matching inMap, the rotation and outMapVec stay as they
                // were.
                int rnd = UnityEngine.Random.Range(0, mapDatas[i].outMap.Length);
                transform.eulerAngles = new Vector3(0, mapDatas[i].outRotate[rnd], 0);
                outMapVec = mapDatas[i].outMap[rnd];
                break;
            }
        }
    }

    void SetVisibal()
    {
        for (int i = 0; i < list.Length; i++)
        {
            list[i].enabled = true;
        }
    }
}
