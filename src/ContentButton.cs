using UnityEngine;

public class ContentButton : MonoBehaviour {

  /// <summary>
  /// Starts false, so the button is not clickable unless set otherwise.
  /// </summary>
  public bool clickable = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

  public void OnButtonClicked(){
    
  }
}
