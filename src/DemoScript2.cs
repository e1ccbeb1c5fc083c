using UnityEngine;

/// <summary>
/// Has no fields and empty callbacks, so attaching it changes nothing at runtime.
/// </summary>
public class DemoScript2 :MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
