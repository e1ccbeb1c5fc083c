using UnityEngine;
using DG.Tweening;

public class LightChange : MonoBehaviour
{
    Light slight;
    // Use this for initialization
    void Start()
    {
        slight = GetComponent<Light>();
        var sq = DOTween.Sequence();
        sq.Append(slight.DOColor(Color.red, 0.5f));
        sq.Append(slight.DOColor(Color.green, 0.5f));
        sq.Append(slight.DOColor(Color.blue, 0.5f));
        sq.SetLoops(-1, LoopType.Yoyo);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
