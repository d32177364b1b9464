using UnityEngine;

public class readyScript : MonoBehaviour {
	public Events events;
	// Use this for initialization
	void Start () {
		events = GameObject.Find ("Events").GetComponent<Events> ();
	}
	
	// Update is called once per frame
	void Update () {
		// Acts on primary button release; hiding stops Update, so each show starts play once.
		if (Input.GetMouseButtonUp(0)) {
			onClick();
		}
	}
	public void hide() {
		gameObject.SetActive(false);
	}
	
	public void show() {
		gameObject.SetActive(true);
	}

	public void onClick() {
		hide ();
		events.switchToGameStateRunning ();
	}
}
