// The start: plays the engine's part for the scripts, one frame an input line.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// Each input line is one frame, and its report is printed right away. The loop ends when standard
// input is closed and ReadLine returns null.
var scene = new SampleScene();
string line;
while ((line = Console.ReadLine()) != null)
    Console.WriteLine(scene.Frame(line));

/// <summary>
/// Builds the scene and steps it one frame at a time, standing in for the engine's main loop,
/// physics and contact detection.
/// </summary>
public class SampleScene
{
    public GameObject player, ground, shelf, eagle, camera;
    private int frame;
    /// <summary>
    /// Holds the contact names sent to the player in the previous frame. Comparing it with the
    /// current frame tells which contacts Enter, Stay or Exit.
    /// </summary>
    private List<string> touched;

    public SampleScene()
    {
        // Input is static, so this clears keys held by an earlier SampleScene. The first frame's
        // keys then count as newly pressed. Build does not clear it, so held keys carry over a
        // scene reload.
        Input.held = new();
        Build();
    }

    private void Build()
    {
        // The scene list is static, so replacing it drops every object from an earlier build. Each
        // new GameObject adds itself to the list.
        GameObject.scene = new();
        // After a rebuild, contacts start over, so they get a fresh Enter.
        touched = new();
        player = new GameObject("Player");
        var script = player.AddComponent<Player>();
        script.rigid = player.AddComponent<Rigidbody2D>();
        script.moveAnimator = player.AddComponent<Animator>();
        ground = new GameObject("Ground", "Ground");
        ground.AddComponent<PlatformEffector2D>();
        ground.AddComponent<Platform>();
        // Find is case-sensitive, so the input word "Shelf" finds the child made two lines below,
        // not this "shelf" object, which hangs under "Object".
        shelf = new GameObject("shelf");
        shelf.transform.parent = new GameObject("Object").transform;
        new GameObject("Shelf").transform.parent = shelf.transform;
        eagle = new GameObject("eagle");
        // Zero gravity scale leaves the eagle untouched by the gravity step in Frame.
        eagle.AddComponent<Rigidbody2D>().gravityScale = 0;
        eagle.AddComponent<Eagle>().target = player.transform;
        eagle.transform.position = new Vector3(3, 1);
        new GameObject("Death", "Death");
        camera = new GameObject("Main Camera");
        camera.AddComponent<CameraTracing>().target = player.transform;
        // Start is sent only once every object exists, so a Start method can look up any other
        // object.
        Send("Start");
    }

    /// <summary>
    /// Sends the message to a copy of the list, so an object created by a handler does not change
    /// the list being walked.
    /// </summary>
    private void Send(string message) => GameObject.scene.ToList().ForEach(g => g.SendMessage(message, null));

    public string Frame(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // If both "left" and "right" are given, "left" wins and the axis is -1.
        Input.horizontal = words.Contains("left") ? -1 : words.Contains("right") ? 1 : 0;
        var keys = Enum.GetValues<KeyCode>().Where(k => words.Contains(k.ToString())).ToHashSet();
        // Down keys are those held now but not in the last frame. For example, "Space" followed by
        // "Space" gives Space down only in the first frame.
        Input.down = keys.Except(Input.held).ToHashSet();
        Input.held = keys;
        // Update runs before gravity and before this frame's contacts are sent, so scripts still
        // see the previous frame's contacts.
        Send("Update");

        foreach (var body in GameObject.scene.Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b != null))
        {
            // With gravity scale 1, each frame lowers velocity.y by 9.81 × 0.02 = 0.1962.
            body.velocity += new Vector2(0, -9.81f * body.gravityScale * Time.deltaTime);
            // The word "Ground" acts as a floor for the player only. It stops a fall but keeps
            // upward velocity.
            if (body.gameObject == player && words.Contains("Ground") && body.velocity.y < 0)
                body.velocity = new Vector2(body.velocity.x, 0);
            body.transform.position += (Vector3)body.velocity * Time.deltaTime;
        }

        var now = words.Where(w => w is "Ground" or "Shelf" or "Death" or "eagle").ToList();
        // A name in both sets gets Stay, a new name gets Enter and then Stay in the same frame,
        // and a name missing from this frame gets Exit.
        foreach (var name in now.Union(touched))
        {
            var other = GameObject.Find(name);
            var kind = name == "Ground" ? "Collision" : "Trigger";
            object contact = name == "Ground" ? new Collision2D { transform = other.transform } : new Collider2D { gameObject = other };
            if (!touched.Contains(name)) player.SendMessage($"On{kind}Enter2D", contact);
            player.SendMessage(now.Contains(name) ? $"On{kind}Stay2D" : $"On{kind}Exit2D", contact);
        }
        touched = now;

        // A scene load requested during this frame is carried out only at its end. The report then
        // describes the rebuilt scene, while the frame count keeps going.
        var loaded = SceneManager.requested == null ? "" : $"loaded {SceneManager.requested}\n";
        if (SceneManager.requested != null) Build();
        SceneManager.requested = null;
        var p = player.transform;
        var rigid = player.GetComponent<Rigidbody2D>();
        return loaded + $"{++frame} player {p.position} velocity {(Vector3)rigid.velocity} facing {p.eulerAngles.y} "
            + string.Join(" ", player.GetComponent<Animator>().values) + $" gravity {rigid.gravityScale} carries "
            + string.Join(" ", Enumerable.Range(0, p.childCount).Select(i => p.GetChild(i).name))
            + $" offset {ground.GetComponent<PlatformEffector2D>().rotationalOffset} eagle {eagle.transform.position}"
            + $" velocity {(Vector3)eagle.GetComponent<Rigidbody2D>().velocity} camera {camera.transform.position}";
    }
}
