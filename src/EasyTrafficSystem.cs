/*
 * Spawns traffic cars along Curvy splines. An editor context-menu command walks each child spline
 * and places a trigger prefab every creatPointDistance units of arc length. Each trigger faces
 * along the spline tangent and is given a back-reference to this system and its position on the
 * spline. At runtime the spline roads are hidden after 0.1 s, and spawning is enabled 1 s after
 * Start by setting canUse. From then on, a trigger calling CreatCar may spawn a random car prefab
 * at its own pose, capped at maxNpc live cars.
 */
using System.Collections.Generic;
using UnityEngine;
using FluffyUnderware.Curvy;

public class EasyTrafficSystem : MonoBehaviour
{
	public CurvySpline[] roads;

	public GameObject[] cars;

	public List<NpcCar> npcList;

	public int maxNpc = 10;

	public float creatPointDistance = 10;

	public bool canUse;

	public Vector3 oldCarPosition;

	public Vector3 oldCarAngle;

	void Start()
	{
		Invoke("SetAllRoadNoActive", 0.1f);
		Invoke("SetCanUse", 1f);
	}

	void SetCanUse()
	{
		canUse = true;
	}

	public void ClearCars()
	{
		// Entries whose cars were destroyed elsewhere compare equal to null in Unity and are
		// skipped; the list is then replaced with an empty one.
		for (int i = 0; i < npcList.Count; i++)
		{
			if (npcList[i] != null)
			{
				Destroy(npcList[i].gameObject);
			}
		}
		npcList = new List<NpcCar>();
	}

	void SetAllRoadNoActive()
	{
		for (int i = 0; i < roads.Length; i++)
		{
			roads[i].gameObject.SetActive(false);
		}
	}

	void ClearPoints()
	{
		CreatCarTrigger[] points = transform.GetComponentsInChildren<CreatCarTrigger>();
		for (int i = 0; i < points.Length; i++)
		{
			// DestroyImmediate is used because Destroy is not allowed in edit mode, where this
			// context-menu command runs.
			DestroyImmediate(points[i].gameObject);
		}
	}

	[ContextMenu("CreatPoint")]
	void CreatPoints()
	{
		ClearPoints();
		roads = transform.GetComponentsInChildren<CurvySpline>();
		for (int j = 0; j < roads.Length; j++)
		{
			roads[j].Refresh();
			float distance = 0;
			// DistanceToTF converts arc length to the spline's 0..1 parameter, and the loop stops
			// once the next distance maps to 1, so the very end gets no trigger; e.g. a 35-unit
			// spline with spacing 10 gets triggers at 0, 10, 20 and 30.
			float f = roads[j].DistanceToTF(distance);
			while (f < 1)
			{
				GameObject instance = (GameObject)GameObject.Instantiate(Resources.Load("CarTriggerPoint"));
				instance.name = "CarTriggerPoint";
				instance.transform.parent = transform;
				instance.GetComponent<CreatCarTrigger>().rootSystem = this;
				instance.GetComponent<CreatCarTrigger>().GetTarget(roads[j],f);
				instance.transform.position = roads[j].ToWorldPosition(roads[j].GetExtrusionPoint(f, 0, 0));
				instance.transform.forward = roads[j].GetTangent(f);
				distance += creatPointDistance;
				f = roads[j].DistanceToTF(distance);
			}
		}
	}

	public void FreashPoint(Vector3 targetPosition,Vector3 targetAngle)
	{
		oldCarPosition = targetPosition;
		oldCarAngle = targetAngle;
	}

	public void CreatCar(CreatCarTrigger creatPoint)
	{
		if(!canUse)
		{
			return;
		}
		// Integer Random.Range excludes its maximum, so only results 31 to 99 pass: 69 of 100
		// calls try to spawn.
		if(Random.Range(0,100) > 30)
		{
			// Drops entries whose cars have been destroyed, so the count below counts only live
			// cars; i-- rechecks the slot the next entry slid into.
			for (int i = 0; i < npcList.Count; i++)
			{
				if(npcList[i] == null)
				{
					npcList.RemoveAt(i);
					i--;
				}
			}
			if(npcList.Count < maxNpc)
			{
				// Integer Random.Range picks an index from 0 to cars.Length - 1.
				GameObject obj = Instantiate(cars[Random.Range(0,cars.Length)]);
				obj.transform.position = creatPoint.transform.position;
				obj.transform.forward = creatPoint.transform.forward;
				obj.GetComponent<NpcCar>().target = creatPoint.target;
				npcList.Add(obj.GetComponent<NpcCar>());
			}
		}
	}

	void Update()
	{

	}
}
