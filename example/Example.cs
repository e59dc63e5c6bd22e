// Does the engine's part: builds each scene's objects in code, runs one frame for each line of
// standard input and prints the state after it.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Example
{
    private static string builtScene;

    public static void Main()
    {
        // Main starts from the title scene and runs one frame per input line until the input ends
        // or a component has called Application.Quit; the closing line reports which of the two
        // happened.
        Load("TitleScene");
        string line;
        // hasQuit is checked before ReadLine, so a frame that quits the game ends the loop without
        // consuming another line.
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Frame(line));
        }
        Console.WriteLine(Application.hasQuit ? "the game quit" : "end of input");
    }

    /// <summary>
    /// LoadScene clears the object list and Build creates the named scene's objects, so each call
    /// starts from an empty scene with no objects left over from earlier.
    /// </summary>
    public static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Build();
    }

    // Builds the loaded scene's objects, then sends them Start.
    private static void Build()
    {
        // Recording the scene here lets Frame tell whether a component loaded another scene during
        // the frame; a name none of the branches match gets no objects.
        builtScene = SceneManager.loadedScene;
        if (builtScene == "TitleScene")
        {
            var button = new GameObject("StartButton");
            button.AddComponent<AudioSource>();
            button.AddComponent<StartButton>().startSound = new AudioClip { name = "start" };
        }
        else if (builtScene == "GameScene_1")
        {
            var player = new GameObject("Player");
            player.AddComponent<Rigidbody2D>();
            player.AddComponent<PlayerBuff>();
            player.AddComponent<PlayerController>();
            var camera = new GameObject("Main Camera");
            // The camera starts at a depth of -10, and the tests expect it to keep that depth
            // while it follows the player.
            camera.transform.position = new Vector3(0, 0, -10);
            camera.AddComponent<CameraController>();
            // What the player can touch, each named after its tag.
            foreach (var tag in new[] { "Floor", "Enemy", "Gimmick", "Goal", "jumpCountup" })
            {
                // The second argument is the tag, so each object has the same name and tag; Frame
                // finds them by name, which lets an input word such as "Enemy" touch that object.
                new GameObject(tag, tag);
            }
        }
        else if (builtScene == "ResultScene")
        {
            new GameObject("ClearDirector").AddComponent<ClearDirector>();
        }
        // Start goes out only after every object of the scene exists, so a Start handler can find
        // any of them by name.
        Send("Start");
    }

    private static void Send(string methodName)
    {
        // A snapshot is needed because a handler that loads a scene clears SceneManager.objects,
        // and changing a List while enumerating it throws; objects in the snapshot still get the
        // message after such a load.
        foreach (var o in SceneManager.objects.ToArray())
        {
            o.SendMessage(methodName);
        }
    }

    // One frame in the engine's order; the words of the line are this frame's input and touches.
    public static string Frame(string line)
    {
        // An empty line gives no words, so the frame runs only physics and Update.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Contains("click"))
        {
            // A click counts as both held and newly pressed for button 0, while "right" only holds
            // button 1.
            Input.buttons.Add(0);
            Input.buttonsDown.Add(0);
        }
        if (words.Contains("right"))
        {
            Input.buttons.Add(1);
        }
        if (words.Contains("space"))
        {
            Input.keys.Add(KeyCode.Space);
        }

        // FixedUpdate runs before positions move, so forces added in it act in the same frame; the
        // move uses the same 0.02 s step as AddForce, for example a velocity x of 0.5 moves the
        // object 0.01.
        Send("FixedUpdate");
        foreach (var o in SceneManager.objects)
        {
            var body = o.GetComponent<Rigidbody2D>();
            if (body != null)
            {
                var p = o.transform.position;
                o.transform.position = new Vector3(p.x + body.velocity.x * 0.02f, p.y + body.velocity.y * 0.02f, p.z);
            }
        }
        Send("Update");
        if (words.Contains("click"))
        {
            Send("OnClick");
        }
        // Each word that names an object is a touch with the player; Floor arrives as a collision
        // and anything else as a trigger, and words such as "click" match no object and are
        // skipped.
        var player = GameObject.Find("Player");
        foreach (var word in words)
        {
            var other = GameObject.Find(word);
            if (player == null || other == null)
            {
                continue;
            }
            if (other.CompareTag("Floor"))
            {
                player.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = other });
            }
            else
            {
                player.SendMessage("OnTriggerEnter2D", new Collider2D { gameObject = other });
            }
        }

        // Clearing the input sets means a key or button given on one line does not carry over into
        // the next frame.
        Input.buttons.Clear();
        Input.buttonsDown.Clear();
        Input.keys.Clear();
        // If a handler loaded another scene, its objects are built now, so the returned state
        // already names the new scene.
        if (SceneManager.loadedScene != builtScene)
        {
            Build();
        }
        // Scenes without a Player report only their name, which is why some tests compare the
        // whole string exactly.
        var state = SceneManager.loadedScene;
        player = GameObject.Find("Player");
        if (player != null)
        {
            var p = player.transform.position;
            var v = player.GetComponent<Rigidbody2D>().velocity;
            var c = GameObject.Find("Main Camera").transform.position;
            state += $" player ({p.x}, {p.y}) velocity ({v.x}, {v.y}) camera ({c.x}, {c.y}, {c.z})";
        }
        return state;
    }
}
