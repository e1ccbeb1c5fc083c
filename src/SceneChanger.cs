/*
 * Applies the look of the user's current scene when the object wakes up. It reads that scene's
 * record from game data and loads five textures from Resources into the five assigned materials.
 * It also sets the intensity of the object named "Directional light". Because the materials are
 * shared, every renderer using them changes. The static index takes the scene's itemSkin so other
 * code can read it.
 */
using UnityEngine;
using GameDataEditor;

public class SceneChanger : MonoBehaviour 
{
	public Material road;
	public Material cliff;
	public Material two;
	public Material ground;
	public Material bottom;
    /// <summary>
    /// Set in Awake from the current scene's itemSkin.
    /// </summary>
    public static int index = 0;

	public static int loadIndex;
    // Use this for initialization
    void Awake()
	{
		// Reset to 0 each time a scene with this component wakes.
		loadIndex = 0;
		FreashScene();
        GDESceneDataData data;
        Main.Sington().GetGameDate().TryGetCustom(Main.Sington().GetUserData().nowScene, out data);
        index = data.itemSkin;
    }
	public void FreashScene()
	{
		GDESceneDataData data;
		Main.Sington().GetGameDate().TryGetCustom(Main.Sington().GetUserData().nowScene, out data);
		// Resources.Load with "as Texture" yields null when the asset at that path is missing or
		// is not a texture.
		road.SetTexture("_MainTex", Resources.Load(data.roadTexture) as Texture);
		cliff.SetTexture("_MainTex", Resources.Load(data.cliffTexture) as Texture);
		two.SetTexture("_MainTex", Resources.Load(data.twoTexture) as Texture);
		ground.SetTexture("_MainTex", Resources.Load(data.groundTexture) as Texture);
		bottom.SetTexture("_MainTex", Resources.Load(data.bottomTexture) as Texture);
		GameObject.Find("Directional light").GetComponent<Light>().intensity = data.light;
	}
}
