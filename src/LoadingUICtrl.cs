/*
 * Shows a loading screen that reloads two asset groups and then loads a scene. When the GameUI
 * reload callback runs, it starts a looping cactus animation and a loading coroutine. That
 * coroutine waits two seconds, calls PatchManager Init and loads the scene whose build index is
 * the SceneType value. While the scene loads, it moves the bar to the load progress.
 */
using UnityEngine;
using System.Collections;

public class LoadingUICtrl : MonoBehaviour {
	public enum SCENE_TYPE {
		SCENE_INGAME			= 1,
		SCENE_TUTORIAL			= 2,
	}
	
	/// <summary>
	/// Defaults to the in-game scene; SetSceneType must be called before LoadingLevel reads this
	/// value, two seconds after the GameUI callback.
	/// </summary>
	SCENE_TYPE SceneType = SCENE_TYPE.SCENE_INGAME;
	public UISprite CactusImg;
	public UISlider LoadingBar;

	//-----------------------------------------------------------------------------------------
	void OnEnable()
	{
		PatchManager.GetInstance().ReloadAsset("Object", (string data) => {
		});			// 인게임 오브젝트 로딩
		
		PatchManager.GetInstance().ReloadAsset("GameUI", (string data) => {
			StartCoroutine(CactusAni());
			StartCoroutine(LoadingLevel());
		});			// 게임 UI로딩
	}
	
	//-----------------------------------------------------------------------------------------
	public void SetSceneType(SCENE_TYPE type)
	{
		SceneType = type;
	}

	//-----------------------------------------------------------------------------------------
	IEnumerator CactusAni()
	{
		string[] list = new string[] {
			"Loading_cactus1",
			"Loading_cactus2",
			"Loading_cactus3",
		};
		int index = 0;
		while(true) {
			CactusImg.spriteName = list[index];
			yield return new WaitForSeconds(0.3f);

			index++;
			// Cycles the three frames 1, 2, 3, 1 and so on every 0.3 seconds; the loop has no exit
			// and ends only when the coroutine is stopped.
			if(index >= list.Length)
				index = 0;
		}
	}

	//-----------------------------------------------------------------------------------------
	IEnumerator LoadingLevel()
	{
		yield return new WaitForSeconds(2);
		PatchManager.GetInstance().Init();
		AsyncOperation async = Application.LoadLevelAsync((int)SceneType);
		
		while(!async.isDone) {
			LoadingBar.sliderValue = async.progress;
			yield return null;
		}
	}
}
