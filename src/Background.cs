/*
 * Scrolls two background objects left every frame and leapfrogs them to keep a continuous
 * backdrop. The camera's left edge is read once in Start. Whenever one background's x falls below
 * that edge, the other background is placed backgroundBoundSize (20 units) to its right.
 */
using UnityEngine;

public class Background : MonoBehaviour{
    private GameObject background1;
    private GameObject background2;
    private float cameraMinX;
    private float cameraMinY;
    /// <summary>
    /// Units per second; at 60 frames per second each background moves 1.5/60 = 0.025 units per
    /// frame.
    /// </summary>
    private float scrollVelocity=1.5f;
    private float backgroundBoundSize=20;
    // Use this for initialization
    void Start(){
         cameraMinX = Camera.main.OrthographicBounds().min.x;
         cameraMinY = Camera.main.OrthographicBounds().min.y;  
         background1 = GameObject.Find("background1");
         background2 = GameObject.Find("background2");
    }

    // Update is called once per frame
    void Update(){
        scrollObjectLeft(background1);
        if (gameObjectScrolledLeft(background1))
        {
            background2.transform.position = new Vector3(background1.transform.position.x+backgroundBoundSize, background1.transform.position.y,2);
        }

        scrollObjectLeft(background2);
        if (gameObjectScrolledLeft(background2))
        {
            background1.transform.position = new Vector3(background2.transform.position.x + backgroundBoundSize, background2.transform.position.y,2);
        }
    }

    private void scrollObjectLeft(GameObject gameObject){
        // Moving sets z to 3, while the leapfrog placement in Update sets z to 2.
        gameObject.transform.position = new Vector3((gameObject.transform.position.x) - ((Time.deltaTime) * scrollVelocity), gameObject.transform.position.y, 3);
    }

    public bool gameObjectScrolledLeft(GameObject gameObject){
        if (gameObject.transform.position.x < cameraMinX)
        {
            return true;
        }
        else return false;

    }
}
