using UnityEngine;
using UnityEngine.UI;

public class CameraScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Forces windowed mode once at startup.
        Screen.fullScreen = false;
    }
	
	// Update is called once per frame
	void Update () {
        
    }
}
