using UnityEngine;
using System.Collections.Generic;

public class ArrowControl : MonoBehaviour {

    public Material arrow;

    public float offsetSpeed;
    public Vector2 materialOffset;

    private bool moveMaterial = false;

    private Vector2 saveOffset = Vector2.zero;

    /// <summary>
    /// The static list lets only one enabled ArrowControl on a shared material scroll it, the first
    /// or, once it is disabled, the next one that finds the material free. Otherwise the scroll
    /// speed would add up with every arrow.
    /// </summary>
    void Awake ()
    {
        if (arrowMaterialList.Contains(arrow) == false)
        {
            arrowMaterialList.Add(arrow);
            moveMaterial = true;
            saveOffset = arrow.mainTextureOffset;
            materialOffset = saveOffset;
            arrow.mainTextureOffset = materialOffset;
        }
    }


    // Update is called once per frame
    void Update ()
    {
        if (moveMaterial == false)
        {
            Awake();
        }
        if (moveMaterial == true)
        {
            materialOffset.y += offsetSpeed * Time.deltaTime;

            // Wraps to 0 at 1, since the texture repeats every unit of offset.
            if (materialOffset.y >= 1f)
            {
                materialOffset.y = 0f;
            }

            arrow.mainTextureOffset = materialOffset;
        }

	}


    public static List<Material> arrowMaterialList = new List<Material>();

    /// <summary>
    /// Releases the material and restores its starting offset, because edits to a shared material
    /// outlast this object.
    /// </summary>
    void OnDisable()
    {
        if (moveMaterial == true)
        {
            if (arrowMaterialList.Contains(arrow))
            {
                arrowMaterialList.Remove(arrow);
            }
            arrow.mainTextureOffset = saveOffset;
            moveMaterial = false;
        }
    }
}
