/*
 * Editor helper whose context command turns nowColor into an "r,g,b,255" string of 0 to 255
 * channels, truncating each one (0.5 gives 127), with alpha always written as 255.
 */
using UnityEngine;

public class GetColorData : MonoBehaviour
{
    public Color nowColor;
    public string colordata;

    [ContextMenu("获取颜色")]
    public void GetColor()
    {
        Color tempColor = nowColor;

        colordata = "";
        colordata += (int)(tempColor.r * 255) +",";
        colordata += (int)(tempColor.g * 255) + ",";
        colordata += (int)(tempColor.b * 255) + ",";

        colordata += "255";
    }
}
