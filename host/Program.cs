// The console host: plays the engine's part for the scripts in src/. It loads the scene, runs the
// frames, feeds mouse input and reports the player's collisions, one command a line on standard input.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
    const string commands = "commands: frames N | down X Y | up X Y | click start|rate|retry | hit NAME";

    static void Main() {
        Console.WriteLine(start());
        string line;
        while ((line = Console.ReadLine()) != null) Console.WriteLine(run(line));
    }

    /// <summary>
    /// Loads the scene and runs its first frame.
    /// </summary>
    public static string start() {
        Scene.load();
        Engine.RunFrame();
        return screen();
    }

    /// <summary>
    /// Carries out one command and returns the screen after it.
    /// </summary>
    public static string run(string line) {
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try {
            switch (word[0]) {
                case "frames":
                    for (int frame = int.Parse(word[1]); frame > 0; frame--) Engine.RunFrame();
                    break;
                case "down":
                case "up":
                    Engine.Mouse(word[0] == "down", float.Parse(word[1]), float.Parse(word[2]));
                    Engine.RunFrame();
                    break;
                case "click":
                    Menu menu = UnityEngine.Object.FindObjectsOfType<Menu>().FirstOrDefault();
                    GameOver gameOver = UnityEngine.Object.FindObjectsOfType<GameOver>().FirstOrDefault();
                    Action button = null;
                    if (word[1] == "start" && menu != null) button = menu.startGame;
                    if (word[1] == "rate" && menu != null) button = menu.rateButtonClick;
                    if (word[1] == "retry" && gameOver != null) button = gameOver.retryClick;
                    if (button == null) return "no " + word[1] + " button on screen";
                    button();
                    Engine.RunFrame();
                    break;
                case "hit":
                    Engine.RunFrame();
                    GameObject ground = GameObject.Find(word[1]);
                    if (ground == null) return "no object named " + word[1];
                    GameObject player = GameObject.Find("Player");
                    Rigidbody2D body = player.GetComponent<Rigidbody2D>();
                    body.velocity = new Vector2(body.velocity.x, 0);
                    player.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = ground });
                    break;
                default:
                    return commands;
            }
        } catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException) {
            return commands;
        }
        return screen();
    }

    /// <summary>
    /// One line: state, active canvas, labels, the player's vertical velocity, window mode, the
    /// rendered box rows from left to right (name, boxes, x and y of the first) and the background tiles.
    /// </summary>
    public static string screen() {
        Events events = GameObject.Find("Events").GetComponent<Events>();
        string canvas = string.Join(" ", GameObject.FindGameObjectsWithTag("canvas").Select(c => c.name));
        string labels = string.Join(", ", UnityEngine.Object.FindObjectsOfType<Text>().Select(t => t.gameObject.name + " " + t.text));
        float velocity = GameObject.Find("Player").GetComponent<Rigidbody2D>().velocity.y;
        string rows = string.Join(" ", GameObject.FindGameObjectsWithTag("Rendered").OrderBy(b => b.transform.position.x).GroupBy(b => b.name)
            .Select(row => $"{row.Key}x{row.Count()}@{row.First().transform.position.x:0.##},{row.First().transform.position.y:0.##}"));
        return $"{events.gameState} | {canvas} | {labels} | vy {velocity:0.##} | fullScreen {Screen.fullScreen} | rows {rows}"
            + $" | backgrounds {GameObject.Find("background1").transform.position.x:0.##}, {GameObject.Find("background2").transform.position.x:0.##}";
    }
}
