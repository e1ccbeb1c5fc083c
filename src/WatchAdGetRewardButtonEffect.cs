using UnityEngine;

/// <summary>
/// Makes a watch-ad button breathe: its scale swings up to 10% over its rest scale and back, each second
/// on unscaled time. IsAnimate false keeps it still.
/// </summary>
public class WatchAdGetRewardButtonEffect : MonoBehaviour
{
    public bool IsAnimate = true;
    public float scaleAdd = 0.1f;
    private Vector3 restScale;

    void Start()
    {
        restScale = transform.localScale;
    }

    void Update()
    {
        if (IsAnimate)
        {
            transform.localScale = restScale * (1 + scaleAdd * Mathf.Abs(Mathf.Sin(Time.unscaledTime * Mathf.PI)));
        }
    }
}
