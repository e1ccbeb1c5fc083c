/*
 * Holds game data access and the Escape-key exit prompt in a single persistent Main object.
 * Sington creates that object on first use and keeps it across scene loads. The data methods read
 * from GDEDataManager's dictionary, so Awake's Init must have run first. GetNowLevelData and
 * GetUserData also cache their results in the level and data fields, and SaveUserData works on
 * that cached data.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;

public class Main : MonoBehaviour
{
    /// <summary>
    /// One entry per level, so GoodsNum accepts indices 0 to 39.
    /// </summary>
    private int[] goodsNum = new int[]{                                      
                 16,16,16,16,16,16,16,16,16,16,16,16,16,16,16,16,16,16,16,16,16,16,16,16,16,16,16,16,16,16,16,16,16,16,16,16,16,16,16,16
        }; //40个车位

    public int nowCoins;

    public GDELevelDataData level;
    public GDEUserDataData data;

    void Awake()
    {
        //重读场景里的数据
        GDEDataManager.Init("gde_data");
    }
    
    /// <summary>
    /// 获取游戏数据字典
    /// </summary>
    /// <returns></returns>
    public Dictionary<string, object> GetGameDate()
    {
        return GDEDataManager.DataDictionary;
    }

    /// <summary>
    /// 通过Schema名获取Key
    /// </summary>
    /// <param name="schemaName"></param>
    /// <returns></returns>
    public List<string> GetKeysBySchema(string schemaName)
    {
        List<string> keys;
        GDEDataManager.GetAllDataKeysBySchema(schemaName, out keys);
        return keys;
    }

    /// <summary>
    /// 获取名为name的数据
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public List<T> GetAnyData<T>(string name) where T : IGDEData,new()
    {
        List<T> a = new List<T>();
        // Calling Sington here creates the persistent Main object if none exists yet.
        List<string> datakeys = Sington().GetKeysBySchema(name);
        for (int i = 0; i < datakeys.Count; i++)
        {
            T record;
            GDEDataManager.DataDictionary.TryGetCustom(datakeys[i], out record);
            a.Add(record);

        }
        return a;
    }
    /// <summary>
    /// 获取当前Schema名为 level等于levelIndex 的关卡数据
    /// </summary>
    /// <param name="levelIndex"></param>
    /// <returns></returns>
    public GDELevelDataData GetNowLevelData(int levelIndex)
    {
        // Keys are built as "level" plus the index, so level 3 is looked up as "level3".
        GetGameDate().TryGetCustom("level"+levelIndex,out level);

        return level;
    }

    [ContextMenu("GetUserData")]
    public GDEUserDataData GetUserData()
    {
        GetGameDate().TryGetCustom("UserData", out data);

        return data;
    }

    [ContextMenu("SaveUserData")]
    public void SaveUserData()
    {
        // Each field is set to a different value and then back to its saved value. This way every
        // property setter runs with a changed value, while the stored values end up the same. data
        // must already be loaded by GetUserData.
        int _money = data.money;
        string _nowCar = data.nowCar;
        string _nowScene = data.nowScene;
        int _nowlevel = data.nowlevel;

        data.money = 0;
        data.money = _money;

        data.nowCar = string.Empty;
        data.nowCar = _nowCar;

        data.nowScene = string.Empty;
        data.nowScene = _nowScene;

        data.nowlevel = 1;
        data.nowlevel = _nowlevel;
    }

    /// <summary>
    /// 获取当前玩家的汽车序号
    /// </summary>
    /// <returns></returns>
    public int GetUserCarIndex()
    {
        GDEUserDataData user;
        GetGameDate().TryGetCustom("UserData", out user);
        // Takes the last character of nowCar as a one-based digit: "car3" gives index 2. A
        // non-digit ending makes int.Parse throw.
        return int.Parse(GetUserData().nowCar.Substring(user.nowCar.Length - 1)) - 1;
    }



    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape is ignored in the Loading and ingame scenes.
            if (Application.loadedLevelName == "Loading" || Application.loadedLevelName == "ingame")
            {
                return;
            }
            // Searching by name keeps repeated presses from stacking dialogs. The rename below is
            // needed because Instantiate appends "(Clone)".
            if (GameObject.Find("ExitGame") == null)
            {
                SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);

                GameObject inst = Instantiate(Resources.Load("ExitGame")) as GameObject;
                inst.name = "ExitGame";           
            }          
        }
    }
    #region 单例化脚本
    /// <summary>
    /// Assigned only inside Sington, so a Main placed in a scene does not become the singleton.
    /// </summary>
    private static Main mainSington;


    /// <summary>
    /// 实现单例模式
    /// </summary>
    /// <returns></returns>
    public static Main Sington()
    {
        #region 不是线程安全销毁重建新对象
        if (mainSington == null)//如果还没建这个对象
        {
            GameObject gameObject = new GameObject();//新建空对象
            gameObject.name = "Main";//改名为Main
            DontDestroyOnLoad(gameObject);//切换场景的时候保存，不销毁这个空对象
            mainSington = gameObject.AddComponent<Main>();//这个空对象上添加这个脚本
            return mainSington;//返回实例
        }
        else
        {
            return mainSington;//有这个实例了直接返回
        }
        #endregion
    }
    #endregion
 
    /// <summary>
    /// 02车位个数
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public int GoodsNum(int level)
    {
        return goodsNum[level];
    }
}
