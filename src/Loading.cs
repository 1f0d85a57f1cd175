/*
 * On start, runs a coroutine that shows the LoadingGUI on this object, then loads the scene named
 * by the static sceneName asynchronously.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour {
	private void Start() {
		StartCoroutine (LoadScene ());
	}
	
	private IEnumerator LoadScene() {
		Debug.Log ("Loading::LoadScene : sceneName = " + sceneName);

		//LoadingGUIをアタッチしているコンポーネントを取得
		LoadingGUI gui = GetComponent (typeof(LoadingGUI)) as LoadingGUI;
		//表示
		gui.Show ();
		// シーン読み込み
		AsyncOperation async = Application.LoadLevelAsync( sceneName );
		// Yielding the AsyncOperation resumes the coroutine once loading finishes.
		yield return async;
	}
	
	// 次のシーンで読み込むシーン名
	public static string sceneName = "game_stage1";
}
