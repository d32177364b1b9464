// Stands in for the game's Unity scene and the prefabs under Resources: builds, in code, the
// objects that the scripts look up by name, with the scene's values.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Engine.Clear comes first, so a second load, as each test's constructor and a restart do, begins
/// with an empty scene and Resources and reads PlayerPrefs again from the file.
/// </summary>
public static class Scene {
    public static void load() {
        Engine.Clear();
        GameObject mainCamera = new GameObject("Main Camera") { tag = "MainCamera" };
        // With a size of 5, the view reaches 5 units above and below the camera, so its bottom
        // edge is at y -5; on the 1920 x 1080 stub screen, its left edge is at about -8.89.
        mainCamera.AddComponent<Camera>().orthographicSize = 5;
        mainCamera.AddComponent<CameraScript>();
        mainCamera.AddComponent<Background>();
        new GameObject("background1");
        // The second background tile starts 20 units right of the first, and the tests expect that
        // spacing to hold while the tiles scroll.
        new GameObject("background2").transform.position = new Vector3(20, 0);

        new GameObject("Events").AddComponent<Events>();
        ScrollHandler scrollHandler = new GameObject("ScrollHandler").AddComponent<ScrollHandler>();
        // At 3 units a second and the stub's 1/60 s frame, boxes move 0.05 a frame.
        scrollHandler.scrollVelocity = 3;
        scrollHandler.boxes = new List<GameObject>();
        new GameObject("Boxes");
        // Standing on the floor of 1 x 1 boxes, whose centres are 5.45 above the camera's bottom edge.
        GameObject player = new GameObject("Player");
        player.transform.position = new Vector3(-5, 1.45f);
        player.AddComponent<Player>();
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<BoxCollider2D>();
        new GameObject("SwipeHandler").AddComponent<SwipeHandler>();
        new GameObject("JumpHandler").AddComponent<JumpHandler>().mainChar = player;
        GameObject terrain = new GameObject("terrain");
        terrain.transform.position = new Vector3(0, -6);
        // The terrain lies 6 units below the camera, a unit under the view's bottom edge, and is
        // 40 wide, so a player who falls off the boxes lands on it.
        terrain.AddComponent<BoxCollider2D>().size = new Vector2(40, 1);

        // The box prefab only needs a collider, whose default 1 x 1 size gives the box width the
        // floor is laid with.
        Engine.Prefab("box").AddComponent<BoxCollider2D>();
        // The canvases are prefabs, so they stay out of the scene until a script instantiates
        // them; the clones then appear under names ending in (Clone).
        child(canvas("menuCanvas"), "Menu").AddComponent<Menu>();
        canvas("readyCanvas").AddComponent<readyScript>();
        GameObject points = child(canvas("gameCanvas"), "Points");
        points.AddComponent<Points>();
        label(points, "White Points");
        label(points, "Black Points");
        GameObject gameOver = canvas("gameOverCanvas");
        gameOver.AddComponent<GameOver>();
        label(gameOver, "score");
        label(gameOver, "highScore");
    }

    /// <summary>
    /// The tag carries over to every clone, so the screen line and the tests can find the one
    /// canvas on show by that tag.
    /// </summary>
    static GameObject canvas(string path) {
        GameObject canvas = Engine.Prefab(path);
        canvas.tag = "canvas";
        return canvas;
    }

    /// <summary>
    /// Parenting makes the child take its prefab's liveness and lets the prefab's copy take the
    /// child along.
    /// </summary>
    static GameObject child(GameObject parent, string name) {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    /// <summary>
    /// Every label starts at "0", the text the tests expect before any point is scored.
    /// </summary>
    static void label(GameObject parent, string name) {
        child(parent, name).AddComponent<Text>().text = "0";
    }
}
