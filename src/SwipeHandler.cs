/*
 * Turns a mouse press and release into a jump request kept in static fields, which JumpHandler
 * reads and clears through reset. Pressing records startPoint. Releasing records endPoint, sets
 * forceToApply to the drag length divided by the screen height, and raises hasSwiped.
 */
using UnityEngine.Events;
using UnityEngine;
using UnityEngine.EventSystems;

public class SwipeHandler : MonoBehaviour {

  
    public static float forceToApply;
    public static bool isMouseDown;
    public static Vector3 startPoint;
    public static Vector3 endPoint;
    public static bool hasSwiped;
    public static int screenHeight;
    // Use this for initialization
    void Start () {
        forceToApply = 0;
        hasSwiped = false;
        // Read once, so a later change in screen height does not alter the scale.
        screenHeight = Screen.height;
    }
	
	// Update is called once per frame
	void Update () {

        
        if (Input.GetMouseButtonDown(0))
        {
            Debug.Log("Pressing Mouse Down");
            startPoint = new Vector3(Input.mousePosition.x,Input.mousePosition.y);
            isMouseDown = true;

        }
        if (Input.GetMouseButtonUp(0))
        {
            Debug.Log("Pressing Mouse Up");
            endPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y);
            Debug.Log("Start Point= "+startPoint);
            Debug.Log("End Point= " + endPoint);
            // A tap keeps the previous forceToApply, yet still sets hasSwiped.
            if (startPoint.x != endPoint.x || startPoint.y != endPoint.y) {
                
             // Example: a 540-pixel drag on a 1080-pixel-high screen gives 0.5, which JumpHandler
             // multiplies by 60 into an impulse of 30.
             forceToApply = Vector3.Distance(startPoint, endPoint)/ screenHeight;
                
                
            }

            Debug.Log(forceToApply);
            isMouseDown = false;
            hasSwiped = true;
        }
       
        
    }
    public static void reset() {
        forceToApply = 0;
        startPoint = new Vector3(0,0,0);
        endPoint = new Vector3(0,0,0);
        hasSwiped = false;
       
    }

}
