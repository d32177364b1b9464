using UnityEngine;

/// <summary>
/// Turns a pending swipe into one vertical impulse on the main character.
/// </summary>
public class JumpHandler : MonoBehaviour {
    public GameObject mainChar;

    Rigidbody2D mainCharRigidBody;
    float forceToApply;
    public float velocity;
    public Events events;
    // Use this for initialization
    void Start () {
        mainCharRigidBody = mainChar.GetComponent<Rigidbody2D>();
        events = GameObject.Find("Events").GetComponent<Events>();
    }

    // Update is called once per frame
    void Update () {
        // A jump starts only when vertical speed is exactly zero, which blocks jumping again in
        // mid-air.
        if ((!isJumping()) && (SwipeHandler.hasSwiped))
        {

            forceToApply = SwipeHandler.forceToApply;
            // Swipe length as a fraction of screen height, scaled by 60; a swipe half the screen
            // tall gives an impulse of 30.
            forceToApply = forceToApply * 60;
            mainCharRigidBody.AddForce(new Vector2(0, forceToApply), ForceMode2D.Impulse);
            // Clears the swipe so one gesture yields one jump.
            SwipeHandler.reset();


        }
        // A swipe made in mid-air is dropped, so it makes no jump on landing.
        else if (SwipeHandler.hasSwiped) SwipeHandler.reset();
    }

    public bool isJumping()
    {
         bool jumping = true;
        velocity = mainCharRigidBody.velocity.y;
        if (velocity == 0) {
            jumping = false;
        }
        return jumping;
    }
}
