/*
 * Draws a loading overlay of a background image, a label and an icon spun about a fixed pivot,
 * only after Show is called; Update grows the angle by speed each frame.
 */
using UnityEngine;

public class LoadingGUI : MonoBehaviour {
	public Texture[] loadingImg;
	public Texture loadingImgMain;
	public GUIStyle gs;
	int loadingImgNum = 1;
	
	public Texture loadingText;		//実際にはLOADING
	public Texture gif;				//実際にはおにぎり上のバンテージ
	//回転数
	float rotAngle=0;
	//回転軸
	Vector2 pivotPoint;
	//回転スピード
	public float speed;
	
	bool bShow;
	
	//表示
	public void Show() {
		bShow = true;
	}
	
	//非表示
	public void Hide() {
		bShow = false;
	}
	
	private void OnGUI()
	{
		if (!bShow) {
			return;
		}
		// loadingImgNum is fixed at 1, so loadingImg needs at least two textures.
		GUI.Box(new Rect(0, 0, 1280, 752), loadingImg[loadingImgNum], gs);
		
		GUI.Box(new Rect(600, 716, 129, 44), loadingText, gs);
		
		pivotPoint = new Vector2(578, 738);
		
		//回転してみる
		GUIUtility.RotateAroundPivot(rotAngle, pivotPoint);
		
		GUI.Button (new Rect (556, 716, 44, 44), gif, gs);
	}
	
	private void Start() {
	}
	
	private void Update() {
		//フレームごとに回転量を少し大きくする
		rotAngle += speed;
	}
}
