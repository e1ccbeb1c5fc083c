/*
 * Maps an entry direction to the allowed exits, where outRotate[i] is the Y angle that gives
 * outMap[i].
 */
using UnityEngine;

[System.Serializable]
public class MapData {
    public Vector2 inMap;
    public float[] outRotate;
    public Vector2[] outMap;
}
