/*
 * Draws world objects as icons on a UI map. Points and tiles register with the static single
 * instance and get an Image under map. Each frame, FreashPoints moves every point's icon to the
 * object's world x and z, times scale plus centeroffset, turned by the object's yaw. Icons marked
 * alwaysShow are then clamped either to the limits markers or to a circle of radius range around
 * center. A Player point can also scroll map and rotate center.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MiniMap : MonoBehaviour
{

    public List<MiniMapPoint> points;
    /// <summary>
    /// Read as world positions: [0] is the upper y bound, [1] the lower y bound, [2] the lower x
    /// bound and [3] the upper x bound.
    /// </summary>
    public Transform[] limits;
    public RectTransform map;
    public RectTransform center;
    public Vector2 centeroffset;
    public float scale = 1;
    public float range = 1;
    public bool followPlayer = false;
    public bool isAngleFollowPlayer = false;
    /// <summary>
    /// Set in Awake; a point or tile whose Start runs while it is null does not register there.
    /// </summary>
    public static MiniMap single;
    private RectTransform rectTransform;
    public bool useRange = false;
    public bool autoFreshRange = false;
    // Use this for initialization
    void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
        single = this;

    }
    void Start()
    {
        // Half the vertical gap between the upper and lower markers, e.g. markers at y 300 and 100
        // give 100.
        range = (limits[0].transform.position.y - limits[1].transform.position.y) / 2;
        StartCoroutine(Move());
    }
    IEnumerator Move()
    {
        // The flag is checked on entry and after each wait, so the range refreshes every 2 seconds
        // while it is true; once it is false the coroutine ends and does not restart.
        while (autoFreshRange)
        {
            range = (limits[0].transform.position.y - limits[1].transform.position.y) / 2;
            yield return new WaitForSeconds(2);
        }
        yield return null;
    }
    // Update is called once per frame
    void Update()
    {
        FreashPoints();
    }
    /// <summary>
    /// Scratch values reused for every point each frame and shared by all instances.
    /// </summary>
    static Vector2 positionSave = Vector2.zero;
    static Vector3 vec3Save = Vector3.zero;
    static float angleSave = 0;
    void FreashPoints()
    {
        for (int i = 0; i < points.Count; i++)
        {
            positionSave.x = points[i].transform.position.x;
            positionSave.y = points[i].transform.position.z;
            points[i].inMiniMapUI.rectTransform.anchoredPosition = (centeroffset + ((positionSave) * scale));

            //--------FreashAngle
            points[i].inMiniMapUI.transform.localEulerAngles = new Vector3(0, 0, -points[i].transform.eulerAngles.y);

            if (points[i].alwaysShow)
            {
                //-----------FreashAlwaysShow
                vec3Save = points[i].inMiniMapUI.transform.position;
                if (!useRange)
                {
                    if (vec3Save.y > limits[0].position.y)
                    {
                        vec3Save.y = limits[0].position.y;
                    }
                    if (vec3Save.y < limits[1].position.y)
                    {
                        vec3Save.y = limits[1].position.y;
                    }

                    if (vec3Save.x < limits[2].position.x)
                    {
                        vec3Save.x = limits[2].position.x;
                    }
                    if (vec3Save.x > limits[3].position.x)
                    {
                        vec3Save.x = limits[3].position.x;
                    }
                }
                else
                {
                    // An icon outside the circle is pulled back along the line from center, e.g.
                    // with range 100 an icon 150 right of center moves to 100 right.
                    if (Vector3.Distance(vec3Save, center.position) > range)
                    {
                        vec3Save = center.position + (vec3Save - center.position).normalized * (range);
                    }
                }
                points[i].inMiniMapUI.transform.position = vec3Save;

            }
            if (followPlayer && points[i].type == MiniMapPoint.MiniPointType.Player)
            {
                // Negating the player icon's position scrolls map so the player stays at the map's
                // origin.
                map.anchoredPosition = (-points[i].inMiniMapUI.rectTransform.anchoredPosition);
            }
            if (isAngleFollowPlayer && points[i].type == MiniMapPoint.MiniPointType.Player)
            {
                center.localEulerAngles = -points[i].inMiniMapUI.transform.localEulerAngles;

            }



        }

    }

    public void RemovePoint(MiniMapPoint miniPoint)
    {
        for (int i = 0; i < points.Count; i++)
        {
            if (points[i] == miniPoint)
            {
                Destroy(points[i].inMiniMapUI.gameObject);
                points.RemoveAt(i);
            }
        }
    }
    public void AddMapKuai(MiniMapKuai miniMapKuai)
    {

        GameObject gm = new GameObject();
        gm.name = miniMapKuai.gameObject.name;
        miniMapKuai.inMiniMapUI = gm.AddComponent<Image>();
        miniMapKuai.inMiniMapUI.sprite = miniMapKuai.mapSprite;
        // The sprite pivot is in pixels, so dividing by the rect size normalizes it, e.g. pivot
        // (64, 32) on a 128 by 64 sprite gives (0.5, 0.5).
        miniMapKuai.inMiniMapUI.GetComponent<RectTransform>().pivot = (new Vector2(miniMapKuai.mapSprite.pivot.x / miniMapKuai.mapSprite.rect.size.x
      , miniMapKuai.mapSprite.pivot.y / miniMapKuai.mapSprite.rect.size.y));

        gm.transform.SetParent(map);
        miniMapKuai.inMiniMapUI.rectTransform.sizeDelta = miniMapKuai.size;
        gm.transform.localScale = Vector3.one;
        gm.transform.localPosition = new Vector3(miniMapKuai.transform.position.x, miniMapKuai.transform.position.z, 0);
        miniMapKuai.inMiniMapUI.rectTransform.anchoredPosition += miniMapKuai.offset;
        gm.transform.localEulerAngles = (new Vector3(0, 0, -miniMapKuai.transform.eulerAngles.y));
        // First sibling keeps the tile beneath the point icons on map.
        gm.transform.SetAsFirstSibling();

        miniMapKuai.inMiniMapUI.color = miniMapKuai.uiColor;

    }
    public void AddPoint(MiniMapPoint miniPoint)
    {

        // MiniMapPoint calls this from both OnEnable and Start, so a listed point returns here.
        for (int i = 0; i < points.Count; i++)
        {
            if (points[i] == miniPoint)
            {
                return;
            }
        }
        GameObject gm = new GameObject();
        gm.name = miniPoint.gameObject.name;
        miniPoint.inMiniMapUI = gm.AddComponent<Image>();
        miniPoint.inMiniMapUI.sprite = miniPoint.pointSptite;

        gm.transform.SetParent(map);
        miniPoint.inMiniMapUI.rectTransform.sizeDelta = (new Vector2(miniPoint.width, miniPoint.height));
        gm.transform.localScale = Vector3.one;
        miniPoint.inMiniMapUI.color = miniPoint.uiColor;
        if (miniPoint.flashPoint)
        {
            // Fades alpha to 0 over one second and back, looping forever.
            gm.GetComponent<Image>().DOFade(0, 1).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
        }
        points.Add(miniPoint);
        if (miniPoint.type == MiniMapPoint.MiniPointType.Player)
        {
            // With the point icons as the last children of map, this puts the player first among
            // them so that other points draw over it. For example, 3 tiles, 2 points and the
            // player make 6 children and 3 points, giving index 3.
            miniPoint.inMiniMapUI.rectTransform.SetSiblingIndex(miniPoint.inMiniMapUI.rectTransform.parent.childCount - points.Count);
        }

    }



}
