/*
 * Makes the object's material pulse endlessly between its colour and half grey. The object is also
 * marked with a red gizmo sphere.
 */
using UnityEngine;
using DG.Tweening;

public class Pai : MonoBehaviour {

    public Material mat;
    /// <summary>
    /// Static, so one flag controls the gizmo for every instance.
    /// </summary>
    static bool show = true;
    // Use this for initialization
    void Start()
    {
        mat = GetComponent<Renderer>().material;
        // Color.white * 0.5 also halves alpha.
        mat.DOColor(Color.white * 0.5f, 0.8f).SetLoops(-1,LoopType.Yoyo).SetEase(Ease.InOutSine);
    }

    // Update is called once per frame
    void Update()
    {
    }


    void OnDrawGizmos()
    {
        if (show)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawSphere(transform.position, 5f);
        }
    }
}
