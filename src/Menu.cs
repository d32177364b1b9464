/*
 * Menu panel that finds the shared Events object at start, then hides itself and moves the game to
 * its ready state when play begins.
 */
using UnityEngine;

public class Menu : MonoBehaviour {
	public Events events;
	// Use this for initialization
	void Start () {
		// Requires a scene object named "Events" that carries this component.
		events = GameObject.Find ("Events").GetComponent<Events> ();
	}

	// Update is called once per frame
	void Update () {
		
	}
	public void hide() {
		gameObject.SetActive(false);
	}

	public void show() {
		gameObject.SetActive(true);
	}

	public void startGame() {
		hide();
		events.switchToGameStateReady();
	}
	
	public void rateButtonClick()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app");
	}
}
