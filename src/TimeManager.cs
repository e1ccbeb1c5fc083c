using UnityEngine;

/// <summary>
/// Pauses and resumes the game: scale 0 stops it and 1 lets it run again, through Time.timeScale.
/// </summary>
public class TimeManager
{
    public static float scale
    {
        get { return Time.timeScale; }
        set { Time.timeScale = value; }
    }
}
