/*
 * Replaces a placeholder with a random model from a skin set loaded from Resources at "Skin/" plus
 * type. The set is chosen by index and thinned by its density. In the "Garage" scene this happens
 * at start, using SceneChanger.index.
 */
using UnityEngine;

public class ItemSkin : MonoBehaviour {

    public static ItemSkin loadSkinItem;
    public ItemSkinMember[] skinList;
    public string type="Tree";

    

    // Use this for initialization
    void Start()
    {
        if (Application.loadedLevelName == "Garage")
        {
            ChangeSkin(SceneChanger.index);
        }
    }

    public void ChangeSkin(int index) {
        loadSkinItem = Resources.Load<GameObject>("Skin/" + type).GetComponent<ItemSkin>();

        

        // density is the chance to keep. With 0.3, a roll of 0.5 exceeds it and the placeholder is
        // removed, so about 70% of placeholders are dropped.
        if (Random.Range(0,1f)>loadSkinItem.skinList[index].density) {
            Destroy(gameObject);
            return;
        }
        GameObject skinItem = Instantiate(
            loadSkinItem.skinList[index].GetNewItem(),
            this.transform.position,
            this.transform.rotation
            
            );
        // The new object takes the placeholder's parent, position, rotation and local scale before
        // the placeholder is destroyed.
        skinItem.transform.parent = this.transform.parent;
        skinItem.transform.localScale = this.transform.localScale;
        Destroy(this.gameObject);
    }

}
