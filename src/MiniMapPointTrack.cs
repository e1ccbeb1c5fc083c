/*
 * Keeps a UI element on top of a minimap point. It finds the scene's MiniMap, picks a point by
 * type and an optional name keyword, and copies that point's UI position onto currentTransform.
 * This happens once at Start, or every frame when alwayTrack is set.
 */
using UnityEngine;

public class MiniMapPointTrack : MonoBehaviour
{
    public string keyWord;
    public MiniMapPoint.MiniPointType targetMapType;
    public bool alwayTrack;
    public MiniMap sceneMiniMap;

    public MiniMapPoint targetMiniMapPoint;
    public RectTransform currentTransform;

    public Vector3 targetPosition;
    // Start is called before the first frame update
    void Start()
    {
        sceneMiniMap = FindObjectOfType<MiniMap>();
        TrackMapPoint();
    }

    // Update is called once per frame
    void Update()
    {
        if (alwayTrack)
        {
            TrackMapPoint();
        }
    }

    public void TrackMapPoint()
    {
        if (sceneMiniMap == null)
        {
            return;
        }
        // The search runs only until a point has been found. With several matches, the last one in
        // the list is kept.
        if (targetMiniMapPoint == null)
        {
            for (int index = 0; index < sceneMiniMap.points.Count; index++)
            {
                if (sceneMiniMap.points[index].type == targetMapType)
                {
                    if (string.IsNullOrEmpty(keyWord) || sceneMiniMap.points[index].gameObject.name.Contains(keyWord))
                    {
                        targetMiniMapPoint = sceneMiniMap.points[index];
                    }
                }
            }
        }

        if (targetMiniMapPoint != null)
        {
            targetPosition = targetMiniMapPoint.inMiniMapUI.rectTransform.position;
            // Keeps the element's own z, so only x and y follow the point.
            targetPosition.z = currentTransform.position.z;
            currentTransform.position = targetPosition;
        }

    }
}
