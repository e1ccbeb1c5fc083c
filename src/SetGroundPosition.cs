/*
 * Snaps an object to the ground beneath it, either in Awake or Start as the flags choose, or from
 * the context menu. GetGroundPosition casts down from detectOffset above the position over twice
 * that distance and keeps the highest hit, skipping trigger colliders whose name lacks Ground.
 */
using Extensibility;
using UnityEngine;

internal class SetGroundPosition : MonoBehaviour
{
    public LayerMask groundLayer;
    public bool setTOGroundInAwake=false;
    public bool setTOGroundStart = false;

    public int groundDetectOffset = 1;
    public float upOffset = 0.05f;
    public Vector3 groundPosiiton = Vector3.zero;
    private void Awake()
    {
        if (setTOGroundInAwake)
        {
            SetTOGround();
        }
    }
    
    private void Start()
    {
        if (setTOGroundStart)
        {
            SetTOGround();
        }
        
    }
    [ContextMenu("SetTOGround")]
    public void SetTOGround()
    {
        SetToGroundPosiiton(gameObject, upOffset);
    }
	private void SetToGroundPosiiton(GameObject targetObject, float targetUpOffset)
	{


		// Inactive objects are ignored by raycasts, so the object's own colliders cannot block the
		// ground check.
		targetObject.SetActive(false);

		groundPosiiton = GetGroundPosition(targetObject.transform.position)+targetUpOffset * Vector3.up;
		targetObject.transform.position = groundPosiiton;

		targetObject.SetActive(true);
	}

    public Vector3 GetGroundPosition(Vector3 sourcePosition)
    {
        return GetGroundPosition(sourcePosition,groundDetectOffset,groundLayer);
    }
    /// <summary>
    /// 设置物体站在地面上
    /// </summary>
    public static Vector3 GetGroundPosition(Vector3 sourcePosition, float detectOffset, int layerMask)
    {
        Vector3 result = sourcePosition;
        // Fallback when nothing usable is hit: at y=5 with an offset of 1, the ray runs from y=6
        // to y=4, and y=4 is returned.
        result = sourcePosition - Vector3.up * detectOffset;

        RaycastHit[] results = Physics.RaycastAll(sourcePosition + Vector3.up * detectOffset, -Vector3.up, detectOffset * 2, layerMask);

        foreach (var item in results)
        {
            if (item.collider.isTrigger && !item.collider.name.Contains("Ground"))
                continue;


            if (item.point.y > result.y)
            {
                result = item.point;
            }
        }
        return result;
    }
}
