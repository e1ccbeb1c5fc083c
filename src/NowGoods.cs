using UnityEngine;

public class NowGoods : MonoBehaviour
{
	// 当前装料量
    public float nowCapacity=0;

	/// <summary>
	///  装料器最大数量
	/// </summary>
	public float MaxCapacity = 2;


	// Use this for initialization
	void Start ()
    {
	
	}
	
    public void ResetCapacity()
    {
        // Only the current load is cleared. MaxCapacity stays the same.
        nowCapacity = 0;
    }
}
