/*
 * Runs the game's state machine, where each switch method sets gameState, enables or disables the
 * swipe and jump handlers, and shows one canvas while hiding the rest. Other scripts drive it:
 * Player calls scorePoint and switchToGameStateGameOver, GameOver's retry calls
 * switchToGameStateReady, and ScrollHandler reads gameState to choose how boxes move. Start must
 * run before any switch, because the switches use the canvases and handlers it looks up.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class Events : MonoBehaviour {
    public GameState gameState;
    public enum GameState
    {
        MENU,
        READY,
        RUNNING,
        GAMEOVER,
        /// <summary>
        /// HIGHSCORE is never assigned.
        /// </summary>
        HIGHSCORE
    }
    //Script objects
    public Points points;
    public ScrollHandler scrollHandler;
    public Player player;
    public SwipeHandler swipeHandler;
    public JumpHandler jumpHandler;
    public Menu menu;
    public GameOver gameOver;

    private GameObject menuCanvas;
    private GameObject runningCanvas;
    private GameObject readyCanvas;
    private GameObject gameOverCanvas;

    private float score;
    // Use this for initialization
    void Start () {

        // Runs first because switchToGameStateMenu below needs menuCanvas.
        loadAllCanvas();//carrega todos os elementos disponiveis em todas as telas
        scrollHandler = GameObject.Find("ScrollHandler").GetComponent<ScrollHandler>();
        player = GameObject.Find("Player").GetComponent<Player>();   
        swipeHandler = GameObject.Find("SwipeHandler").GetComponent<SwipeHandler>();
        jumpHandler = GameObject.Find("JumpHandler").GetComponent<JumpHandler>();
        // The handlers are found before this call because it disables them.
        switchToGameStateMenu();
        menu = GameObject.Find("Menu").GetComponent<Menu>();
    }
	
	// Update is called once per frame
	void Update () {
        
    }

    /// <summary>
    /// Returns boxes, player and score to their starting values and drops any pending swipe. Any
    /// exception from points.reset is ignored, for instance when points is still null because the
    /// running state has not looked it up yet.
    /// </summary>
    public void reset(){
        scrollHandler.reset();
        player.reset();
        try
        {
            points.reset();
        }
        catch
        {
        }
        SwipeHandler.reset();
    }

    ///
    /// Trocas de estado de jogo
    ///
    public void switchToGameStateMenu() {
        gameState = GameState.MENU;
        disableGameplayControls();
        changeCanvas(menuCanvas);

    }
    public void scorePoint()
    {
        // Collisions outside the running state earn nothing.
        if (this.gameState == GameState.RUNNING)
        {
            points.scorePoint();
        }
    }
    public void switchToGameStateRunning()
    {
        gameState = GameState.RUNNING;  
        enableGamePlayControls();
        changeCanvas(runningCanvas);
        // Looked up after changeCanvas because GameObject.Find skips inactive objects.
        points = GameObject.Find("Points").GetComponent<Points>();

    }
    public void switchToGameStateReady()
    {
        gameState = GameState.READY;
        changeCanvas(readyCanvas);
        enableGamePlayControls();
        this.reset();

    }
    public void switchToGameStateGameOver()
    {
        gameState = GameState.GAMEOVER;
        disableGameplayControls();

        changeCanvas(gameOverCanvas);

        // Fetched on the first game over and kept afterwards.
        if (gameOver == null)
        {
            gameOver = gameOverCanvas.GetComponent<GameOver>();
        }
        gameOver.setScores(points.points);
       



    }
    public void loadAllCanvas()
    {
        menuCanvas = (GameObject)Resources.Load("menuCanvas");
        runningCanvas = (GameObject)Resources.Load("gameCanvas");
        readyCanvas = (GameObject)Resources.Load("readyCanvas");
        gameOverCanvas = (GameObject)Resources.Load("gameOverCanvas");

       
        // Each loaded prefab is replaced by an inactive instance, so every canvas exists once and
        // stays hidden until changeCanvas shows it.
        menuCanvas = Instantiate(menuCanvas);
        menuCanvas.SetActive(false);
       
        readyCanvas = Instantiate(readyCanvas);
        readyCanvas.SetActive(false);
       
        runningCanvas = Instantiate(runningCanvas);
        runningCanvas.SetActive(false);
        
        gameOverCanvas = Instantiate(gameOverCanvas);
        gameOverCanvas.SetActive(false);
    }
    public void disableGameplayControls()
    {
        this.swipeHandler.enabled = false;
        this.jumpHandler.enabled = false;

    }
    public void enableGamePlayControls()
    {

        this.swipeHandler.enabled = true;
        this.jumpHandler.enabled = true;

    }

    ///
    /// roda enable e disable nos canvas que estão na "tela" marcados com a tag "canvas"
    ///
    public void changeCanvas(GameObject canvas)
    {

        // FindGameObjectsWithTag returns only active objects, so this hides whichever tagged
        // canvas is showing; the target is then activated whether or not it carries the tag.
        GameObject[] allCanvas = GameObject.FindGameObjectsWithTag("canvas");
        foreach (GameObject canv in allCanvas) canv.SetActive(false);
        canvas.SetActive(true);


    }

}
