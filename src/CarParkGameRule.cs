using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using GameDataEditor;

/// <summary>
/// The level rule of the ingame scene. It plays the user's current level: it inits every step of the
/// mission chain and starts the first, counts the level's time down, gives control to one vehicle at a
/// time, wins the level on the "MissionComplete" notification and fails it when the time runs out. A dead
/// truck goes back to the recorded place and the level goes on. Each frame the level's arrows point at
/// the main target nearest the vehicle under control.
/// </summary>
public class CarParkGameRule : MonoBehaviour
{
    public static CarParkGameRule single;

    public RCCCarControllerV2 userCar;
    public RCCCarControllerV2 userLoader;
    public RCCCarControllerV2 userDigger;
    public SnowClearer loaderSnowClearer;
    public DumpTruckArea userDumpArea;
    public InGameUICtrl uiCtrl;
    public FollowCamera followCamera;
    public InGameMission ingameMission;
    public Arrow arrow;
    public MissionArrow missionArrow;
    /// <summary>
    /// The mission chain, in order.
    /// </summary>
    public List<MissionNode> missionNodes = new List<MissionNode>();

    public int level;
    /// <summary>
    /// The seconds left.
    /// </summary>
    public float time;
    public int stars;
    public bool isGameOver;
    public int truckNum;
    public Vector3 resetPosition;
    public Vector3 resetAngle;
    public bool truckIsFull;
    public bool unLoadOver;
    public bool loaderIsEmpty;
    public bool isDiggerAnimationing;
    public bool isChangeFullTruck;
    public float dumpTruckPitAreaClearDuration = 2f;

    private GDELevelDataData levelData;
    private RCCCarControllerV2 controlCar;

    void Awake()
    {
        single = this;
        level = Main.Sington().GetUserData().nowlevel;
        levelData = Main.Sington().GetNowLevelData(level);
        ingameMission.InitData(levelData);
        time = levelData.Time;
    }

    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "MissionComplete");
        NotificationCenter.DefaultCenter.AddObserver(this, "DumpTruckUnloadMissionOver");
        resetPosition = userCar.transform.position;
        resetAngle = userCar.transform.eulerAngles;
        ChangeToTruck();
        for (int i = 0; i < missionNodes.Count; i++)
        {
            missionNodes[i].MissionInit();
        }
        if (missionNodes.Count > 0)
        {
            missionNodes[0].MissionStart();
        }
    }

    void Update()
    {
        Transform target = ingameMission.GetNearestTarget(controlCar.transform, false);
        if (arrow != null)
        {
            arrow.target = target;
        }
        if (missionArrow != null)
        {
            missionArrow.lookTarget = target;
        }
        if (isGameOver)
        {
            return;
        }
        time -= Time.deltaTime;
        if (time <= 0)
        {
            time = 0;
            GameFail();
        }
    }

    /// <summary>
    /// Called by a step that has completed: the next step of the chain starts.
    /// </summary>
    public void NextMission(MissionNode node)
    {
        int index = missionNodes.IndexOf(node);
        if (index >= 0 && index + 1 < missionNodes.Count)
        {
            missionNodes[index + 1].MissionStart();
        }
    }

    /// <summary>
    /// The stars for the time left, as ShowUIStarsContr shows them.
    /// </summary>
    public int GetStars()
    {
        if (time >= levelData.g3st)
        {
            return 3;
        }
        if (time >= levelData.g2st)
        {
            return 2;
        }
        if (time >= levelData.g1st)
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// "MissionComplete": the level is won.
    /// </summary>
    public void MissionComplete()
    {
        if (isGameOver)
        {
            return;
        }
        isGameOver = true;
        stars = GetStars();
        if (stars > levelData.nowStars)
        {
            levelData.nowStars = stars;
        }
        if (level < Main.Sington().GetKeysBySchema("LevelData").Count)
        {
            Main.Sington().GetNowLevelData(level + 1).isunlcok = true;
        }
        uiCtrl.nowGameGetMoney = levelData.money;
        userCar.canControl = false;
        uiCtrl.winPanel.SetActive(true);
    }

    /// <summary>
    /// A dead zone's contact: the truck goes back to the recorded pose and the level goes on.
    /// </summary>
    public void CarDead()
    {
        if (isGameOver)
        {
            return;
        }
        userCar.transform.position = resetPosition;
        userCar.transform.eulerAngles = resetAngle;
        userCar.Rigidbody.velocity = Vector3.zero;
    }

    void GameFail()
    {
        if (isGameOver)
        {
            return;
        }
        isGameOver = true;
        userCar.canControl = false;
        uiCtrl.failPanel.SetActive(true);
    }

    public void ChangeToTruck()
    {
        GiveControl(userCar);
    }

    public void ChangeToLoader()
    {
        GiveControl(userLoader);
    }

    public void ChangeToDigger()
    {
        GiveControl(userDigger);
    }

    void GiveControl(RCCCarControllerV2 car)
    {
        controlCar = car;
        userCar.canControl = userCar == car;
        if (userLoader != null)
        {
            userLoader.canControl = userLoader == car;
        }
        if (userDigger != null)
        {
            userDigger.canControl = userDigger == car;
        }
        followCamera.ChangeTarget(car.transform);
        if (arrow != null)
        {
            arrow.followtarget = car.transform;
            arrow.isloaderTarget = car == userLoader;
        }
    }

    /// <summary>
    /// The view of the loader's automatic work: "LoadObject" while it loads, "UnLoadObject" while it
    /// unloads, and back to "Follow" when it is done.
    /// </summary>
    public void ToggleActionCameraView(ActionFlags flag)
    {
        string view = "Follow";
        if (flag == ActionFlags.LoadObject)
        {
            view = "LoadObject";
        }
        else if (flag == ActionFlags.UnloadObject)
        {
            view = "UnLoadObject";
        }
        followCamera.ChangeCameraByNameWithFade(view, 0.5f, 0.5f);
    }

    /// <summary>
    /// Shows the tip "LevelTip<tipLevel>_<index>" after delay seconds when this level is tipLevel.
    /// </summary>
    public void ShowLevelTip(int tipLevel, int index, float delay)
    {
        if (level == tipLevel)
        {
            DOVirtual.DelayedCall(delay, () =>
            {
                Instantiate(Resources.Load("LevelTip" + tipLevel + "_" + index));
            }, false);
        }
    }

    public void LoaderBeginUnloadMission()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, "LoaderBeginUnloadMission");
    }

    public void LoaderUnloadMissionOver()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, "LoaderUnloadMissionOver");
    }

    public void DumpTruckBeginUnloadMission()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, "DumpTruckBeginUnloadMission");
    }

    /// <summary>
    /// "DumpTruckUnloadMissionOver": the dump truck has unloaded.
    /// </summary>
    public void DumpTruckUnloadMissionOver()
    {
        unLoadOver = true;
    }

    public void OnFreeModeCheckPointEnter()
    {
        Main.Sington().GetUserData().money += GameConfiguration.CheckPointRewardMoney;
    }
}
