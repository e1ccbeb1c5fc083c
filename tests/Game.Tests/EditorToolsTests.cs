/*
 * Tests drive the editor tools and demo scripts the way the editor and a running scene would, by
 * calling their context-menu methods directly or stepping frames, and then assert on names,
 * transforms, materials and component state. Small static helpers build hierarchies, meshes and
 * materials so that each test can trace the expected results by hand. Every selector condition
 * shares one GameObjectSelector on the root, and each research is checked on its own. Prefabs are
 * registered with Engine.RegisterPrefab, and time is advanced with Engine.Frame or Engine.Step so
 * that Update-driven tools run.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The editor tools, as the editor runs them from their context menus, and the demo scenes.</summary>
public class EditorToolsTests : GameTest
{
    /// <summary>
    /// Builds a child with the given components. SetParent with false keeps the new object's local
    /// values, so positions set later are relative to the parent. A null parent leaves the object
    /// at the scene root.
    /// </summary>
    static GameObject Make(string name, Transform parent, params System.Type[] types)
    {
        GameObject go = new GameObject(name, types);
        go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>A condition added in the editor: the selector comes with the first one, and the editor resets what it adds.</summary>
    static T Condition<T>(GameObject root) where T : SelectorCondition
    {
        T condition = root.AddComponent<T>();
        if (root.GetComponent<GameObjectSelector>().roots.Count == 0) root.GetComponent<GameObjectSelector>().Reset();
        condition.Reset();
        return condition;
    }

    /// <summary>
    /// A fresh material on its own new shader, so each call gives a distinct material that the
    /// tests can tell apart by reference.
    /// </summary>
    static Material Mat() { return new Material(new Shader()); }

    /// <summary>
    /// Result names in selector order. The assertions compare ordered arrays, so they pin the
    /// search order as well as the set.
    /// </summary>
    static string[] Names(GameObjectSelector selector) { return selector.results.Select(c => c.name).ToArray(); }

    /// <summary>The condition's "Cull Result With Research" menu, then the names found.</summary>
    static void Research(SelectorCondition condition, params string[] expected)
    {
        condition.CullResultWithResearch();
        Assert.Equal(expected, Names(condition.targetSelector));
    }

    static MeshFilter Filter(string name, Transform parent)
    {
        MeshFilter filter = Make(name, parent, typeof(MeshFilter)).GetComponent<MeshFilter>();
        // Each mesh gets its own instance, so excluding one object's mesh does not exclude the
        // others.
        filter.sharedMesh = new Mesh { name = name + "Mesh" };
        return filter;
    }

    [Fact]
    public void SelectorFindsComponentsByTypeNameAndCullsThemByMesh()
    {
        // The hierarchy is Level, then Road with Lamp under it, then Tree, then Rock, which is
        // inactive. Depth-first order gives Road, Lamp, Tree, Rock.
        Transform root = new GameObject("Level").transform;
        Filter("Lamp", Filter("Road", root).transform);
        MeshFilter tree = Filter("Tree", root);
        Filter("Rock", root).gameObject.SetActive(false);
        SelectorMeshFilterCondition condition = Condition<SelectorMeshFilterCondition>(root.gameObject);
        // Tree is dropped because of its mesh and Lamp because of its own name. Rock is still
        // found while inactive, so inactive objects are included unless the flag is turned off.
        condition.exceptMeshs.Add(tree.sharedMesh);
        condition.selfExceptWords.Add("Lamp");
        Research(condition, "Road", "Rock");

        // With inactive objects excluded, a plain type search returns Road, Lamp and Tree. This
        // also shows that the research above had filtered Lamp and Tree out of a wider search.
        condition.targetSelector.includeInactive = false;
        condition.targetSelector.SearchType();
        Assert.Equal(new[] { "Road", "Lamp", "Tree" }, Names(condition.targetSelector));
    }

    [Fact]
    public void EachConditionCullsItsResearchByNameTagLayerFontSpriteRendererAndTransform()
    {
        GameObject root = new GameObject("Root");
        Transform park = Make("ParkA", root.transform).transform, road = Make("Road", root.transform).transform;
        Font bold = new Font(), thin = new Font();
        Sprite star = new Sprite(), coin = new Sprite();
        Material wall = Mat(), glass = Mat();
        Texture brick = new Texture();
        glass.SetTexture("_MainTex", brick);
        GameObject[] cones = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // Cone1 and Cone2 sit under ParkA and Cone3 under Road. Cone1 alone has the bold font
            // and the extra glass material, and Cone3 alone has the coin sprite, so each condition
            // below separates the cones on a different property.
            cones[i] = Make("Cone" + (i + 1), i < 2 ? park : road, typeof(Text), typeof(Image), typeof(MeshRenderer));
            cones[i].tag = "Cone";
            cones[i].GetComponent<Text>().font = i == 0 ? bold : thin;
            cones[i].GetComponent<Image>().sprite = i == 2 ? coin : star;
            cones[i].GetComponent<MeshRenderer>().sharedMaterials = i == 0 ? new[] { wall, glass } : new[] { wall };
        }
        // Sign has a renderer whose only material is glass. It is never in a result, because it
        // has neither the Cone tag nor the wall material.
        Make("Sign", road, typeof(MeshRenderer)).GetComponent<MeshRenderer>().sharedMaterials = new[] { glass };
        cones[1].layer = 8;
        park.localRotation = Quaternion.Euler(0, 90, 0);

        // Each new condition is added to the same root and shares one selector. Cone3 reappears in
        // later results, so each research starts again from the full search and not from the
        // previous condition's result.
        SelectorNameCondition byName = Condition<SelectorNameCondition>(root);
        GameObjectSelector selector = byName.targetSelector;
        // Parent names containing "Park" keep Cone1 and Cone2, and the own-name exclusion "2"
        // removes Cone2, leaving Cone1.
        byName.parentKeyWords.Add("Park");
        byName.selfExceptWords.Add("2");
        byName.selfExpectWords.Add("Cone");
        Research(byName, "Cone1");

        SelectorTagAndLayerCondition byTag = Condition<SelectorTagAndLayerCondition>(root);
        byTag.expectTags.Add("Cone");
        // This is a layer mask with bit 8 set. Cone2 was moved to layer 8, so the tag filter keeps
        // Cone1 and Cone3.
        byTag.exceptLayers = 1 << 8;
        Research(byTag, "Cone1", "Cone3");

        SelectorTextCondition byFont = Condition<SelectorTextCondition>(root);
        byFont.exceptFonts.Add(bold);
        Research(byFont, "Cone2", "Cone3");

        SelectorImageCondition bySprite = Condition<SelectorImageCondition>(root);
        bySprite.expectSprites.Add(star);
        Research(bySprite, "Cone1", "Cone2");

        SelectorRendererCondition byRenderer = Condition<SelectorRendererCondition>(root);
        byRenderer.expectMaterials.Add(wall);
        // Glass carries the brick texture as _MainTex, so Cone1 is excluded through its second
        // material even though it also has wall.
        byRenderer.exceptTextures.Add(brick);
        Research(byRenderer, "Cone2", "Cone3");

        SelectorTransformCondition byTransform = Condition<SelectorTransformCondition>(root);
        // The search switches to Transform components. With flag 1 and target 45, only ParkA is
        // kept: its local Y rotation is 90 and every other transform's is 0.
        selector.targetTypeName = "Transform";
        selector.SearchType();
        byTransform.flag = 1;
        byTransform.targetValue = 45;
        byTransform.CullTranformLocalRotationY();
        Assert.Equal(new[] { "ParkA" }, Names(selector));
    }

    [Fact]
    public void TransformToolsSnapAdjustDropToGroundLayOutAGridAndAnchor()
    {
        GameObject box = new GameObject("Box", typeof(SnapTransformValue));
        box.transform.localPosition = new Vector3(1.26f, -0.74f, 3.3f);
        box.transform.localEulerAngles = new Vector3(0, 50, 0);
        box.transform.localScale = new Vector3(1.2f, 0.7f, 1);
        SnapTransformValue snap = box.GetComponent<SnapTransformValue>();
        // Each component is rounded to its unit: 1.26 becomes 1.5 and -0.74 becomes -0.5. Z has a
        // unit of 0 and keeps 3.3.
        snap.localPositionSnapUnit = new Vector3(0.5f, 0.5f, 0);
        // A yaw of 50 with a unit of 90 goes to 90. X and Z stay 0.
        snap.localRotationSnapUnit = new Vector3(0, 90, 0);
        snap.localScaleSnapUnit = Vector3.one;
        snap.SnapValue();
        Near(new Vector3(1.5f, -0.5f, 3.3f), box.transform.localPosition);
        Near(new Vector3(0, 90, 0), box.transform.localEulerAngles);
        Near(Vector3.one, box.transform.localScale);

        GameObject parent = new GameObject("Parent");
        // The parent is turned 90 degrees about Y, so a local +Z step of 1 on the child moves it
        // to world (1,10,0) and not (0,10,1).
        parent.transform.position = new Vector3(0, 10, 0);
        parent.transform.eulerAngles = new Vector3(0, 90, 0);
        TransformAdjust adjust = Make("Arm", parent.transform, typeof(TransformAdjust)).GetComponent<TransformAdjust>();
        adjust.adjustValue = new Vector3(0, 0, 1);
        adjust.Adjust();
        Near(new Vector3(1, 10, 0), adjust.transform.position);
        adjust.targetProperties = TransformProperties.Scale;
        // Multiply mode scales the current local scale component-wise: (1,1,1) times (2,3,1) gives
        // (2,3,1).
        adjust.targetCaculation = TransformAdjustCalculation.multiply;
        adjust.adjustValue = new Vector3(2, 3, 1);
        adjust.Adjust();
        Near(new Vector3(2, 3, 1), adjust.transform.localScale);

        GameObject crate = new GameObject("Crate", typeof(MeshFilter), typeof(PivotBottomOffset));
        crate.transform.position = new Vector3(4, 5, 0);
        // The mesh spans y from -1 to 1 with the crate at height 5. The test expects an offset of
        // 6 and a grounded position of (4,1,0).
        crate.GetComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new[] { new Vector3(0, 1, 0), new Vector3(1, -1, 0) } };
        PivotBottomOffset pivot = crate.GetComponent<PivotBottomOffset>();
        pivot.CaculateOffset();
        Assert.Equal(6f, pivot.offset);
        pivot.SetGroudPosition();
        Near(new Vector3(4, 1, 0), crate.transform.position);

        GridSetPosition grid = new GameObject("Grid").AddComponent<GridSetPosition>();
        grid.targetRoot = new GameObject("Cones").transform;
        // There are seven children on a grid 3 columns by 2 rows. The expected positions put
        // columns along x and rows along z, stepping by 10, and start a new y layer of 5 after
        // every 6 children.
        for (int i = 0; i < 7; i++) Make("Cone", grid.targetRoot);
        grid.columnCount = 3;
        grid.rowCount = 2;
        grid.offset = new Vector3(10, 5, 10);
        grid.startPosition = new Vector3(1, 0, 0);
        grid.executeInEditModeFlag = true;
        // The grid is laid out during a frame once the edit-mode flag is set, not by a direct
        // call.
        Engine.Frame();
        // Child 4 is in row 1, column 1: x = 1 + 10 and z = 10. Child 6 is the first of the second
        // layer, at (1,5,0).
        Near(new Vector3(11, 0, 10), grid.targetRoot.GetChild(4).localPosition);
        Near(new Vector3(1, 5, 0), grid.targetRoot.GetChild(6).localPosition);

        AnchorLocalPosition anchor = new GameObject("Anchor").AddComponent<AnchorLocalPosition>();
        anchor.transform.localPosition = new Vector3(4, 3, 2);
        Transform kid = Make("Kid", anchor.transform).transform;
        // Components with a 0 in the anchor value are set to 0, so (4,3,2) becomes (4,0,2).
        anchor.anchorValue = new Vector3(1, 0, 1);
        anchor.SetToAnchorPositionWithoutChangeChildren();
        Near(new Vector3(4, 0, 2), anchor.transform.localPosition);
        // The child's world position stays (4,3,2), so moving the anchor does not carry its
        // children with it.
        Near(new Vector3(4, 3, 2), kid.position);
    }

    [Fact]
    public void DayAndNightMaterialsShadowsColoursAnimatorAndTypeNameDemo()
    {
        Material dayWall = Mat(), nightWall = Mat(), glass = Mat();
        MaterialReplace replace = new GameObject("Map").AddComponent<MaterialReplace>();
        replace.root = replace.transform;
        // With an empty parent key every child under the root is searched.
        replace.parentKeyStr = "";
        Transform houses = Make("Houses", replace.root).transform, lights = Make("Lights", replace.root).transform;
        MeshRenderer house = Make("House", houses, typeof(MeshRenderer)).GetComponent<MeshRenderer>();
        house.sharedMaterials = new[] { dayWall, glass };
        Make("Window", house.transform, typeof(MeshRenderer));
        GameObject lamp = Make("Lamp", lights, typeof(Light));
        Make("Sun", lights, typeof(Light)).GetComponent<Light>().type = LightType.Directional;
        // Sun is directional, and Bulb is a point light placed under Sun. Only Lamp ends up in the
        // point-light list.
        Make("Bulb", lights.Find("Sun"), typeof(Light));
        replace.dayMaterialList.Add(dayWall);
        replace.nightMaterialList.Add(nightWall);
        replace.SearchChildrenTargetType();
        replace.SearchChildrenPointLightTargetType();
        Assert.Equal(new[] { lamp.GetComponent<Light>() }, replace.mapPointLightList);
        replace.ChangeToNight();
        // Only the day material that has a night counterpart is swapped. Glass stays in slot 1,
        // and Lamp remains active after the switch to night.
        Assert.Equal(new[] { nightWall, glass }, house.sharedMaterials);
        Assert.True(lamp.activeSelf);

        SetDonCastShadow shadows = house.gameObject.AddComponent<SetDonCastShadow>();
        shadows.bodyMesh = new List<MeshRenderer>();
        shadows.GetBodyMesh();
        shadows.SetDontCast();
        // The list ends up holding only Window's renderer and not the House renderer on the same
        // object.
        MeshRenderer window = shadows.bodyMesh.Single();
        Assert.True(window.shadowCastingMode == UnityEngine.Rendering.ShadowCastingMode.Off && !window.receiveShadows);

        ColorShow show = new GameObject("ColorShow").AddComponent<ColorShow>();
        show.currentMax = new ColorValue();
        show.listCount = 2;
        show.targetText = new GameObject("Label").AddComponent<Text>();
        // 0.5 of 255 is 127.5, which appears here as 128.
        show.targetText.color = new Color(1, 0, 0.5f);
        show.targetTexture = new Texture2D(2, 1, TextureFormat.RGB24, false);
        show.targetTexture.SetPixel(0, 0, new Color(0.2f, 0, 1));
        // The brightest red pixel (1,0.6,0) becomes (255,153,0), and the bluest (0.2,0,1) becomes
        // (51,0,255).
        show.targetTexture.SetPixel(1, 0, new Color(1, 0.6f, 0));
        Engine.Frame();
        Assert.Equal(new Vector3(255, 0, 128), show.currentMax.colorRGBValue);
        Assert.Equal(new Vector3(255, 153, 0), show.maxR[0].colorRGBValue);
        Assert.Equal(new Vector3(51, 0, 255), show.maxB[0].colorRGBValue);
        GetColorData data = show.gameObject.AddComponent<GetColorData>();
        data.nowColor = new Color(1, 0.5f, 0);
        data.GetColor();
        // Unlike ColorShow, 0.5 of 255 comes out here as 127, and alpha 1 is written as 255.
        Assert.Equal("255,127,0,255", data.colordata);

        AnimatorIKControl ik = new GameObject("Driver").AddComponent<AnimatorIKControl>();
        Animator animator = ik.animator = ik.GetComponent<Animator>();
        Transform wheel = new GameObject("Wheel", typeof(MeshRenderer)).transform;
        wheel.position = new Vector3(1, 2, 3);
        // The first entry is left at its defaults. The second is active on the left hand with
        // weight 0.5. The third targets the right foot without being set active.
        ik.iKConfigures.Add(new IKConfigure());
        ik.iKConfigures.Add(new IKConfigure { ikActive = true, targetIk = AvatarIKGoal.LeftHand, targetTransform = wheel, weight = 0.5f });
        ik.iKConfigures.Add(new IKConfigure { targetIk = AvatarIKGoal.RightFoot, targetTransform = wheel });
        ik.iKHintConfigures.Add(new IKHintConfigure { ikActive = true, targetIkHint = AvatarIKHint.LeftElbow, targetTransform = wheel });
        // The weight set by this call, 0.8, replaces the configured 0.5 in what the animator
        // receives.
        ik.SetTargetIkControlWeight(AvatarIKGoal.LeftHand, 0.8f);
        Engine.Frame();
        Assert.False(wheel.GetComponent<MeshRenderer>().enabled);
        // OnAnimatorIK is sent by hand so the IK pass runs after a frame has hidden the target's
        // renderer.
        ik.SendMessage("OnAnimatorIK");
        Assert.Equal(0.8f, animator.ikPositionWeights[AvatarIKGoal.LeftHand]);
        Near(wheel.position, animator.ikPositions[AvatarIKGoal.LeftHand]);
        // The inactive right-foot entry leaves a rotation weight of 0, while the active elbow hint
        // gets a full weight of 1.
        Assert.Equal(0f, animator.ikRotationWeights[AvatarIKGoal.RightFoot]);
        Assert.Equal(1f, animator.ikHintPositionWeights[AvatarIKHint.LeftElbow]);

        AnimatorStatePreview preview = ik.gameObject.AddComponent<AnimatorStatePreview>();
        preview.targetAnimator = animator;
        preview.CrossState("Steer", 0.2f);
        Assert.Equal("Steer", animator.state);

        DemoScript1 demo = replace.gameObject.AddComponent<DemoScript1>();
        // The map holds two renderers, House and Window, and lights are not renderers. After a
        // frame House is current and the list has 2 entries.
        demo.targetTypeName = "Renderer";
        Engine.Frame();
        Assert.Equal(house, demo.current);
        Assert.Equal(2, demo.list.Count);
    }

    static GameObject Point(string name, Transform parent, float x, float z)
    {
        GameObject go = Make(name, parent);
        go.transform.position = new Vector3(x, 0, z);
        // The yaw equals x, so each slot's rotation is tied to its position and a restore can be
        // checked in one combined vector.
        go.transform.eulerAngles = new Vector3(0, x, 0);
        return go;
    }

    /// <summary>
    /// Adds each child's position and Euler angles into one vector, in child order, so one
    /// comparison covers both.
    /// </summary>
    static Vector3[] Poses(Transform level) { return level.Cast<Transform>().Select(t => t.position + t.eulerAngles).ToArray(); }

    [Fact]
    public void LevelCreaterBuildsALevelFromTheMapSavesItClearsItAndBuildsItAgain()
    {
        LevelMap map = new GameObject("LevelMap").AddComponent<LevelMap>();
        map.finalPointPrefab = Engine.RegisterPrefab("Final", () =>
        {
            ParkArea area = new GameObject("Final", typeof(ParkArea)).GetComponent<ParkArea>();
            area.center = Make("Center", area.transform, typeof(ParkTriger)).GetComponent<ParkTriger>();
            return area.gameObject;
        });
        map.carStartPointPrefab = map.getOnAreaPrefab = map.getOffAreaPrefab = Engine.RegisterPrefab("Point", () => new GameObject("Point"));
        for (int i = 0; i < 4; i++)
        {
            map.finallist.Add(Point("Final", map.transform, 100 + i, 0));
            map.missionlist.Add(Point("On", map.transform, 10 * i, 0));
            map.missionPointOffList.Add(Point("Off", map.transform, 10 * i, 5));
        }
        LevelCreater_H creater = new GameObject("Level").AddComponent<LevelCreater_H>();
        creater.levelMap = map;
        creater.finalPointInfo = new TransformInfo();
        creater.loaderStartPointInfo = new TransformInfo();
        HashSet<float> finals = new HashSet<float>(), slots = new HashSet<float>();
        // One build shows only some of the points, so 20 builds are collected. The test expects
        // all four final x values (100 to 103) and all four mission slot x values (0 to 30) to
        // turn up.
        for (int run = 0; run < 20; run++)
        {
            creater.CreartLevel();
            finals.Add(creater.finalPoint.transform.position.x);
            slots.Add(creater.loaderStartPoint.transform.position.x);
            slots.UnionWith(creater.missionPointList.Select(p => p.transform.position.x));
        }
        Assert.Equal(4, finals.Count);
        Assert.Equal(4, slots.Count);
        Transform level = creater.transform;
        // A build places the final point, the loader start and two mission and truck pairs, in
        // this child order.
        Assert.Equal(new[] { "finalPoint", "loaderStartPoint", "MissionPoint0", "TruckPoint0", "MissionPoint1", "TruckPoint1" }, level.Cast<Transform>().Select(t => t.name));
        // Each truck point sits 5 further along z than its mission point, matching the off points
        // laid out at z = 5.
        Near(level.GetChild(2).position + new Vector3(0, 0, 5), level.GetChild(3).position);
        Assert.Equal(creater.finalPoint.GetComponent<ParkArea>(), creater.finalPointParkArea);

        creater.SavePointPosition();
        Vector3[] saved = Poses(level);
        creater.ClearAll();
        Assert.Equal(0, level.childCount);
        creater.InstantiateLevel();
        // After the save, clear and rebuild, each of the six children is back at its saved pose.
        for (int i = 0; i < 6; i++) Near(saved[i], Poses(level)[i]);
        creater.ClearAll();
        creater.SavePointPosition();
        // Saving after a clear records a zero position for the loader start.
        Assert.Equal(Vector3.zero, creater.loaderStartPointInfo.position);
    }

    [Fact]
    public void ManyPosSavesTheLevelsPositionsAndPutsThemBack()
    {
        // The objects are plain scene roots with these names, two of them carrying a component.
        // ManyPos is given no references to them.
        Transform[] points = { Make("StartFinalPointLoad", null).transform, Make("EndFinalPointLoad", null).transform,
            Make("belt", null, typeof(TransmissionControl)).transform, Make("heap", null, typeof(StartPointStockHeap)).transform,
            Make("CarPositionCube", null).transform };
        for (int i = 0; i < points.Length; i++)
        {
            points[i].position = new Vector3(i + 1, 2, 3);
            points[i].eulerAngles = new Vector3(0, 10 * i, 0);
        }
        ManyPos many = new GameObject("ManyPos").AddComponent<ManyPos>();
        many.Save();

        // Zeroing every pose makes the following Load the only thing that can restore it.
        foreach (Transform t in points) t.position = t.eulerAngles = Vector3.zero;
        many.Load();
        for (int i = 0; i < points.Length; i++)
        {
            Near(new Vector3(i + 1, 2, 3), points[i].position);
            Near(new Vector3(0, 10 * i, 0), points[i].eulerAngles);
        }
        // The car position marker is set inactive by loading, even though its pose is restored.
        Assert.False(points[4].gameObject.activeSelf);
        // With the end park and stock heap positions zeroed, the next load leaves both of those
        // objects inactive.
        many.endParkPos = many.startPointStockHeapPos = Vector3.zero;
        many.Load();
        Assert.False(points[1].gameObject.activeSelf || points[3].gameObject.activeSelf);
        // A save taken while those two are inactive leaves endParkPos at zero.
        many.Save();
        many.Load();
        Assert.Equal(Vector3.zero, many.endParkPos);
    }

    [Fact]
    public void DemoSceneSpawnsEnemiesALaserBlowsOneUpAndThePlayerComesBack()
    {
        GameObject enemy = Engine.RegisterPrefab("Enemy", () =>
        {
            GameObject explosion = new GameObject("Explosion", typeof(ParticleSystem), typeof(MA_DestroyFinishedParticle));
            GameObject go = new GameObject("Enemy", typeof(BoxCollider), typeof(MA_EnemyOne));
            go.GetComponent<MA_EnemyOne>().ExplosionParticlePrefab = explosion;
            return go;
        });
        MA_EnemySpawner spawner = new GameObject("Spawner").AddComponent<MA_EnemySpawner>();
        spawner.transform.position = new Vector3(0, 6, 0);
        spawner.Enemy = enemy;
        spawner.spawnerEnabled = true;
        MA_PlayerSpawnerControl respawn = new GameObject("PlayerSpawner").AddComponent<MA_PlayerSpawnerControl>();
        respawn.Player = new GameObject("Player");
        Material belt = Mat();
        // The belt texture offset starts at (0.3,0) and should move by (0,-0.4) per second while
        // the component is enabled.
        Test conveyor = new GameObject("Belt").AddComponent<Test>();
        conveyor.aa = belt;
        belt.mainTextureOffset = new Vector2(0.3f, 0);
        conveyor.beltOffsetMoveSpeed = new Vector2(0, -0.4f);
        new GameObject("Angle").AddComponent<Test02>().obj = respawn.transform;
        // These components are added only so they start and update during the step. Nothing is
        // asserted about them.
        new GameObject("Props", typeof(test), typeof(DemoScript2), typeof(MotorMissionPoint), typeof(CarStartPointInfo), typeof(T4MBillBObjSC), typeof(SceneObjectPrefabReplace));
        Engine.Step(1f);

        MA_EnemyOne[] enemies = Object.FindObjectsOfType<MA_EnemyOne>();
        Assert.True(enemies.Length > 0 && enemies.All(e => e.name == "Enemy(Clone)"));
        // After one second x is unchanged and y has moved by -0.4 times 1.
        Near(new Vector2(0.3f, -0.4f), belt.mainTextureOffset);
        Transform first = enemies[0].transform;
        float y = first.position.y;
        Engine.Step(0.01f);
        float fall = y - first.position.y;
        Engine.Step(0.02f);
        // A step of 0.02 seconds moves the enemy twice as far as a step of 0.01, so enemies fall
        // at a constant speed.
        Assert.Equal(2 * fall, y - fall - first.position.y, 4);

        MA_Laser laser = new GameObject("Laser", typeof(BoxCollider)).AddComponent<MA_Laser>();
        // Both sides of the hit are delivered by hand, one message to each party of the collision.
        laser.SendMessage("OnCollisionEnter", new Collision(enemies[0].GetComponent<BoxCollider>()));
        enemies[0].SendMessage("OnCollisionEnter", new Collision(laser.GetComponent<BoxCollider>()));
        ParticleSystem blast = Object.FindObjectOfType<ParticleSystem>();
        blast.Play();
        respawn.Player.SetActive(false);
        Engine.Step(0.5f);
        // Half a second later the laser and enemy are gone. The blast remains while playing, and
        // the player is still hidden.
        Assert.True(laser == null && enemies[0] == null && blast != null && !respawn.Player.activeSelf);
        blast.Stop();
        Engine.Step(0.6f);
        // After the blast stops it is destroyed within 0.6 seconds, and by then the player has
        // been shown again.
        Assert.True(blast == null && respawn.Player.activeSelf);

        spawner.spawnerEnabled = false;
        // Twenty seconds with spawning off leaves no enemies. The belt's y offset stays within -1
        // to 0 over a long run.
        Engine.Step(20f);
        Assert.Empty(Object.FindObjectsOfType<MA_EnemyOne>());
        Assert.InRange(belt.mainTextureOffset.y, -1f, 0f);
        conveyor.enabled = false;
        // Disabling the belt puts the offset's y straight back to 0, and x keeps 0.3.
        Near(new Vector2(0.3f, 0), belt.mainTextureOffset);
    }
}
