using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the run's score and writes it to two labels, White Points and Black Points, on every
/// change. Events increments it through scorePoint and zeroes it through reset.
/// </summary>
public class Points : MonoBehaviour {
    public int points;
    private Text whitePointsText;
    private Text blackPointsText;

    // Use this for initialization
    void Start () {
        points = 0;
        whitePointsText = GameObject.Find("White Points").GetComponent<Text>();
        blackPointsText = GameObject.Find("Black Points").GetComponent<Text>();
    }

    public void scorePoint() {
        points++;
        whitePointsText.text = points.ToString();
        blackPointsText.text = points.ToString();

    }
    public void reset() {
        points = 0;
        whitePointsText.text = points.ToString();
        blackPointsText.text = points.ToString();
    }

}
