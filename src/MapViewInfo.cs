/*
 * Fills a map preview card with its image, name text and name sprite. A locked map shows a lock
 * icon and a greyed preview.
 */
using UnityEngine;
using UnityEngine.UI;
public class MapViewInfo : MonoBehaviour
{
    public Text name;
    public Image view;
    public Image lockImage;
    public Image mapname;
    // Use this for initialization
    void Start()
    {

    }
    public void Show(Sprite image,string map,bool lockmap,Sprite nameimage) {
        mapname.GetComponent<Image>().sprite = nameimage;
        Debug.Log("ggg");
        name.text = map;
        view.sprite = image;
        if (lockmap)
        {
            lockImage.enabled = true;
            // Half-bright grey tint on the preview; unlocked maps reset it to white.
            view.color = new Color(0.5f,0.5f,0.5f,1);
        }
        else {
            lockImage.enabled = false;
            view.color = Color.white;
        }
    }
}
