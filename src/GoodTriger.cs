/*
 * Counts objects named "good" inside this trigger and posts "GoodChange" on each change. It fades
 * a fill material out while the area is empty or unloading. At start the goods are hidden and the
 * count is reset to zero after 0.1 s; the "Show" notification detaches and reveals them, and Dao
 * prepares them to slide off. OnDestroy restores the fill colour, since SetColor changes the
 * material itself.
 */
using UnityEngine;

public class GoodTriger : MonoBehaviour
{
    public int totleGoods = 0;//总的目标数，也就是所有目标携带的各种货物的总和
    public Transform[] goods;
    public Material fill;
    private float alpha;
    public bool inUnload = false;
    // Use this for initialization
    void Awake()
    {
        // Observed in Awake, ahead of any Start, so a "Show" posted during another object's Start
        // still reaches it.
        NotificationCenter.DefaultCenter.AddObserver(this, "Show");
    }

    void Start()
    {
        for (int i = 0; i < goods.Length; i++)
        {
            goods[i].gameObject.SetActive(false);
        }
        // ClearTotle zeroes the count shortly after, so this value lasts only until then.
        totleGoods -= goods.Length;
        NotificationCenter.DefaultCenter.PostNotification(this, "GoodChange");
  


        // Any enter and exit counts gathered in the first 0.1 s are discarded by this reset.
        Invoke("ClearTotle", 0.1f);
    }
    private int totleGoodsTemp = 0;
    // Update is called once per frame
    void Update()
    {
        if (fill)
        {
            if (totleGoods == 0 || inUnload)
            {

                // At 2 per second, a full fade from 1 to 0 takes 0.5 s.
                alpha = Mathf.MoveTowards(alpha, 0, 2 * Time.deltaTime);
            }
            else
            {
                alpha = Mathf.MoveTowards(alpha, 1, 2 * Time.deltaTime);
            }
            fill.SetColor("_Color", new Color(1, 1, 1, alpha));
        }
    }
    void ClearTotle()
    {
        totleGoods = 0;
        NotificationCenter.DefaultCenter.PostNotification(this, "GoodChange");
    }
    #region  材质及碰撞处理
    public void FenLi()
    {
        for (int i = 0; i < goods.Length; i++)
        {
            // Reparents each good to the root's parent so it no longer moves with this object's
            // hierarchy.
            goods[i].parent = this.transform.root.parent;
        }
    }
    public void Show()
    {
        FenLi();
        for (int i = 0; i < goods.Length; i++)
        {
            goods[i].gameObject.SetActive(true);
        }

        NotificationCenter.DefaultCenter.PostNotification(this, "GoodChange");
    }
    public void Dao(PhysicMaterial physicMaterial)
    {
        // Set first so Update starts fading the fill out, whichever material is used.
        inUnload = true;

        if (physicMaterial == null)
        {
            for (int i = 0; i < goods.Length; i++)
            {
                // With no material given, each collider's own material gets zero friction and
                // bounciness, so the goods slide freely.
                goods[i].GetComponent<BoxCollider>().material.dynamicFriction = 0;
                goods[i].GetComponent<BoxCollider>().material.staticFriction  = 0;
                goods[i].GetComponent<BoxCollider>().material.bounciness = 0;
            }
        }
        else
        {
            for (int i = 0; i < goods.Length; i++)
            {
                goods[i].GetComponent<BoxCollider>().material = physicMaterial;
            }
        }

    }
    #endregion
    #region  目标
    void OnTriggerExit(Collider other)
    {
        // Only exact name matches count, with each entry adding one and each exit taking one away.
        if (other.gameObject.name == "good")
        {
            totleGoods--;
            if (other.gameObject.name == "good")
            {
                totleGoodsTemp--;
            }
            NotificationCenter.DefaultCenter.PostNotification(this, "GoodChange");
        }
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "good")
        {
            totleGoods++;
            if (other.gameObject.name == "good")
            {
                totleGoodsTemp++;
            }
            NotificationCenter.DefaultCenter.PostNotification(this, "GoodChange");
        }

    }

    #endregion
    public void OnDestroy()
    {
        if (fill)
        {
            // Puts the material back to opaque white so the asset is not left faded.
            fill.SetColor("_Color", Color.white);
        }
    }
    [ContextMenu("CheckGoodCount")]
    public void CheckGoodCount() {

        GoodsControl[] gcChildren = this.gameObject.transform.parent.gameObject.GetComponentsInChildren<GoodsControl>();
    }
}
