/*
 * Counts down removed garbage and sets clearOver once triggerNumber falls to zero or below; SubOne
 * is reached by name through a sent message.
 */
using UnityEngine;

public class ClearMission : MonoBehaviour
{
    public bool clearOver = false;
    public int triggerNumber = 30;
    public float goodsMass = 3;// 货品质量

	// Use this for initialization
	void Start () {
	
	}
    // 减1
    void SubOne()
    {
        triggerNumber--;
        if (triggerNumber <= 0)
        {
            clearOver = true;
        }
    }
}
