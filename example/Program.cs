// The start: does the engine's part for one level. It loads the game data through Main, builds what the
// "ingame" scene of the user's current level holds (the level rule with its mission chain, the user's
// truck, the park area), holds the throttle, delivers the ParkCube's contacts with the triggers it
// reaches, steps frames until the level is over, and collects the reward on the win panel.
using System;
using System.Collections.Generic;
using System.Globalization;
using GameDataEditor;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Objects whose contact the frame loop delivers by hand. BuildLevel fills it with the guide
    /// point and the park centre.
    /// </summary>
    static readonly List<GameObject> triggers = new List<GameObject>();
    /// <summary>
    /// Triggers already entered. Each gets OnTriggerEnter once, and leaving is never reported.
    /// </summary>
    static readonly HashSet<GameObject> inside = new HashSet<GameObject>();

    public static void Main()
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        global::Main main = global::Main.Sington();
        GDEUserDataData user = main.GetUserData();
        int level = user.nowlevel;
        Console.WriteLine("level " + level + ", truck " + user.nowCar + ", coins before: " + user.money);
        // The builder runs when the scene loads, so it must be registered before LoadScene. It
        // creates the CarParkGameRule whose Awake sets single, which is read just below.
        Engine.RegisterScene("ingame", () => BuildLevel(user.nowCar));
        Engine.LoadScene("ingame");
        CarParkGameRule rule = CarParkGameRule.single;
        // The ParkCube is the child that BuildLevel puts under the truck.
        Transform cube = rule.userCar.transform.Find("ParkCube");

        // Full throttle until the truck reaches a ParkTriger.
        Engine.SetAxis("Vertical", 1);
        MissionNode shown = null;
        // The cap ends the run even if the level never wins or times out.
        for (int frame = 0; frame < 10000 && !rule.isGameOver; frame++)
        {
            Engine.Frame();
            foreach (GameObject trigger in triggers)
            {
                // Contact is a distance test. The cube at z 25 against the guide at z 30 gives 5,
                // below 10, so the guide is reached.
                bool near = trigger.activeInHierarchy && Vector3.Distance(trigger.transform.position, cube.position) < 10;
                // HashSet.Add is false for a trigger already entered, which keeps the message to
                // one per trigger.
                if (near && inside.Add(trigger))
                {
                    trigger.SendMessage("OnTriggerEnter", cube.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
                    // Releasing the throttle at the park centre lets the truck stop inside the
                    // park area.
                    if (trigger.GetComponent<ParkTriger>() != null)
                        Engine.SetAxis("Vertical", 0);
                }
            }
            MissionNode active = rule.missionNodes.Find(n => n.isActive);
            // A line is printed only when the active step changes, e.g. "  1.23 s  step 1:
            // GuidePointNode".
            if (active != null && active != shown)
            {
                shown = active;
                Console.WriteLine(string.Format("{0,6:F2} s  step {1}: {2}", Time.time, rule.missionNodes.IndexOf(active) + 1, active.name));
            }
        }
        // The win panel tells a win from a timeout, since GameFail shows only the fail panel.
        Console.WriteLine((rule.uiCtrl.winPanel.activeSelf ? "won" : "failed") + " with " + rule.time.ToString("F1") + " s left");
        Console.WriteLine("stars: " + rule.stars + ", best: " + main.GetNowLevelData(level).nowStars + ", next level unlocked: " + main.GetNowLevelData(level + 1).isunlcok);
        if (rule.uiCtrl.winPanel.activeSelf)
        {
            // The reward component sits on the win panel, where BuildLevel put it.
            rule.uiCtrl.winPanel.GetComponent<RewardMoneyScript>().LevelRewardMultiply();
            Engine.Step(1f);
        }
        Console.WriteLine("coins after: " + main.GetUserData().money);
    }

    /// <summary>The objects of the ingame scene: the rule, its UI and camera, the truck, and the chain: a guide point, a park area, success.</summary>
    static void BuildLevel(string truckName)
    {
        GameObject ruleObject = new GameObject("GameRule");
        CarParkGameRule rule = ruleObject.AddComponent<CarParkGameRule>();
        rule.ingameMission = ruleObject.AddComponent<InGameMission>();
        rule.uiCtrl = new GameObject("UI").AddComponent<InGameUICtrl>();
        // Both panels start hidden; the rule shows one when the level ends.
        rule.uiCtrl.winPanel = Hidden("WinPanel");
        rule.uiCtrl.failPanel = Hidden("FailPanel");
        RewardMoneyScript reward = rule.uiCtrl.winPanel.AddComponent<RewardMoneyScript>();
        reward.Oextrat = Label("Reward");
        reward.Totaltext = Label("Total");
        rule.followCamera = new GameObject("Camera").AddComponent<FollowCamera>();

        // The truck stays at the origin, so it drives toward +z.
        GameObject truck = new GameObject(truckName) { tag = "Player" };
        truck.AddComponent<BoxCollider>();
        GameObject parkCube = new GameObject("ParkCube");
        // The cube is a trigger placed at the truck's own position, because SetParent keeps its
        // zero local pose.
        parkCube.AddComponent<BoxCollider>().isTrigger = true;
        parkCube.transform.SetParent(truck.transform, false);
        rule.userCar = truck.AddComponent<RCCCarControllerV2>();

        GuidePointNode guide = new GameObject("GuidePointNode").AddComponent<GuidePointNode>();
        // The guide at z 30 and the park at z 60 are reached in chain order.
        guide.transform.position = new Vector3(0, 0, 30);
        guide.view = new GameObject("GuideView");
        triggers.Add(guide.gameObject);
        // Chain order is guide, park, success. The success step has no trigger.
        rule.missionNodes.Add(guide);
        ParkNode park = new GameObject("ParkNode").AddComponent<ParkNode>();
        park.parkArea = new GameObject("ParkArea").AddComponent<ParkArea>();
        park.parkArea.transform.position = new Vector3(0, 0, 60);
        park.parkArea.center = new GameObject("Center").AddComponent<ParkTriger>();
        // With worldPositionStays false, the centre sits at the park area's z 60.
        park.parkArea.center.transform.SetParent(park.parkArea.transform, false);
        triggers.Add(park.parkArea.center.gameObject);
        rule.missionNodes.Add(park);
        rule.missionNodes.Add(new GameObject("SuccessNode").AddComponent<SuccessNode>());
    }

    static TextChangeAnimation Label(string name)
    {
        TextChangeAnimation label = new GameObject(name).AddComponent<TextChangeAnimation>();
        // Each reward label starts at 0.
        label.GetComponent<UnityEngine.UI.Text>().text = "0";
        return label;
    }

    static GameObject Hidden(string name)
    {
        GameObject panel = new GameObject(name);
        panel.SetActive(false);
        return panel;
    }
}
