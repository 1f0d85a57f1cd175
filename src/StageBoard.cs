using UnityEngine;

/// <summary>
/// Shows, hides and labels the stage number panel under target.
/// </summary>
public class StageBoard : MonoBehaviour {

	public GameObject target;


	public void Show(){
      target.SetActive(true);
	}

	public void Hide(){

		target.SetActive(false);
	}
	
	/// <summary>
	/// If no child named "Label stage" exists, nothing happens.
	/// </summary>
	public void ChangeStage(int stage){
		Transform tr = target.transform.FindChild("Label stage");
		if(tr != null){
			UILabel label = tr.GetComponent<UILabel>();
			label.text = stage.ToString();
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
