/*
 * Records and restores where a level's key objects sit, through the "SavePositionsInfo" and
 * "LoadPositionsInfo" context menu entries. Save copies transforms into the serialized vector
 * fields, and Load writes them back. The two load points and the transmission use local
 * coordinates, while the car cube and the stock heap use world coordinates. Load hides the car
 * cube, and it deactivates the end point or the heap when its saved position is exactly zero. The
 * static GetTargetPosition clamps a point's height to a band above the ground found below it.
 */
using UnityEngine;

public class ManyPos : MonoBehaviour
{
	public bool testCarStartPositon;
	public GameObject carstarPositionObject;
	public GameObject StartFinalPointLoad;
	public GameObject EndFinalPointLoad;
	public TransmissionControl transmission;
	public StartPointStockHeap startPointStockHeap;

	public Vector3 startParkPos = Vector3.zero;
	public Vector3 startParkRotation = Vector3.zero;
	public Vector3 transmissionPos = Vector3.zero;
	public Vector3 transmissionRotation = Vector3.zero;
	public Vector3 endParkPos = Vector3.zero;
	public Vector3 endParkRotation = Vector3.zero;

	public float carHeight = 4.0f;
	public Vector3 carPos = Vector3.zero;
	public Vector3 carRotation = Vector3.zero;

	public Vector3 loaderPos = Vector3.zero;
	public Vector3 loaderRotation = Vector3.zero;
	public Vector3 startPointStockHeapPos = Vector3.zero;
	public Vector3 startPointStockHeapRotation = Vector3.zero;

	private void Start()
	{
	}
		
	[ContextMenu("SavePositionsInfo")]
	public void Save()
	{
		StartFinalPointLoad = GameObject.Find ("StartFinalPointLoad");
		if (StartFinalPointLoad != null) {
			startParkPos = StartFinalPointLoad.transform.localPosition;
			startParkRotation = StartFinalPointLoad.transform.localEulerAngles;
		}
		EndFinalPointLoad = GameObject.Find ("EndFinalPointLoad");
		if (EndFinalPointLoad != null) {
			endParkPos = EndFinalPointLoad.transform.localPosition;
			endParkRotation = EndFinalPointLoad.transform.localEulerAngles;
		}
		transmission = GameObject.FindObjectOfType<TransmissionControl> ();
		if (transmission != null) {
			transmissionPos = transmission.transform.localPosition;
			transmissionRotation = transmission.transform.localEulerAngles;
		}
		// Load hides the cube (and the heap when it has no place); Find skips hidden objects, so the
		// ones found before are kept.
		carstarPositionObject = GameObject.Find ("CarPositionCube") ?? carstarPositionObject;
		carPos = carstarPositionObject.transform.position;
		RaycastHit hit;
		// Casts from carHeight above the cube to carHeight below it. For example, with carHeight 4
		// and the cube at y 10, the line runs from 14 down to 6. A hit at y 9 lies above 8, so
		// carPos.y becomes 11. A hit at y 7 leaves carPos unchanged.
		if (Physics.Linecast (carPos + Vector3.up * carHeight, carPos - Vector3.up * carHeight, out hit)) {
			if (hit.point.y > carPos.y - carHeight * 0.5f) {
				carPos.y = hit.point.y + carHeight * 0.5f;
			}
		}
		carRotation = carstarPositionObject.transform.eulerAngles;
		startPointStockHeap = GameObject.FindObjectOfType<StartPointStockHeap> () ?? startPointStockHeap;
		startPointStockHeapPos = startPointStockHeap.transform.position;
		startPointStockHeapRotation = startPointStockHeap.transform.rotation.eulerAngles;
	}

	[ContextMenu("LoadPositionsInfo")]
	public void Load()
	{
		carstarPositionObject = GameObject.Find ("CarPositionCube") ?? carstarPositionObject;
		// The cube is hidden before it is moved, so after Load it only keeps the saved car pose
		// and is not visible in play.
		carstarPositionObject.SetActive (false);
		carstarPositionObject.transform.position = carPos;
		carstarPositionObject.transform.eulerAngles = carRotation;
		StartFinalPointLoad = GameObject.Find ("StartFinalPointLoad");

		if (StartFinalPointLoad != null) {
			StartFinalPointLoad.transform.localPosition = startParkPos;
			StartFinalPointLoad.transform.localEulerAngles = startParkRotation;
		}

		EndFinalPointLoad = GameObject.Find ("EndFinalPointLoad");
		if (EndFinalPointLoad != null) {
			// A zero saved position means there is no end point, so an end point that really sits
			// at the local origin would be hidden rather than placed.
			if (endParkPos != Vector3.zero) {
				EndFinalPointLoad.transform.localPosition = endParkPos;
				EndFinalPointLoad.transform.localEulerAngles = endParkRotation;
			} else {
				EndFinalPointLoad.gameObject.SetActive (false);
			}
		}

		transmission = GameObject.FindObjectOfType<TransmissionControl> ();
		if (transmission != null) {
			transmission.transform.localPosition = transmissionPos;
			transmission.transform.localEulerAngles = transmissionRotation;
		}
		startPointStockHeap = GameObject.FindObjectOfType<StartPointStockHeap> () ?? startPointStockHeap;
		// The same zero-means-absent rule applies to the heap, using its world position.
		if (startPointStockHeapPos == Vector3.zero) {
			startPointStockHeap.gameObject.SetActive (false);
		} else {
			startPointStockHeap.transform.position = startPointStockHeapPos;
			startPointStockHeap.transform.rotation = Quaternion.Euler (startPointStockHeapRotation);
		}
	}

	/// <summary>
	/// Both bounds are measured from the first surface hit within detection above or below source.
	/// If nothing is hit, source is returned unchanged. The minimum is applied before the maximum,
	/// so the maximum wins if minHeight exceeds maxHeight. Example: source y 5, hit y 6, minHeight
	/// 1 and maxHeight 3 give y 7.
	/// </summary>
	public static Vector3 GetTargetPosition(Vector3 source, float minHeight, float maxHeight, float detection)
	{
		RaycastHit hit;
		if (Physics.Linecast (source + Vector3.up * detection, source - Vector3.up * detection , out hit)) {
			if (source.y < hit.point.y + minHeight) {
				source.y = hit.point.y + minHeight;
			}
			if (source.y > hit.point.y + maxHeight) {
				source.y = hit.point.y + maxHeight;
			}
		}
		return source;
	}
}
