/*
 * Shows progress as current over total in a Text; for example, two NodeChange calls and five
 * SumNode calls show 2/5. GetInstance finds the scene's instance on first use and caches it.
 */
using UnityEngine;
using UnityEngine.UI;

public class NodeCalculate : MonoBehaviour {
    private static NodeCalculate _instance;
    private int sum = 0;
    public int currnum = 0;
    public Text showtext;
    public static NodeCalculate GetInstance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<NodeCalculate>();
            }
            return _instance;
        }
    }
	// Use this for initialization
	void Start () {
        UpdateShowNode();
    }
	public void SumNode()
    {
        sum++;
        UpdateShowNode();
    }
	public void NodeChange()
    {
        currnum++;
        UpdateShowNode();
    }
	public void UpdateShowNode()
	{
		showtext.text = currnum+"/"+sum;
	}
}
