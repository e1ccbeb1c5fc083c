/*
 * Lays out a root's children on a grid from a start position, with columns along x, rows along z
 * and full layers stacked along y. Because the component also runs in edit mode, setting
 * executeInEditModeFlag makes it redo the layout whenever the settings or the child count differ
 * from the snapshot taken at the last layout.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GridSetPosition : MonoBehaviour {
	public Transform targetRoot;

	public Vector3 startPosition = Vector3.zero;
	public Vector3 oldStartPosition = Vector3.zero;
	public Vector3 offset = new Vector3(10,0,10);
	public Vector3 oldOffset;
	public int columnCount = 5;
	public int rowCount = 5;
	public int oldcolumnCount ;
	public int oldRowCount = 5;

	public bool executeInEditModeFlag = false;
	public int oldChildCount;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (executeInEditModeFlag) {
			if (CheckNeedSortPosition ()) {
				SortPosition ();
			}
		}
	}

	public bool CheckNeedSortPosition(){
		if (targetRoot == null) {
			return false;
		}

		if (startPosition != oldStartPosition ||
		   offset != oldOffset || 
		   columnCount != oldcolumnCount ||
		   rowCount != oldRowCount ||
		   oldChildCount != targetRoot.childCount) {
			return true;
		} 
		return false;
	}

	[ContextMenu("SortPosition")]
	public void SortPosition(){
		oldStartPosition = startPosition;
		oldOffset = offset;
		Vector3 tempPosition = Vector3.zero;

		// The snapshot is taken before placing children, so the next Update sees no change unless
		// something is edited.
		oldChildCount = targetRoot.childCount;
		oldcolumnCount = columnCount;
		oldRowCount = rowCount;

		for (int i = 0; i < targetRoot.childCount; i++) {
			// For child i, column is i % columns, row is (i % (rows*columns)) / columns and layer
			// is i / (rows*columns); e.g. on a 5 by 5 grid, i = 27 gives column 2, row 0, layer 1.
			tempPosition = new Vector3 (offset.x * (i % columnCount), offset.y * (i / (rowCount*columnCount)), offset.z * (i % (rowCount*columnCount) / columnCount))+startPosition;
			targetRoot.GetChild (i).localPosition = tempPosition;
		}

	}


}
