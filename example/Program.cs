// Does the Unity engine's part for the scripts in src/: builds the menu and the three levels that
// Unity's scenes would hold, and runs frames from standard input, a step a line, at 60 frames a second.
using System;
using System.Linq;
using UnityEngine;

public static class Program {
    // The build list that MainMenu implies; index 0 is unused.
    public static readonly string[] levels = { null, "Menu", "Level1", "Level2", "Level3" };

    /// <summary>
    /// Build index of the scene that Load built last; 1 is the menu, which Main and Print handle
    /// apart from the three levels.
    /// </summary>
    public static int level;

    /// <summary>
    /// Set by Load for Print and the tests; loading the menu leaves them on the last level's
    /// objects, except ball, which Load sets to null.
    /// </summary>
    public static GameObject player, door, ball, ground;

    public static GameObject[] props;

    public static void Main() {
        Load(1);
        Print();
        string line;
        while ((line = Console.ReadLine()) != null) {
            int frames = 1;
            // Held keys last only for the frames of one line; pressed keys need no clearing here
            // because Host.Frame clears them after each frame.
            Input.held.Clear();
            if (level == 1) {
                // On the menu the whole line is a button's label, such as Level 2.
                GUILayout.clicked = line.Trim();
            }
            else {
                foreach (string word in line.ToLowerInvariant().Split(' ', StringSplitOptions.RemoveEmptyEntries)) {
                    // A number sets how many frames to run, and the last one wins: "w shift 30"
                    // holds W and LeftShift for 30 frames.
                    if (int.TryParse(word, out int count)) {
                        frames = count;
                    }
                    else if (word == "space" || word == "click") {
                        Input.pressed.Add(word == "space" ? KeyCode.Space : KeyCode.Mouse0);
                    }
                    else {
                        // Any other word is read as a KeyCode name, ignoring case; a word that
                        // names none makes Enum.Parse throw.
                        Input.held.Add(word == "shift" ? KeyCode.LeftShift : Enum.Parse<KeyCode>(word, true));
                    }
                }
            }
            Run(frames);
            Print();
        }
    }

    // Stops early when a frame loads a level.
    public static void Run(int frames) {
        // Frame returns true once it has loaded a level, so any frames left over are dropped.
        for (int i = 0; i < frames && !Frame(); i++) {
        }
    }

    // One frame, then what Unity's physics would do for the ball; loads the level that the frame asks for.
    public static bool Frame() {
        Host.Frame(1f / 60);
        if (ball != null) {
            Rigidbody body = ball.GetComponent<Rigidbody>();
            // Slows the ball by 1/60 a frame, one unit a second each second, so the starting speed
            // of 2 reaches zero after 120 frames.
            body.velocity = Vector3.MoveTowards(body.velocity, Vector3.zero, 1f / 60);
            ball.SendMessage("OnCollisionStay", new Collision { gameObject = ground });
        }
        if (Application.levelToLoad == null) {
            return false;
        }
        // LoadLevel(int) leaves an int and LoadLevel(string) a name, which is looked up in levels.
        Load(Application.levelToLoad is int index ? index : Array.IndexOf(levels, Application.levelToLoad));
        return true;
    }

    // Clears the scene, builds the one at this build index and runs its first frame.
    public static void Load(int index) {
        // Host.Clear also drops the pending levelToLoad, so the request that led here is not
        // loaded again.
        Host.Clear();
        level = index;
        ball = null;
        if (index == 1) {
            new GameObject("Menu").AddComponent<MainMenu>().selectLevel = true;
        }
        else {
            ground = new GameObject("Ground") { tag = "Ground" };
            player = new GameObject("Player") { tag = "Player" };
            player.AddComponent<CharacterController>();
            player.AddComponent<CharacterMovement>();
            player.AddComponent<Interaction>();
            door = new GameObject("Door") { tag = "Interact" };
            door.transform.position = new Vector3(0, 0, 2);
            door.AddComponent<Collider>();
            door.AddComponent<RotateTowardsb>().newRot = new Vector3(0, 90, 0);
            GameObject exit = new GameObject("Exit");
            exit.transform.position = new Vector3(0, 0, 8);
            // A trigger sphere of radius 0.5 around z 8, entered once the player's z passes 7.5.
            exit.AddComponent<Collider>().isTrigger = true;
            if (index == 2) {
                exit.AddComponent<gameEnd>().nextlevel = "Menu";
            }
            else if (index == 3) {
                exit.AddComponent<gameEnd1>().nextlevel = "Menu";
            }
            else {
                exit.AddComponent<gameEnd2>().nextlevel = "Menu";
            }
            props = new[] { new GameObject("Up"), new GameObject("Down"), new GameObject("Spin") };
            props[0].AddComponent<AutoRotateUp>();
            props[1].AddComponent<AutoRotateDown>();
            props[2].AddComponent<rotation>().y = 2;
            ball = new GameObject("Ball");
            ball.AddComponent<Rigidbody>().velocity = new Vector3(2, 0, 0);
            ball.AddComponent<AudioSource>();
            ball.AddComponent<ballSound>();
        }
        // Runs the new objects' Start; the result is dropped, so a load asked for in this frame
        // waits for the next Frame call.
        Frame();
    }

    private static void Print() {
        if (level == 1) {
            Console.WriteLine("menu: " + string.Join(", ", GUILayout.buttons));
            return;
        }
        Vector3 at = player.transform.position;
        RotateTowardsb swing = door.GetComponent<RotateTowardsb>();
        string spins = string.Join(" ", props.Select(p => p.transform.rotation.eulerAngles.y.ToString("F1")));
        Console.WriteLine($"{levels[level]}: player {at.x:F2} {at.y:F2} {at.z:F2} grounded {player.GetComponent<CharacterController>().isGrounded}"
            + $", door {door.transform.rotation.eulerAngles.y:F1} open {swing.opened}, props {spins}"
            + $", ball {ball.GetComponent<Rigidbody>().velocity.magnitude:F2} sound {ball.GetComponent<AudioSource>().isPlaying}");
    }
}
