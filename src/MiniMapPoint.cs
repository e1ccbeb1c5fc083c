/*
 * Marks an object to appear as an icon on MiniMap. It registers itself when enabled or started and
 * unregisters on disable, which destroys its icon.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class MiniMapPoint : MonoBehaviour
{
    public enum MiniPointType
    {
        Player,
        Other
    }
    public Sprite pointSptite;
    public Image inMiniMapUI;
    public MiniPointType type = MiniPointType.Other;
    public Color uiColor = Color.white;
    public bool flashPoint = false;
    public bool alwaysShow = true;
    public float width = 32;
    public float height = 32;
    // Use this for initialization
    void Start()
    {
        if (MiniMap.single != null)
        {
            MiniMap.single.AddPoint(this);
        }

    }

    /// <summary>
    /// Runs before Start, so Start's AddPoint normally finds the point already listed; enabling it
    /// again makes a new icon.
    /// </summary>
    private void OnEnable()
    {
        if (MiniMap.single != null)
        {
            MiniMap.single.AddPoint(this);
        }
    }

    void OnDisable()
    {
        if (MiniMap.single != null)
        {
            MiniMap.single.RemovePoint(this);
        }
    }
}
