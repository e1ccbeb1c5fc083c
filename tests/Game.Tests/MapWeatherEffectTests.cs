/*
 * Checks the mini map, the level arrows, arrow texture scrolling, the scene record with its skins,
 * road tile generation, weather, snow toggles, image effects and wireframe toggling. Small
 * builders create UI rect transforms, mini map points at height 5, guide nodes, skin and tile
 * prefabs, and a weather component with four records built from their index. Most tests build
 * inside Engine.Build, advance frames or seconds, and compare positions, rotations, colours and
 * active states; on the mini map, world x, z becomes UI x, y. Only the arrow test uses
 * VehicleWorkTest's Level.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MapWeatherEffectTests : VehicleWorkTest
{
    /// <summary>
    /// Placed in the parent's local space at z 0; a null parent leaves it at the root.
    /// </summary>
    static RectTransform Ui(string name, Transform parent, float x = 0, float y = 0)
    {
        RectTransform t = new GameObject(name).AddComponent<RectTransform>();
        t.SetParent(parent);
        t.localPosition = new Vector3(x, y, 0);
        return t;
    }

    /// <summary>The mini map of a level's UI: limits 100 from its middle, center and map under it.</summary>
    static MiniMap BuildMiniMap()
    {
        MiniMap mini = null;
        Engine.Build(() =>
        {
            RectTransform root = Ui("MiniMap", null);
            mini = root.gameObject.AddComponent<MiniMap>();
            mini.points = new List<MiniMapPoint>();
            // The limits at ±100 bound edge icons to a 200-wide box; the map sits under center, so
            // turning center turns the map.
            mini.limits = new Transform[] { Ui("Top", root, 0, 100), Ui("Bottom", root, 0, -100), Ui("Left", root, -100), Ui("Right", root, 100) };
            mini.center = Ui("Center", root);
            mini.map = Ui("Map", mini.center);
        });
        return mini;
    }

    static MiniMapPoint Point(string name, float x, float z, float yaw = 0)
    {
        GameObject go = new GameObject(name);
        // Height 5 is dropped: a point shows at (x, z) on the map.
        go.transform.position = new Vector3(x, 5, z);
        go.transform.eulerAngles = new Vector3(0, yaw, 0);
        return go.AddComponent<MiniMapPoint>();
    }

    [Fact]
    public void MiniMapShowsAnIconPerPointAndTileAndDropsItWhenThePointGoes()
    {
        MiniMap mini = BuildMiniMap();
        MiniMapPoint truck = null, goal = null;
        MiniMapKuai road = null;
        RectTransform marker = null;
        Engine.Build(() =>
        {
            // The truck at (10, 20) with yaw 90 is expected at UI (10, 20), rotated to z 270.
            truck = Point("Truck", 10, 20, 90);
            goal = Point("Goal", -30, 40);
            // A flashing point's alpha is expected below 0.05 after one second, while a normal one
            // stays at 1.
            goal.flashPoint = true;
            road = new GameObject("Road").AddComponent<MiniMapKuai>();
            road.transform.position = new Vector3(50, 0, 60);
            // A pivot of (64, 32) in a 128 square gives the normalized pivot (0.5, 0.25) on the
            // tile image.
            road.mapSprite = new Sprite { rect = new Rect(0, 0, 128, 128), pivot = new Vector2(64, 32) };
            marker = Ui("Marker", null);
            marker.localPosition = new Vector3(0, 0, 7);
            MiniMapPointTrack track = marker.gameObject.AddComponent<MiniMapPointTrack>();
            // The marker is expected to take the goal's map x, y (-30, 40) while keeping its own z
            // 7.
            track.keyWord = "Go";
            track.targetMapType = MiniMapPoint.MiniPointType.Other;
            track.currentTransform = marker;
            track.alwayTrack = true;
        });
        Engine.Step(1f);
        Near(new Vector3(10, 20, 0), truck.inMiniMapUI.transform.localPosition);
        Near(new Vector3(0, 0, 270), truck.inMiniMapUI.transform.localEulerAngles);
        Near(new Vector3(-30, 40, 7), marker.position);
        Assert.True(goal.inMiniMapUI.color.a < 0.05f && truck.inMiniMapUI.color.a == 1f);
        Image tile = road.inMiniMapUI;
        // The road tile is the first sibling under the map, below the point icons.
        Assert.Equal(0, tile.transform.GetSiblingIndex());
        Near(new Vector3(50, 60, 0), tile.transform.localPosition);
        Near(new Vector2(0.5f, 0.25f), tile.rectTransform.pivot);

        // Disabling the goal removes its icon the next frame; re-enabling gives three children
        // again: truck, goal and road tile.
        goal.gameObject.SetActive(false);
        Engine.Frame();
        Assert.Null(mini.map.Find("Goal"));
        goal.gameObject.SetActive(true);
        Engine.Frame();
        Assert.Equal(3, mini.map.childCount);
    }

    [Fact]
    public void EdgeIconsStayInsideTheLimitsBoxOrTheRangeCircle()
    {
        MiniMap mini = BuildMiniMap();
        MiniMapPoint far = null, free = null;
        Engine.Build(() =>
        {
            far = Point("Far", 500, -30);
            free = Point("Free", 0, 300);
            free.alwaysShow = false;
        });
        Engine.Frame();
        // Far at x 500 is clamped to the right limit at 100; free, with alwaysShow false, stays at
        // (0, 300).
        Near(new Vector3(100, -30, 0), far.inMiniMapUI.transform.position);
        Near(new Vector3(0, 300, 0), free.inMiniMapUI.transform.position);
        // With useRange, (90, 120) has length 150 and is scaled onto radius 100: (60, 80).
        mini.useRange = true;
        far.transform.position = new Vector3(90, 0, 120);
        Engine.Frame();
        Near(new Vector3(60, 80, 0), far.inMiniMapUI.transform.position);
    }

    [Fact]
    public void TheMapFollowsAndTurnsWithThePlayer()
    {
        MiniMap mini = BuildMiniMap();
        mini.followPlayer = mini.isAngleFollowPlayer = true;
        MiniMapPoint player = null, goal = null;
        Engine.Build(() =>
        {
            goal = Point("Goal", 30, 60);
            player = Point("Player", 30, 40, 90);
            player.type = MiniMapPoint.MiniPointType.Player;
        });
        Engine.Step(0.04f);
        // The map is offset by minus the player's (30, 40) and center is turned by its yaw 90, so
        // the player's icon is at the origin and the goal, 20 ahead in z, appears at (-20, 0).
        Near(new Vector3(-30, -40, 0), mini.map.localPosition);
        Near(new Vector3(0, 0, 90), mini.center.localEulerAngles);
        Near(Vector3.zero, player.inMiniMapUI.transform.position);
        Near(new Vector3(-20, 0, 0), goal.inMiniMapUI.transform.position);
    }

    /// <summary>
    /// Each guide is appended to rule.missionNodes, so call order sets mission order.
    /// </summary>
    static GuidePointNode Guide(CarParkGameRule rule, float x, float z)
    {
        GuidePointNode guide = new GameObject("Guide").AddComponent<GuidePointNode>();
        guide.transform.position = new Vector3(x, 0, z);
        guide.view = new GameObject("GuideView");
        rule.missionNodes.Add(guide);
        return guide;
    }

    [Fact]
    public void TheLevelsArrowsPointAtTheNearestMissionTargetAndHideWhenNear()
    {
        GuidePointNode first = null, second = null;
        MissionArrow mission = null;
        Arrow arrow = null;
        Level(() =>
        {
            truck.transform.position = Vector3.zero;
            Child("ParkCube", truck, Vector3.zero).AddComponent<BoxCollider>();
            loader.transform.position = new Vector3(0, 0, -50);
            first = Guide(rule, 100, 0);
            // A ChangeVehicle node marked isLoader sits between the two guides.
            ChangeVehicle toLoader = new GameObject("ToLoader").AddComponent<ChangeVehicle>();
            toLoader.isLoader = true;
            rule.missionNodes.Add(toLoader);
            second = Guide(rule, 0, 100);
            mission = rule.missionArrow = new GameObject("MissionArrow").AddComponent<MissionArrow>();
            mission.target = truck.transform;
            arrow = rule.arrow = new GameObject("Arrow").AddComponent<Arrow>();
            arrow.transform.SetParent(truck.transform);
            arrow.offset = new Vector3(0, 3, 0);
            arrow.loaderOffset = new Vector3(0, 5, 0);
        });
        // The arrow is expected to be unparented once the level is built.
        Assert.Null(arrow.transform.parent);
        Engine.Step(0.04f);
        // With the truck at the origin and the first guide at x 100, both arrows face +x and the
        // arrow floats at offset (0, 3, 0) above the truck at full scale.
        Assert.Same(first.transform, arrow.target);
        Near(Vector3.right, mission.transform.forward);
        Near(new Vector3(0, 90, 20), mission.transform.eulerAngles);
        Near(Vector3.right, arrow.transform.forward);
        Near(new Vector3(0, 3, 0), arrow.transform.position);
        Near(Vector3.one, arrow.transform.localScale);

        // At x 95 the truck is 5 from the guide, and both arrows shrink to zero.
        truck.transform.position = new Vector3(95, 0, 0);
        Engine.Frame();
        Near(Vector3.zero, mission.transform.localScale);
        Near(Vector3.zero, arrow.transform.localScale);
        // Entering the guide's trigger clears the target; 1.1 s later the next guide, past the
        // loader switch, becomes the target, so the arrow sits at loaderOffset above the loader at
        // (0, 0, -50), i.e. (0, 5, -50), facing +z toward (0, 0, 100).
        first.SendMessage("OnTriggerEnter", truck.GetComponentInChildren<BoxCollider>());
        Engine.Frame();
        Assert.Null(arrow.target);
        Engine.Step(1.1f);
        Assert.Same(second.transform, arrow.target);
        Assert.Same(second.transform, mission.lookTarget);
        Assert.True(arrow.isloaderTarget);
        Near(new Vector3(0, 5, -50), arrow.transform.position);
        Near(Vector3.forward, arrow.transform.forward);
        Near(Vector3.one, arrow.transform.localScale);
    }

    [Fact]
    public void ArrowControlScrollsASharedMaterialOnceAndRestoresIt()
    {
        // The shared material starts at offset y 0.25, and both components scroll it at speed
        // 0.35.
        Material shared = new Material(new Shader());
        shared.mainTextureOffset = new Vector2(0, 0.25f);
        ArrowControl first = null;
        Engine.Build(() =>
        {
            for (int i = 0; i < 2; i++)
            {
                ArrowControl each = new GameObject("Arrow").AddComponent<ArrowControl>();
                each.arrow = shared;
                each.offsetSpeed = 0.35f;
                first = first ?? each;
            }
        });
        Engine.Step(1f);
        // After 1 s, 0.25 + 0.35 = 0.6, so two components on one material advance it once, not
        // twice.
        Near(new Vector2(0, 0.6f), shared.mainTextureOffset);
        Engine.Step(2f);
        Near(new Vector2(0, 0.294f), shared.mainTextureOffset);
        // Disabling the first restores 0.25 at once; the second then scrolls it to 0.6 in one
        // second, and with both enabled again it still gains a single 0.35 per second, reaching
        // 0.95.
        first.enabled = false;
        Near(new Vector2(0, 0.25f), shared.mainTextureOffset);
        Engine.Step(1f);
        Near(new Vector2(0, 0.6f), shared.mainTextureOffset);
        first.enabled = true;
        Engine.Step(1f);
        Near(new Vector2(0, 0.95f), shared.mainTextureOffset);
    }

    /// <summary>
    /// Registers a skin prefab with three members; only the third uses the given density, and each
    /// holds one object named prop plus its index.
    /// </summary>
    static GameObject Prefab(string path, float density, string prop)
    {
        return Engine.RegisterPrefab(path, () =>
        {
            ItemSkin skins = new GameObject(path).AddComponent<ItemSkin>();
            skins.skinList = new ItemSkinMember[3];
            for (int i = 0; i < 3; i++)
                skins.skinList[i] = new ItemSkinMember { density = i == 2 ? density : 1, skinList = new[] { new GameObject(prop + i) } };
            return skins.gameObject;
        });
    }

    [Fact]
    public void TheMapRecordSetsTexturesLightAndSkinThatMapsAndPropsFollow()
    {
        // nowScene "scene3" is expected to give SceneChanger.index 2, sun intensity 0.8 and a
        // cleared road texture on load.
        Main.Sington().GetUserData().nowScene = "scene3";
        Prefab("Skin/Tree", 1, "Pine");
        Prefab("Skin/Rock", 0, "Stone");
        SceneChanger changer = null;
        Light sun = null;
        Map map = null;
        Transform props = null;
        Engine.RegisterScene("Garage", () =>
        {
            sun = new GameObject("Directional light").AddComponent<Light>();
            map = new GameObject("Map").AddComponent<Map>();
            // Four child renderers under the map; after 0.2 s only child 2 is expected active and
            // static batched.
            for (int i = 0; i < 4; i++) Ui(i.ToString(), map.transform).gameObject.AddComponent<MeshRenderer>();
            changer = new GameObject("SceneChanger").AddComponent<SceneChanger>();
            changer.road = changer.cliff = changer.two = changer.ground = changer.bottom = new Material(new Shader());
            changer.road.mainTexture = new Texture2D(2, 2, TextureFormat.RGB24, false);
            props = new GameObject("Props").transform;
            for (int i = 0; i < 2; i++)
            {
                // Two trees at x 0 and 10 with scale 2, plus two rocks; tree density 1 and rock
                // density 0 leave two props, the second a Pine2 clone at x 10 that keeps scale 2.
                ItemSkin tree = Ui("Tree", props, i * 10).gameObject.AddComponent<ItemSkin>();
                tree.transform.localScale = Vector3.one * 2;
                Ui("Rock", props).gameObject.AddComponent<ItemSkin>().type = "Rock";
            }
        });
        Engine.LoadScene("Garage");
        Assert.Equal(2, SceneChanger.index);
        Assert.Equal(0.8f, sun.intensity);
        Assert.Null(changer.road.mainTexture);

        Engine.Step(0.2f);
        Assert.Equal(new[] { false, false, true, false }, new[] { 0, 1, 2, 3 }.Select(i => map.transform.GetChild(i).gameObject.activeSelf));
        Assert.True(map.transform.GetChild(2).GetComponent<MeshRenderer>().isPartOfStaticBatch);
        Assert.False(map.transform.GetChild(0).GetComponent<MeshRenderer>().isPartOfStaticBatch);
        Assert.Equal(2, props.childCount);
        Transform pine = props.GetChild(1);
        Assert.Equal("Pine2(Clone)", pine.name);
        Near(new Vector3(10, 0, 0), pine.position);
        Near(Vector3.one * 2, pine.localScale);
    }

    /// <summary>
    /// Straight tiles are easy; bends are medium and is90.
    /// </summary>
    static GameObject Tile(string name, bool bend)
    {
        return Engine.RegisterPrefab(name, () =>
        {
            Map tile = new GameObject(name).AddComponent<Map>();
            tile.easy = !bend;
            tile.medium = tile.is90 = bend;
            return tile.gameObject;
        });
    }

    /// <summary>
    /// Each MapData pairs an entry direction with an exit rotation and an exit direction.
    /// </summary>
    static void Table(string path, float rotate)
    {
        Engine.RegisterPrefab(path, () =>
        {
            Map table = new GameObject(path).AddComponent<Map>();
            table.mapDatas = new[] {
                new MapData { inMap = new Vector2(0, 1), outRotate = new[] { rotate }, outMap = new[] { rotate == 0 ? new Vector2(0, 1) : new Vector2(1, 0) } },
                new MapData { inMap = new Vector2(1, 0), outRotate = new[] { 90 - rotate }, outMap = new[] { rotate == 0 ? new Vector2(1, 0) : new Vector2(0, 1) } } };
            return table.gameObject;
        });
    }

    /// <summary>
    /// A saved creator's names, positions, angles and end position are copied and autoCreat is set
    /// so the same road is rebuilt; with null the lists start empty.
    /// </summary>
    static RoadMapCreator Creator(RoadMapCreator saved)
    {
        RoadMapCreator creator = new GameObject("Road").AddComponent<RoadMapCreator>();
        creator.maps = new[] { Tile("Straight", false), Tile("Bend", true) };
        creator.startMap = Tile("Start", false);
        creator.endMap = Tile("End", false);
        creator.autoCreat = saved != null;
        creator.mapsName = saved?.mapsName ?? new List<string>();
        creator.mapsPosition = saved?.mapsPosition ?? new List<Vector3>();
        creator.mapsAnlge = saved?.mapsAnlge ?? new List<Vector3>();
        creator.endMapPosition = saved?.endMapPosition ?? Vector3.zero;
        return creator;
    }

    [Fact]
    public void RoadMapCreatorBuildsARoadOfTilesAndReloadsTheSavedOne()
    {
        Table("RoadMapData/0Road", 0);
        Table("RoadMapData/90Road", 90);
        RoadMapCreator built = Creator(null);
        // Three easy and two medium tiles: three Straight and two Bend.
        built.easyCount = 3;
        built.mediumCount = 2;
        built.SendMessage("CrearWorld");
        Assert.Equal(new[] { "Bend", "Bend", "Straight", "Straight", "Straight" }, built.mapsName.OrderBy(n => n));
        // The first tile is at z 130, and each later tile and then the end tile is 130 from the
        // one before.
        Near(new Vector3(0, 0, 130), built.mapsPosition[0]);
        Vector3 at = Vector3.zero;
        foreach (Vector3 next in built.mapsPosition.Append(built.endMapPosition))
        {
            Assert.Equal(130f, Vector3.Distance(at, next), 3);
            at = next;
        }
        // Five tiles plus start and end make seven children.
        Assert.Equal(7, built.transform.childCount);

        Engine.Build(() => Creator(built));
        Engine.Frame();
        // The second creator found is expected to be the reloaded one, with seven children at the
        // same positions.
        Transform reloaded = GameObject.FindObjectsOfType<RoadMapCreator>()[1].transform;
        Assert.Equal(7, reloaded.childCount);
        for (int i = 0; i < 7; i++) Near(built.transform.GetChild(i).position, reloaded.GetChild(i).position);
    }

    /// <summary>
    /// nowlevel is set before the build. Record i has sky box red i, sky green i, water blue i,
    /// light colour (i, i, 0) at intensity i + 0.5, and rain on odd i.
    /// </summary>
    static WhetherChange BuildWeather(int level)
    {
        Main.Sington().GetUserData().nowlevel = level;
        RenderSettings.skybox = new Material(new Shader());
        WhetherChange weather = null;
        Engine.Build(() =>
        {
            weather = new GameObject("Weather").AddComponent<WhetherChange>();
            weather.water = new Material(new Shader());
            weather.light = new GameObject("Directional light").AddComponent<Light>();
            weather.rain = new GameObject("Rain");
            weather.weatherList = new WeatherData[4];
            for (int i = 0; i < 4; i++)
                weather.weatherList[i] = new WeatherData { skyBoxColor = new Color(i, 0, 0), skyColor = new Color(0, i, 0), waterColor = new Color(0, 0, i), lightColor = new Color(i, i, 0), lightValue = i + 0.5f, rain = i % 2 == 1 };
        });
        return weather;
    }

    static void AssertWeather(WhetherChange weather, int index)
    {
        WeatherData w = weather.weatherList[index];
        Near(w.skyBoxColor, RenderSettings.skybox.GetColor("_Tint"));
        Near(w.skyColor, RenderSettings.ambientSkyColor);
        Near(w.waterColor, weather.water.GetColor("_horizonColor"));
        Near(w.lightColor, weather.light.color);
        Assert.Equal(w.lightValue, weather.light.intensity);
        Assert.Equal(w.rain, weather.rain.activeSelf);
    }

    [Fact]
    public void TheLevelsWeatherIsSetAndTheRainFollowsTheTruck()
    {
        // Level 3 uses record 1: intensity is 1 at 0.26 s and the full record, 1.5, by 0.32 s.
        WhetherChange weather = BuildWeather(3);
        Transform truck = new GameObject("Truck").transform;
        weatherFollow follow = weather.rain.AddComponent<weatherFollow>();
        follow.target = truck;
        // The rain follows the truck 20 above it.
        follow.offset = new Vector3(0, 20, 0);
        Engine.Step(0.26f);
        Assert.Equal(1f, weather.light.intensity);
        Engine.Step(0.06f);
        AssertWeather(weather, 1);
        truck.position = new Vector3(5, 0, 7);
        Engine.Frame();
        Near(new Vector3(5, 20, 7), weather.rain.transform.position);
    }

    [Fact]
    public void EachWeatherOfTheRecordAndARandomOneForZero()
    {
        WhetherChange weather = BuildWeather(1);
        // Levels 2 to 5 select records 0 to 3, i.e. level - 2.
        for (int level = 2; level <= 5; level++)
        {
            Main.Sington().GetUserData().nowlevel = level;
            weather.FreashScene();
            AssertWeather(weather, level - 2);
        }
        // Level 1 picks a random record; 40 refreshes are expected to hit all four intensities.
        Main.Sington().GetUserData().nowlevel = 1;
        HashSet<float> seen = new HashSet<float>();
        for (int i = 0; i < 40; i++)
        {
            weather.FreashScene();
            seen.Add(weather.light.intensity);
        }
        Assert.Equal(4, seen.Count);
    }

    [Fact]
    public void SnowSwitchesItsSnowfalls()
    {
        Snow snow = new GameObject("Snow").AddComponent<Snow>();
        GameObject[] falls = new GameObject[3];
        // Each snowfall has one child, expected inactive at start.
        for (int i = 0; i < 3; i++) Ui("Flakes", (falls[i] = new GameObject("Fall")).transform);
        snow.Blizzard = falls[0];
        snow.FastSnow = falls[1];
        snow.FluffySnow = falls[2];
        Engine.Frame();
        Assert.False(falls[0].transform.GetChild(0).gameObject.activeSelf);
        // The FastSnow button shows only the second fall and its child; Close hides all three.
        Engine.ClickGUI("FastSnow");
        Assert.Equal(new[] { false, true, false }, falls.Select(f => f.activeSelf && f.transform.GetChild(0).gameObject.activeSelf));
        Engine.ClickGUI("Close");
        Assert.DoesNotContain(true, falls.Select(f => f.activeSelf));
    }

    /// <summary>
    /// OnRenderImage is non-public, so it is invoked through reflection.
    /// </summary>
    static void Render(ImageEffectBase effect, RenderTexture source, RenderTexture destination)
    {
        effect.GetType().GetMethod("OnRenderImage", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(effect, new object[] { source, destination });
    }

    static T Effect<T>(GameObject camera) where T : ImageEffectBase
    {
        T effect = camera.AddComponent<T>();
        effect.shader = new Shader();
        return effect;
    }

    [Fact]
    public void ImageEffectsBlitThroughTheMaterialOfTheirShader()
    {
        GameObject camera = new GameObject("Camera", typeof(Camera));
        SepiaToneEffect sepia = Effect<SepiaToneEffect>(camera);
        TwirlEffect twirl = Effect<TwirlEffect>(camera);
        VortexEffect vortex = Effect<VortexEffect>(camera);
        twirl.angle = 30;
        RenderTexture screen = new RenderTexture(1280, 720, 24), image = new RenderTexture(1280, 720, 24);
        // After each blit the destination is the active render texture, and the material uses the
        // effect's shader.
        Render(sepia, screen, image);
        Assert.Same(image, RenderTexture.active);
        Assert.Same(sepia.shader, sepia.material.shader);
        Render(twirl, image, screen);
        Assert.Same(screen, RenderTexture.active);
        Assert.Equal(30f, twirl.material.GetFloat("_Angle"));
        // The twirl's angle is passed as _Angle; the _CenterRadius vectors are the values each
        // effect is expected to set.
        Assert.Equal(new Vector4(0.5f, 0.5f, 0.3f, 0.3f), twirl.material.GetVector("_CenterRadius"));
        Render(vortex, screen, image);
        Assert.Equal(new Vector4(0.5f, 0.5f, 0.4f, 0.4f), vortex.material.GetVector("_CenterRadius"));
    }

    [Fact]
    public void WireframesToggleTurnsItsMeshRenderersOffAndOn()
    {
        // The Wireframe GUI button toggles the renderers on the model and its children: the first
        // click turns them off, the second on.
        Wireframe wire = new GameObject("Model", typeof(MeshRenderer)).AddComponent<Wireframe>();
        MeshRenderer part = Ui("Part", wire.transform).gameObject.AddComponent<MeshRenderer>();
        Engine.Frame();
        Engine.ClickGUI("Wireframe");
        Assert.False(wire.GetComponent<MeshRenderer>().enabled || part.enabled);
        Engine.ClickGUI("Wireframe");
        Assert.True(wire.GetComponent<MeshRenderer>().enabled && part.enabled);
    }
}
