/*
 * Tests that drive the game through the console host's commands and check the state, the canvas on
 * show, the labels, the box rows, the background tiles and the stored high score. xUnit makes a
 * new instance for each test, so the constructor deletes the PlayerPrefs file and reloads the
 * scene every time. The helpers read everything back from the live scene by name or tag. Each
 * command runs at least one frame, so a check that follows a command sees the frame's result.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scene, PlayerPrefs and the swipe are global: one test at a time, each on a freshly loaded scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
    // The left edge of an orthographic camera of size 5 at x 0 on a 1920 x 1080 screen.
    const float cameraMinX = -5 * 1920f / 1080;
    /// <summary>
    /// Scroll velocity 3 times the stub's 1/60 s frame gives 0.05 units a frame.
    /// </summary>
    const float boxScroll = 3f / 60;

    public GameTests() {
        File.Delete(PlayerPrefs.file);
        // Set to true so that the menu test can show that starting the game turns full screen off.
        Screen.fullScreen = true;
        Program.start();
    }

    static Events events => GameObject.Find("Events").GetComponent<Events>();
    static float velocity => GameObject.Find("Player").GetComponent<Rigidbody2D>().velocity.y;
    /// <summary>
    /// Sorting by x keeps the boxes of each row next to one another, so grouping by name yields
    /// rows in order from left to right.
    /// </summary>
    static GameObject[] rendered => GameObject.FindGameObjectsWithTag("Rendered").OrderBy(b => b.transform.position.x).ToArray();

    static void run(params string[] commands) {
        foreach (string command in commands) Program.run(command);
    }

    static void assertScreen(Events.GameState state, string canvas) {
        Assert.Equal(state, events.gameState);
        // Assert.Single also fails when no canvas or more than one is on show.
        Assert.Equal(canvas, Assert.Single(GameObject.FindGameObjectsWithTag("canvas")).name);
    }

    /// <summary>
    /// Takes name and expected text in pairs; a label that is not in the scene makes Find return
    /// null, and the test fails there.
    /// </summary>
    static void assertLabels(params string[] labelsAndTexts) {
        for (int i = 0; i < labelsAndTexts.Length; i += 2) Assert.Equal(labelsAndTexts[i + 1], GameObject.Find(labelsAndTexts[i]).GetComponent<Text>().text);
    }

    static void assertControls(bool enabled) {
        Assert.Equal(enabled, GameObject.Find("SwipeHandler").GetComponent<SwipeHandler>().enabled);
        Assert.Equal(enabled, GameObject.Find("JumpHandler").GetComponent<JumpHandler>().enabled);
    }

    // The ten-box floor from the camera's left edge, scrolled by the frame that laid it.
    static void assertFloorLaid() {
        for (int i = 0; i < 10; i++) {
            Assert.Equal("BoxNum1", rendered[i].name);
            // For box 0, this is -8.889 - 0.05 = -8.939, and each further box lies one unit to the
            // right.
            Assert.Equal(cameraMinX - boxScroll + i, rendered[i].transform.position.x, 3);
            Assert.Equal(0.45f, rendered[i].transform.position.y, 3);
        }
    }

    static void startRunning() {
        // The start click goes to READY, and a press and release at the same point is a tap, which
        // starts the run.
        run("click start", "down 5 5", "up 5 5");
    }

    [Fact]
    public void menuShowsAtStartWithControlsOffAndScrolls() {
        assertScreen(Events.GameState.MENU, "menuCanvas(Clone)");
        Assert.False(Screen.fullScreen);
        assertControls(false);
        assertFloorLaid();

        float boxX = rendered[0].transform.position.x;
        float backgroundX = GameObject.Find("background1").transform.position.x;
        run("frames 1");
        Assert.Equal(boxX - boxScroll, rendered[0].transform.position.x, 4);
        // Background tiles move 1.5 units a second, half the box speed.
        Assert.Equal(backgroundX - 1.5f / 60, GameObject.Find("background1").transform.position.x, 4);
    }

    [Fact]
    public void startShowsTheReadyScreenWithControlsOnAndANewFloor() {
        // Thirty frames first move the menu's floor by 1.5 units, so assertFloorLaid can only pass
        // if start lays a fresh floor.
        run("frames 30", "click start");
        assertScreen(Events.GameState.READY, "readyCanvas(Clone)");
        Assert.Null(GameObject.Find("Menu"));
        assertControls(true);
        assertFloorLaid();
    }

    [Fact]
    public void readyTapStartsTheRunAtZeroPoints() {
        run("click start", "down 5 5");
        Assert.Equal(Events.GameState.READY, events.gameState);
        // The run starts only on release, not on the press.
        run("up 5 5");
        assertScreen(Events.GameState.RUNNING, "gameCanvas(Clone)");
        assertLabels("White Points", "0", "Black Points", "0");
    }

    [Fact]
    public void dragJumpsOnlyFromRestAndTapsDoNot() {
        startRunning();
        run("down 100 200", "up 400 600");
        // The drag from (100, 200) to (400, 600) is 500 pixels long, so the jump is 500 / 1080
        // screen heights times 60, about 27.78.
        Assert.Equal(500f / 1080 * 60, velocity, 3);
        // A drag in mid-air makes no jump, then or on landing.
        run("down 100 200", "up 100 400", "hit BoxNum1", "frames 2");
        // Each hit zeroes the vertical velocity, and the stub has no gravity, so anything other
        // than 0 here means a jump was made.
        Assert.Equal(0, velocity);
        // A straight upward drag jumps too.
        run("down 100 200", "up 100 400");
        // Here only y changes, by 200 pixels, giving about 11.11.
        Assert.Equal(200f / 1080 * 60, velocity, 3);
        run("hit BoxNum1", "down 7 7", "up 7 7");
        Assert.Equal(0, velocity);
    }

    [Fact]
    public void rowsOfTwoOrThreeComeWithGapsFromAPoolThatNeverRunsOut() {
        startRunning();
        // 1500 frames at 0.05 scroll 75 units, which is far more than the boxes there are; at most
        // 15 boxes are ever rendered, so they must be reused.
        for (int frame = 0; frame < 1500; frame++) {
            Engine.RunFrame();
            Assert.True(rendered.Length <= 15);
        }
        GameObject[][] rows = rendered.GroupBy(b => b.name).Select(row => row.ToArray()).ToArray();
        Assert.True(rows.Length >= 4);
        Assert.True(rendered.Last().transform.position.x > -cameraMinX);
        for (int i = 0; i < rows.Length; i++) {
            Assert.Matches("^BoxNum[0-9]+$", rows[i][0].name);
            // Adding 5 gives the height above the view's bottom edge; the floor's 5.45 is in
            // range.
            Assert.InRange(rows[i][0].transform.position.y + 5, 3, 6);
            Assert.True(rows[i].Last().transform.position.x + 1 >= cameraMinX);
            // The first row may be what is left of the floor, so its length and gap are not
            // checked.
            if (i == 0) continue;
            Assert.InRange(rows[i].Length, 2, 3);
            // The first box of each row lies at least 2 units right of the last box of the row
            // before it.
            Assert.True(rows[i][0].transform.position.x - rows[i - 1].Last().transform.position.x >= 2);
        }
    }

    [Fact]
    public void landingScoresOncePerNewRowAndOnlyWhileRunning() {
        // Landing in MENU and in READY scores nothing.
        run("hit BoxNum1", "click start", "hit BoxNum1", "down 5 5", "up 5 5");
        assertLabels("White Points", "0", "Black Points", "0");
        // 100 frames scroll 5 units, which brings a new row into view; the rightmost box belongs
        // to it.
        run("frames 100");
        string row = rendered.Last().name;
        run("hit " + row);
        assertLabels("White Points", "1", "Black Points", "1");
        run("hit " + row);
        assertLabels("White Points", "1", "Black Points", "1");
        // After the player lands on another row, the floor counts as new again.
        run("hit BoxNum1");
        assertLabels("White Points", "2", "Black Points", "2");
    }

    [Fact]
    public void terrainEndsTheRunAndTheBestScoreIsStored() {
        startRunning();
        run("hit BoxNum1", "hit terrain");
        assertScreen(Events.GameState.GAMEOVER, "gameOverCanvas(Clone)");
        assertControls(false);
        assertLabels("score", "1", "highScore", "1");
        // The stub stores PlayerPrefs as key=value lines, so the saved best can be read back from
        // the file.
        Assert.Contains("highscore=1", File.ReadAllLines(PlayerPrefs.file));

        // The host started again: a lower score leaves the best.
        Program.start();
        startRunning();
        run("hit terrain");
        assertLabels("score", "0", "highScore", "1");
    }

    [Fact]
    public void retryResetsTheRunAndAHigherScoreBecomesTheBest() {
        Vector3 start = GameObject.Find("Player").transform.position;
        startRunning();
        // The press before the terrain hit is never released, so the swipe is left half done when
        // the run ends, and the checks below expect retry to clear it.
        run("hit BoxNum1", "down 100 200", "up 400 600", "frames 100", "down 100 200", "hit terrain", "click retry");
        assertScreen(Events.GameState.READY, "readyCanvas(Clone)");
        Assert.Equal(0, events.points.points);
        // The positions are compared through ToString, to two decimals.
        Assert.Equal(start.ToString(), GameObject.Find("Player").transform.position.ToString());
        Assert.Equal(new Vector3().ToString(), SwipeHandler.startPoint.ToString());
        Assert.False(SwipeHandler.hasSwiped);
        assertFloorLaid();

        run("down 5 5", "up 5 5", "frames 100");
        run("hit " + rendered.Last().name, "hit BoxNum1");
        assertScreen(Events.GameState.RUNNING, "gameCanvas(Clone)");
        // Counting starts again from 0 after retry: the new row scores 1 and the floor 2.
        assertLabels("White Points", "2", "Black Points", "2");
        run("hit terrain");
        // 2 is above the stored 1, so it becomes the best.
        assertLabels("score", "2", "highScore", "2");
    }

    [Fact]
    public void rateOpensTheStorePage() {
        // OpenURL in the stub prints to standard output; finally puts the console back even when
        // the command throws.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try {
            run("click rate");
        } finally {
            Console.SetOut(console);
        }
        Assert.StartsWith("OpenURL https://play.google.com/store/apps/details?id=", output.ToString());
    }

    [Fact]
    public void backgroundTilesScrollAndLeapfrog() {
        Transform background1 = GameObject.Find("background1").transform, background2 = GameObject.Find("background2").transform;
        float x = background1.position.x;
        run("frames 1");
        Assert.Equal(x - 1.5f / 60, background1.position.x, 4);
        // Over 75 units of scrolling, the right-hand tile never passes the left edge and stays 20 units
        // right of the other.
        for (int frame = 0; frame < 3000; frame++) {
            Engine.RunFrame();
            // The right-hand tile always stays between the view's left edge and its starting x of
            // 20.
            Assert.InRange(Math.Max(background1.position.x, background2.position.x), cameraMinX, 20);
            // The 0.05 tolerance allows for float drift over 3000 frames.
            Assert.InRange(Math.Abs(background1.position.x - background2.position.x), 19.95f, 20.05f);
        }
    }

    [Fact]
    public void hostSaysWhatItCannotDo() {
        // At start only the menu is on show, so there is no retry button.
        Assert.Equal("no retry button on screen", Program.run("click retry"));
        Assert.Equal("no object named nothing", Program.run("hit nothing"));
        // "many" fails int.Parse, and the FormatException gives the list of commands.
        Assert.StartsWith("commands:", Program.run("frames many"));
        // An unknown command falls to the default case.
        Assert.StartsWith("commands:", Program.run("jump"));
    }
}
