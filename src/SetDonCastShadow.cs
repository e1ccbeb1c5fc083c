/*
 * Editor helper that gathers MeshRenderers and, through context-menu commands, switches both
 * shadow casting and shadow receiving off or on for all of them.
 */
using UnityEngine;
using System.Collections.Generic;

public class SetDonCastShadow : MonoBehaviour 
{
    public List<MeshRenderer> bodyMesh;

	void Start () 
    {
	
	}

    [ContextMenu("GetBodyMesh")]
    public void GetBodyMesh()
    {
        Debug.Log(this.transform.childCount);
        // Only direct children are checked, and renderers are appended without clearing, so
        // running it twice lists each one twice.
        for (int i = 0; i < this.transform.childCount; i++)
        {
            if (this.transform.GetChild(i).GetComponent<MeshRenderer>() != null)
            {
                this.bodyMesh.Add(this.transform.GetChild(i).GetComponent<MeshRenderer>());
            }
        }

    }

    [ContextMenu("SetDontCast")]
    public void SetDontCast()
    {
        for (int i = 0; i < bodyMesh.Count; i++)
        {
            bodyMesh[i].shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            bodyMesh[i].receiveShadows = false;
        }
    }

    [ContextMenu("SetCast")]
    public void SetCast()
    {
        for (int i = 0; i < bodyMesh.Count; i++)
        {
            bodyMesh[i].shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
            bodyMesh[i].receiveShadows = true;
        }
    }
}
