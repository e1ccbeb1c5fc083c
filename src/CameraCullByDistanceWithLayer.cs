/*
 * Start hands the per-layer distance array to the camera; the two helpers fill its 32 slots with
 * the far clip plane, either every slot or only the unset ones.
 */
using UnityEngine;

public class CameraCullByDistanceWithLayer : MonoBehaviour
{
    public string[] layerName = new string[32];

    public float[] cullDistance = new float[32];

    void Start()
    {
        GetComponent<Camera>().layerCullDistances = cullDistance;
    }

    public void DefaultData()
    {
        for (int i = 0; i < cullDistance.Length; i++)
        {
            cullDistance[i] = GetComponent<Camera>().farClipPlane;
        }
    }
    
    public void FreashData()
    {
        for (int i = 0; i < cullDistance.Length; i++)
        {
            // Only slots at zero or below are replaced, so distances already set in the inspector
            // are kept.
            if (cullDistance[i] <= 0)
            {
                cullDistance[i] = GetComponent<Camera>().farClipPlane;
            }
        }
    }
}
