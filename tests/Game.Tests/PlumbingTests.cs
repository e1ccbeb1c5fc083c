/*
 * Checks the game's shared helpers one by one: notification delivery, the fade-to-black callback,
 * keyed UI tweens, the unlock pop, the reward label's flight and the tween demo components. Each
 * test builds bare game objects, sets only the fields under test, then advances time through
 * Engine and checks calls, positions, scales or colours. Several set TimeManager.scale to 0 to
 * show the animation still completes.
 */
using eeGames.Widget;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class PlumbingTests : GameTest
{
    class Listener : MonoBehaviour
    {
        public NotificationCenter.Notification got;
        public int calls;
        /// <summary>
        /// Takes the notification, so the test can check the sender and name it carries.
        /// </summary>
        void Refresh(NotificationCenter.Notification note) { got = note; calls++; }
    }

    class PlainListener : MonoBehaviour
    {
        public int calls;
        /// <summary>
        /// No parameter, so the test proves a method without the notification is still called.
        /// </summary>
        void Refresh() { calls++; }
    }

    [Fact]
    public void APostReachesEveryLiveObserverWithOrWithoutTheNotification()
    {
        Listener withNote = new GameObject("a").AddComponent<Listener>();
        PlainListener plain = new GameObject("b").AddComponent<PlainListener>();
        Listener gone = new GameObject("c").AddComponent<Listener>();
        NotificationCenter.DefaultCenter.AddObserver(withNote, "Refresh");
        NotificationCenter.DefaultCenter.AddObserver(plain, "Refresh");
        NotificationCenter.DefaultCenter.AddObserver(gone, "Refresh");
        // Destroyed after registering, so the post must skip it without failing and its count
        // stays 0.
        Object.DestroyImmediate(gone.gameObject);

        NotificationCenter.DefaultCenter.PostNotification(plain, "Refresh");
        Assert.Same(plain, withNote.got.sender);
        Assert.Equal("Refresh", withNote.got.name);
        Assert.Equal(1, plain.calls);
        Assert.Equal(0, gone.calls);
    }

    class Door : MonoBehaviour
    {
        /// <summary>
        /// -1 means never opened, since Time.time is never negative.
        /// </summary>
        public float openedAt = -1;
        void Open() { openedAt = Time.time; }
    }

    [Fact]
    public void FadeEffectCallsTheTargetWhenTheScreenIsBlackThenFadesBack()
    {
        Door door = new GameObject("door").AddComponent<Door>();
        FadeEffect.DoFade(0.5f, door.gameObject, "Open", 0.5f);
        // A second fade with no target runs alongside the first.
        FadeEffect.DoFade(0.5f, null, "Open", 0.5f);
        Engine.Step(0.4f);
        // With a 0.5 s fade-in, the target is not yet called at 0.4 s. It is called between 0.5
        // and 0.6 s, once the overlay is fully opaque.
        Assert.Equal(-1, door.openedAt);
        Engine.Step(0.2f);
        Assert.InRange(door.openedAt, 0.5f, 0.6f);
        Assert.Equal(1f, GameObject.Find("FadeEffect").GetComponent<Image>().color.a);
        Engine.Step(1.1f);
        // After the 0.5 s fade-back and spare time, the overlay object is removed.
        Assert.Null(GameObject.Find("FadeEffect"));
    }

    [Fact]
    public void UITweensMoveTheKeyedElementInAndOutAlsoWhilePaused()
    {
        UITween help = new GameObject("help").AddComponent<UITween>();
        // The static calls below find this instance by its key.
        help.key = "Help";
        help.showPosition = new Vector3(0, 0, 0);
        help.hidePosition = new Vector3(0, -500, 0);
        UITween.SetTweenHide("Help");
        Assert.Equal(help.hidePosition, help.transform.localPosition);
        // With the scale at 0, each 0.5 s step must still bring the element fully in or out.
        TimeManager.scale = 0;
        UITween.ShowTween("Help");
        Engine.Step(0.5f);
        Assert.Equal(help.showPosition, help.transform.localPosition);
        UITween.HideTween("Help");
        Engine.Step(0.5f);
        Assert.Equal(help.hidePosition, help.transform.localPosition);
        // SetTweenTarget snaps straight to the show position without stepping time.
        UITween.SetTweenTarget("Help");
        Assert.Equal(help.showPosition, help.transform.localPosition);
    }

    [Fact]
    public void UnlockAnimatePopsEachItemBackToItsOwnRestScale()
    {
        UnlockAnimate unlock = new GameObject("unlock").AddComponent<UnlockAnimate>();
        unlock.list = new Transform[5];
        for (int i = 0; i < 5; i++)
        {
            unlock.list[i] = new GameObject("item" + i).transform;
            // Scales 1 to 5 give each item its own rest scale to return to.
            unlock.list[i].localScale = Vector3.one * (i + 1);
        }
        Engine.Frame();
        unlock.shake();
        unlock.tipShake();
        unlock.watchADShake();
        Engine.Frame();
        // After one frame item 1 has already shrunk while item 0 has not. Item 0 only starts
        // shrinking after more than 0.06 s, so the items pop in turn.
        Assert.True(unlock.list[1].localScale.x < 2f);
        Assert.Equal(1f, unlock.list[0].localScale.x);
        Engine.Step(0.06f);
        Assert.Equal(1f, unlock.list[0].localScale.x);
        Engine.Frame();
        Assert.True(unlock.list[0].localScale.x < 1f);
        Engine.Step(0.6f);
        Near(Vector3.one, unlock.list[0].localScale);
        Near(Vector3.one * 2, unlock.list[1].localScale);
        Near(Vector3.one * 3, unlock.list[2].localScale);
        Near(Vector3.one * 4, unlock.list[3].localScale);
    }

    [Fact]
    public void GetRewardAnimFliesACopyToTheFinalPositionFadesAndRemovesIt()
    {
        GameObject label = new GameObject("label");
        // The label stays inactive. Its clone, "label(Clone)", is what flies, and the label itself
        // must survive.
        label.SetActive(false);
        GetRewardAnim anim = new GameObject("anim").AddComponent<GetRewardAnim>();
        anim.targetText = label.transform;
        FinalPosition final = new GameObject("final").AddComponent<FinalPosition>();
        final.transform.position = new Vector3(100, 200, 0);
        TimeManager.scale = 0;

        anim.PlayAnim();
        Engine.Step(1f);
        Transform copy = GameObject.Find("label(Clone)").transform;
        // After 1 s the copy is expected at (0, 40, 0). After 0.85 s more it reaches the final
        // position and is parented there, then it is removed within 0.3 s.
        Near(new Vector3(0, 40, 0), copy.position);
        Engine.Step(0.85f);
        Near(final.transform.position, copy.position);
        Assert.Same(final.transform, copy.parent);
        Engine.Step(0.3f);
        Assert.True(copy == null);
        Assert.False(label == null);
    }

    [Fact]
    public void TheTweenDemosMoveScaleAndTintAsTheirCommentsSay()
    {
        Basics basics = new GameObject("basics").AddComponent<Basics>();
        basics.cubeA = new GameObject("cubeA").transform;
        basics.cubeB = new GameObject("cubeB").transform;
        Sequences sequences = new GameObject("sequences").AddComponent<Sequences>();
        sequences.target = new GameObject("target").transform;
        GameObject door = new GameObject("door");
        door.AddComponent<MeshRenderer>();
        door.AddComponent<ColorDoor>();
        GameObject lamp = new GameObject("lamp");
        lamp.AddComponent<Light>();
        lamp.AddComponent<LightChange>();
        GameObject pai = new GameObject("pai");
        pai.AddComponent<MeshRenderer>();
        pai.AddComponent<Pai>();

        // The demos need only their targets and components. Timed steps sample them midway, such
        // as the door at half red after 0.3 s, and at their ends.
        Engine.Step(0.3f);
        Near(Color.red * 0.5f, door.GetComponent<Renderer>().material.color);
        Engine.Step(0.2f);
        Near(Color.red, lamp.GetComponent<Light>().color);
        Engine.Step(0.3f);
        Near(Color.white * 0.5f, pai.GetComponent<Pai>().mat.color);
        Engine.Step(0.2f);
        Near(new Vector3(-2, 2, 0), basics.cubeA.position);
        Near(new Vector3(-2, 2, 0), basics.cubeB.position);
        Engine.Step(1f);
        Near(Vector3.zero, basics.cubeA.position);
        Near(new Vector3(4, 2, 0), sequences.target.position);
        Assert.Equal(0.2f, sequences.target.localScale.y, 4);
        Assert.Equal(135f, sequences.target.eulerAngles.y, 3);
        Engine.Step(6f);
        Near(Vector3.zero, sequences.target.position);
        Near(Vector3.one, sequences.target.localScale);
        Engine.Step(1f);
        Near(Vector3.zero, sequences.target.position);
    }
}
