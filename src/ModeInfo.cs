/*
 * Lazily created singleton that survives scene loads and owns the PlayerPrefs key names for
 * free-mode state and a saved car pose. Unlocking is decided by the star total summed over the
 * levels, compared with the threshold in the user data. An unlock is also saved as a flag, so once
 * saved it holds even if the total later falls.
 */
using UnityEngine;

public class ModeInfo : MonoBehaviour
{
    /// <summary>
    /// Only GetSington assigns this, so a ModeInfo created any other way is not the one it returns.
    /// </summary>
    static ModeInfo sington;
    public string IsFreeMode = "IsFreeMode";
    public string FreeModeIsUnLock = "FreeModeIsUnLock";
    public string HaveEnteredFreeMode = "HaveEnteredFreeMode";

    public string carPosition_X = "carPosition_X";
    public string carPosition_Y = "carPosition_Y";
    public string carPosition_Z = "carPosition_Z";

    public string carAngle_X = "carAngle_X";
    public string carAngle_Y = "carAngle_Y";
    public string carAngle_Z = "carAngle_Z";

    public static ModeInfo GetSington()
    {
        // Unity's null check is also true for a destroyed object, so the singleton is rebuilt in
        // that case.
        if (sington == null)
        {
            GameObject obj = new GameObject();
            obj.name = "ModeInfoSington";
            DontDestroyOnLoad(obj);
            sington = obj.AddComponent<ModeInfo>();
        }
        return sington;
    }

    /// <summary>
    /// PlayerPrefs has no vector type, so each component is stored as its own float.
    /// </summary>
    public void StoreCarPosition(Vector3 position,Vector3 angle)
    {
        PlayerPrefs.SetFloat(carPosition_X,position.x);
        PlayerPrefs.SetFloat(carPosition_Y, position.y);
        PlayerPrefs.SetFloat(carPosition_Z, position.z);

        PlayerPrefs.SetFloat(carAngle_X, angle.x);
        PlayerPrefs.SetFloat(carAngle_Y, angle.y);
        PlayerPrefs.SetFloat(carAngle_Z, angle.z);
    }

    public Vector3 oldCarPosition()
    {
        // A missing key reads as 0, so with no saved pose this returns Vector3.zero.
        Vector3 v3 = new Vector3(PlayerPrefs.GetFloat(carPosition_X), PlayerPrefs.GetFloat(carPosition_Y), PlayerPrefs.GetFloat(carPosition_Z));
        return v3;
    }

    public Vector3 oldCarAngle()
    {
        Vector3 v3 = new Vector3(PlayerPrefs.GetFloat(carAngle_X), PlayerPrefs.GetFloat(carAngle_Y), PlayerPrefs.GetFloat(carAngle_Z));
        return v3;
    }

    void Start()
    {
        GameStartSet();
    }

    public void GameStartSet()
    {
        // The "FristTime_Set" guard makes the reset run only once per install; later calls from
        // Start and FreeModePopPanel.Awake do nothing.
        if (PlayerPrefs.GetInt("FristTime_Set", 0) == 0)
        {
            PlayerPrefs.SetInt(IsFreeMode, 0);
            PlayerPrefs.SetInt(FreeModeIsUnLock, 0);
            PlayerPrefs.SetInt(HaveEnteredFreeMode, 0);

            PlayerPrefs.SetInt("FristTime_Set", 1);
        }
    }

    public bool IsInFreeMode()
    {
        if (PlayerPrefs.GetInt(IsFreeMode) == 1)
        {
            return true;
        }

        return false;
    }

    public bool UnlockFreeMode()
    {
        // Reaching the star threshold saves the unlock flag, so the second check below keeps
        // returning true afterwards, as it also does after a purchase.
        if (NowStarNumber() >= Main.Sington().GetUserData().FreeModeUnockStarNumber)
        {
            PlayerPrefs.SetInt(FreeModeIsUnLock,1);
            return true;
        }
        if (PlayerPrefs.GetInt(FreeModeIsUnLock) == 1)
        {
            return true;
        }

        return false;
    }

    public bool ShowCanPlayFreeMode()
    {
        // True only while HaveEnteredFreeMode is still 0 and the stars reach the threshold; an
        // unlock through purchase alone does not make it true.
        if (PlayerPrefs.GetInt(HaveEnteredFreeMode,0) == 0 && NowStarNumber() >= Main.Sington().GetUserData().FreeModeUnockStarNumber)
        {
            return true;
        }

        return false;
    }

    public int NowStarNumber()
    {
        int temp = 0;
        // Sums nowStars over level indices 0 to 64, which is 65 levels.
        for (int i = 0; i < 65; i++)
        {
            temp += Main.Sington().GetNowLevelData(i).nowStars;
        }
        return temp;
    }
}
