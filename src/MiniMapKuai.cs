using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Static map tile. Its icon is created once in Start and destroyed in OnDisable.
/// </summary>
public class MiniMapKuai : MonoBehaviour
{
    public Image inMiniMapUI;
    public Sprite mapSprite;
    public Vector2 size = new Vector2(130, 130);
    public Vector2 offset = new Vector2(0, 0);
    public Color uiColor = Color.white;
   

    // Use this for initialization
    void Start()
    {
        if (MiniMap.single != null)
        {
            MiniMap.single.AddMapKuai(this);
        }

    }

    private void OnEnable()
    {
        if (MiniMap.single != null)
        {

        }
    }

    void OnDisable()
    {
        if (MiniMap.single != null && inMiniMapUI != null)
        {
            // Start runs once per component, so a tile that is enabled again gets no new icon
            // here, and a second disable finds its icon already gone.
            Destroy(inMiniMapUI.gameObject);
        }
    }

}
