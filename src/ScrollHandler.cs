/*
 * Manages a fixed pool of 15 box objects that form the platforms the player crosses, with each
 * box's tag marking it as in use (Rendered) or free (Unrendered). Each frame, a new row is placed
 * after the last one while at least three boxes are free. Then every rendered box scrolls left and
 * is freed once it passes the camera's left edge. In the menu and ready states rows are flat and
 * touching, forming a continuous floor; in play they get random heights, gaps and names.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScrollHandler : MonoBehaviour {
    private GameObject box;
    public float cameraMinX;
    public float cameraMinY;
    public float scrollVelocity;
    public Events events;

   /// <summary>
   /// Length of the last row placed; 0 until one is chosen.
   /// </summary>
   private int lastConcatenatedCount;
    private int BOXES_NUMBER_TO_INSTANTIATE = 15;
    private int MAX_BOX_NUMBER_TO_CONCATENATE =3;
    private int MIN_BOX_NUMBER_TO_CONCATENATE = 2;
    public List<GameObject> boxes;
    public GameObject lastRenderedBox;
    public int renderedBoxesCount;
    /// <summary>
    /// Width of a box's collider, used for row spacing and for deciding when a box has left the
    /// screen.
    /// </summary>
    private float boxBoundSize;




    // Use this for initialization
    void Start () {
       
        events = GameObject.Find("Events").GetComponent<Events>();

        cameraMinX = Camera.main.OrthographicBounds().min.x;
        cameraMinY = Camera.main.OrthographicBounds().min.y;
        initializeBoxes();


        int numBoxes = 10;
        string blockSeriesName = "BoxNum1";
        // Opening floor: ten touching boxes starting at the camera's left edge, 5.45 above its
        // bottom.
        renderBoxes(cameraMinX, numBoxes, 5.45f, blockSeriesName);

    }

    // Update is called once per frame
    void Update () {
        scrollBoxes();
    }


   
    private void scrollBoxes() {
        if (events.gameState == Events.GameState.MENU || events.gameState == Events.GameState.READY)
        {
            scrollBoxesMainMenu();

        }
        else {
            scrollBoxesGamePlay();
        }
    }


    private void scrollBoxesGamePlay()
    {
        // Three free boxes are required so a row of up to three always finds them, plus at least
        // one rendered box to place the row after.
        if ((boxes.Count - renderedBoxesCount >= MAX_BOX_NUMBER_TO_CONCATENATE) && (renderedBoxesCount > 0))
        {

            Debug.Log(lastRenderedBox.transform.position.x);

            if (lastConcatenatedCount == 0) {
                // The int draw excludes its max, so this gives 2 or 3.
                lastConcatenatedCount = Random.Range(MIN_BOX_NUMBER_TO_CONCATENATE, MAX_BOX_NUMBER_TO_CONCATENATE + 1);
            }
            // Alternates row length between 2 and 3.
            if (lastConcatenatedCount == MIN_BOX_NUMBER_TO_CONCATENATE)
            {
                lastConcatenatedCount = MAX_BOX_NUMBER_TO_CONCATENATE;
            }
            else if (lastConcatenatedCount == MAX_BOX_NUMBER_TO_CONCATENATE)
            {
                lastConcatenatedCount = MIN_BOX_NUMBER_TO_CONCATENATE;
            }




            // random(3.45, 5.45) draws from 3.45 to 6.45 and the cast truncates it, giving a
            // height of 3, 4, 5 or 6 above the camera's bottom.
            float randHeightInArea = (int) random(3.45f, 5.45f);

            // A fresh name per row lets Player score it as a new hit.
            string blockSeriesName = "BoxNum"+(int)random(1,100000);

            // The gap is drawn from 2 to 7 units beyond the previous row's last box.
            renderBoxes((lastRenderedBox.transform.position.x + random(2, 6)), lastConcatenatedCount,randHeightInArea, blockSeriesName);
        }
      


        foreach (GameObject box in boxes)
        {
            if (box.tag == "Rendered")
            {
                scrollObjectLeft(box);
                if (gameObjectScrolledLeft(box, boxBoundSize))
                {
                    box.tag = "Unrendered";
                    renderedBoxesCount--;

                }
            }
        }
    }
    private void scrollBoxesMainMenu()
    {

        if ((boxes.Count - renderedBoxesCount >= MAX_BOX_NUMBER_TO_CONCATENATE) && (renderedBoxesCount > 0))
        {

            Debug.Log(lastRenderedBox.transform.position.x);
            lastConcatenatedCount = Random.Range(MIN_BOX_NUMBER_TO_CONCATENATE, MAX_BOX_NUMBER_TO_CONCATENATE + 1);

            float randHeightInArea = 5.45f;
            string blockSeriesName = "BoxNum1";
            // Placed one box width after the last box, so menu rows join without gaps.
            renderBoxes((lastRenderedBox.transform.position.x + boxBoundSize), lastConcatenatedCount, randHeightInArea, blockSeriesName);
        }
        foreach (GameObject box in boxes)
        {
            if (box.tag == "Rendered")
            {
                scrollObjectLeft(box);
                if (gameObjectScrolledLeft(box, boxBoundSize))
                {
                    box.tag = "Unrendered";
                    renderedBoxesCount--;

                }
            }
        }
    }
    private void initializeBoxes()
    {
        GameObject parentObj = GameObject.Find("Boxes");
        for (int i = 0; i < BOXES_NUMBER_TO_INSTANTIATE; i++)
        {
            GameObject box = (GameObject)Resources.Load("box");
            box = Instantiate(box);
            box.transform.position = new Vector3(1000, 1000, 1000);
            box.transform.parent = parentObj.transform;
            box.tag = "Unrendered";
            boxes.Add(box);
            boxBoundSize = box.GetComponent<BoxCollider2D>().bounds.size.x;
            
        }
    }
    /// <summary>
    /// Takes free boxes from the pool and puts the first at lastPosition and each further one a box
    /// width to the right, all at cameraMinY + randHeight. It leaves lastRenderedBox on the
    /// rightmost box. Example: lastPosition 4, width 1 and three boxes give x = 4, 5, 6.
    /// </summary>
    private void renderBoxes(float lastPosition, int boxesToConcatenate, float randHeight,string blockSeriesName)
    {

        lastRenderedBox = findUnrenderedBox();
        lastRenderedBox.transform.position = new Vector3(lastPosition, cameraMinY + randHeight, 0);
        lastRenderedBox.tag = "Rendered";
        lastRenderedBox.name = blockSeriesName;
        renderedBoxesCount++;

        for (int i = 1; i < boxesToConcatenate; i++)
        {
            Vector3 lastPos = new Vector3(lastRenderedBox.transform.position.x + (boxBoundSize), cameraMinY + randHeight, 0);
            lastRenderedBox = findUnrenderedBox();
            lastRenderedBox.transform.position = lastPos;
            lastRenderedBox.tag = "Rendered";
            lastRenderedBox.name = blockSeriesName;
            renderedBoxesCount++;
        }
    }
    /// <summary>
    /// Returns the first box not tagged Rendered, or null when all 15 are in use.
    /// </summary>
    private GameObject findUnrenderedBox()
    {

        foreach (GameObject box in boxes)
        {
            if (!(box.tag.Equals("Rendered")))
            {

                return box;
            }
        }
        return null;
    }
    private void scrollObjectLeft(GameObject gameObject)
    {

        // The two-argument Vector3 sets z to 0.
        gameObject.transform.position = new Vector3((gameObject.transform.position.x) - ((Time.deltaTime) * scrollVelocity), gameObject.transform.position.y);

    }

    public bool gameObjectScrolledLeft(GameObject gameObject, float boundSize)
    {
        // A box is freed only once its x is more than a box width left of the camera's edge.
        if (gameObject.transform.position.x + boundSize < cameraMinX)
        {
            return true;
        }
        else return false;
    }


    public float random(float min, float max)
    {

      
            // Adding 1 widens the float range, so random(2, 6) can yield any value from 2 to 7.
            return Random.Range(min, max + 1);
       
    }

    public void resetBoxes()
    {
        foreach (GameObject box in boxes)
        {

            box.transform.position = new Vector3(1000, 1000, 1000);
            box.tag = "Unrendered";
            renderedBoxesCount = 0;
        }
    }
    /// <summary>
    /// Frees every box, then lays the same ten-box opening floor as Start.
    /// </summary>
    public void reset() {
         
          resetBoxes();

        int numBoxes = 10;
        string blockSeriesName = "BoxNum1";
        renderBoxes(cameraMinX, numBoxes, 5.45f, blockSeriesName);

    }
}
