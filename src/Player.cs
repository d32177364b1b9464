/*
 * Reacts to the player's collisions: touching an object named terrain ends the game. Touching any
 * other object scores a point when its name differs from the last one touched.
 */
using UnityEngine;

public class Player : MonoBehaviour {
    private int points;
    private string lastHitBoxName;
    private Events events;
    private Vector3 originalPosition;
    // Use this for initialization
    void Start(){
        originalPosition = this.transform.position;
        lastHitBoxName = string.Empty;
        events = GameObject.Find("Events").GetComponent<Events>();
    }

    // Update is called once per frame
    void Update () {
		
	}

    public void reset() {
        this.transform.position = originalPosition;
    }
    void OnCollisionEnter2D(Collision2D collision)
    {
       
        if (collision.gameObject.name == "terrain")
        {
           events.switchToGameStateGameOver();
        }
        else
       
        if (!(lastHitBoxName.Equals(collision.gameObject.name)))
        {
            lastHitBoxName = collision.gameObject.name;

            events.scorePoint();

        }
    }
}
