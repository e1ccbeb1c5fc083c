/*
 * Shows a toggle in the bottom-left corner that turns this object's mesh renderer and those of all
 * its children on or off. On hardware below shader level 40 (Shader Model 4.0), the object is
 * turned off at start.
 */
using UnityEngine;

public class Wireframe : MonoBehaviour {
    // Use this for initialization
    void Start() 
    {
        if (SystemInfo.graphicsShaderLevel < 40) 
        {
            gameObject.SetActive(false);
        }
    }

    void OnGUI()
    {
        Vector2 size = new Vector2(180, 16);
        Vector2 margin = new Vector2(10, 10);

        Rect area = new Rect();
        area.size = size;
        // GUI coordinates start at the top left. A 16-pixel toggle with a 10-pixel margin
        // therefore sits at y = Screen.height - 26.
        area.position = new Vector2(margin.x, Screen.height - size.y - margin.y);

        MeshRenderer renderer = GetComponent<MeshRenderer>();
        // The toggle shows the current state of this object's own renderer, so changes made
        // elsewhere appear in it.
        bool newWire = renderer.enabled;
        newWire = GUI.Toggle(area, newWire, "Wireframe");
        if (newWire != renderer.enabled)  
        {
            renderer.enabled = newWire;
            // GetComponentsInChildren also returns this object's own renderer, so the whole
            // hierarchy ends up in the same state.
            MeshRenderer[] renderers = GetComponentsInChildren<MeshRenderer>();
            foreach (MeshRenderer rend in renderers) 
            {
                rend.enabled = newWire;
            }
        }
    }
}
