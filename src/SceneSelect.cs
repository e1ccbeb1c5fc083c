/*
 * Builds the map selection screen and keeps track of the selected entry. Start makes one
 * SceneButton for each key of the SceneData schema and loads it. Then it broadcasts
 * FreashSceneChoose so that every button updates. The selected button answers with FreashInfo,
 * which sets nowButton and the description text. Sake and OnNext read nowButton, so they need that
 * reply to have arrived.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using GameDataEditor;

public class SceneSelect : MonoBehaviour 
{
	public LevelListMaker sceneCreator;
	public SceneButton nowButton;
	public Text info;
	public List<string> levelkeys = new List<string>();
	// Use this for initialization
	void Start () 
	{
		levelkeys = Main.Sington().GetKeysBySchema("SceneData");
		// MakeList is asked for exactly as many objects as there are keys, and button i gets key
		// i.
		List<GameObject> buttons = sceneCreator.MakeList(levelkeys.Count);
		for(int i = 0; i < levelkeys.Count; i++)
		{
			buttons[i].GetComponent<SceneButton>().LoadData(levelkeys[i]);
		}
		NotificationCenter.DefaultCenter.AddObserver(this,"FreashInfo");
		// The observer is added before the broadcast, so the selected button's FreashInfo reply is
		// received.
		NotificationCenter.DefaultCenter.PostNotification(this,"FreashSceneChoose");
	}
	void FreashInfo(NotificationCenter.Notification note)
	{
		nowButton = note.sender.gameObject.GetComponent<SceneButton>();
		info.text = note.sender.gameObject.GetComponent<SceneButton>().data.info;
	}
	public void Sake()
	{
		nowButton.GetComponent<UnlockAnimate>().shake();
	}
	public void OnBack()
	{
		ChangeScene.StartChange("Cover");
	}
	public void OnNext()
	{
		if(nowButton.data.isunlcok)
		{
			Loading.LoadScene("Garage","Loading");
		}
	}
}
