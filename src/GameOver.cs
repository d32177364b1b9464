/*
 * Shows the final score and the stored best score when a run ends, and restarts play through
 * Events when retry is clicked. Events calls setScores with the run's points.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOver : MonoBehaviour {

    public Events events;
    public Text scoreLabel;
    public Text highScoreLabel;


    // Use this for initialization
    private void Awake()
    {
        events = GameObject.Find("Events").GetComponent<Events>();
       scoreLabel   = GameObject.Find("score").GetComponent<Text>();
       highScoreLabel = GameObject.Find("highScore").GetComponent<Text>();
    }

    void Start () {
    }

    // Update is called once per frame
    void Update () {
		
	}

    /// <summary>
    /// Keeps the larger of the stored and new score under the PlayerPrefs key highscore. With 12
    /// stored, a new 9 shows 12, while a new 15 overwrites it and shows 15. With no key yet, the
    /// new score is saved and shown.
    /// </summary>
    private void setHighScore(int highScore) {
        string highscore = "highscore";
       
        int scoreInDisk = highScore;
        if (PlayerPrefs.HasKey(highscore))
        {
            scoreInDisk = PlayerPrefs.GetInt(highscore);
            if (highScore > scoreInDisk)
            {
                PlayerPrefs.SetInt(highscore, highScore);
                scoreInDisk = highScore;
            }

        }
        else
        {
            PlayerPrefs.SetInt(highscore, highScore);
        }

        PlayerPrefs.Save();

        highScoreLabel.text = scoreInDisk.ToString();
        
    }

    public void retryClick() {
       // all set in switchtogameStateReady
       events.switchToGameStateReady();

        // A second reset after the one switchToGameStateReady already ran.
        events.reset();

        
        
    }
    public void setScores( int points) {
        setScore(points);
        setHighScore(points);
    }
    public void setScore(int points) {
        scoreLabel.text = (points).ToString();
    }
}
