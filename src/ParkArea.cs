using UnityEngine;

/// <summary>
/// A parking place: succeed turns true once the ParkCube has stayed stopTime seconds in center; time
/// counts how long it has stayed and starts again when it leaves.
/// </summary>
public class ParkArea : MonoBehaviour
{
    public ParkTriger center;
    public float stopTime = 1f;
    public float time;
    public bool succeed;
    public GameObject effect;

    void Update()
    {
        if (center.hitCount > 0)
        {
            time += Time.deltaTime;
        }
        else
        {
            time = 0;
        }
        if (time >= stopTime)
        {
            succeed = true;
        }
    }

    public void TogleEffect(bool flag)
    {
        if (effect != null)
        {
            effect.SetActive(flag);
        }
    }
}
