/*
 * Drives a SampleScene with Frame lines and checks the player, the ground effector, the shelf, the
 * eagle and the camera after each step. Input and the scene list are static and shared, so the
 * assembly attribute stops tests from running in parallel. The helper properties read the scene's
 * current objects on every call, so they keep working after a scene reload.
 */
using UnityEngine;
using Xunit;

// The tests share the engine's static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so every test starts from a freshly built scene.
    /// </summary>
    private SampleScene scene = new();
    private Transform Player => scene.player.transform;
    private Rigidbody2D Rigid => scene.player.GetComponent<Rigidbody2D>();
    private float Offset => scene.ground.GetComponent<PlatformEffector2D>().rotationalOffset;
    /// <summary>
    /// Throws if the animator was never given a value under that name.
    /// </summary>
    private object Value(string name) => scene.player.GetComponent<Animator>().values[name];

    private void Frames(params string[] lines)
    {
        foreach (var line in lines) scene.Frame(line);
    }

    [Fact]
    public void Running()
    {
        Frames("left Ground");
        // Running left is expected to give velocity.x -1, facing -180 and a Magnitude of 1.
        Assert.Equal((-1f, -180f, 1f), (Rigid.velocity.x, Player.eulerAngles.y, (float)Value("Magnitude")));
        Frames("right Ground");
        Assert.Equal((1f, 0f, 1f), (Rigid.velocity.x, Player.eulerAngles.y, (float)Value("Magnitude")));
    }

    [Fact]
    public void Jumping()
    {
        Frames("right Ground", "right");
        // The second frame has no Ground contact, so horizontal speed is expected to drop to 0.
        Assert.Equal((0f, 1f), (Rigid.velocity.x, Rigid.gravityScale));
        Frames("Space");
        Assert.True(Rigid.velocity.y < 0);
        for (var frame = 0; frame < 23; frame++) Frames("Ground");
        Frames("Space Ground");
        Assert.Equal((false, 0f), (Value("Jumping"), Rigid.velocity.y));
        // In the "Space" frame, Update runs before the Ground Exit for that frame is sent.
        Frames("Ground", "Space");
        Assert.Equal((2f, true), (Rigid.velocity.y, Value("Jumping")));
    }

    [Fact]
    public void DroppingThroughPlatform()
    {
        Frames("W Shelf Ground", "S Shelf Ground");
        Assert.Equal(0f, Offset);
        Frames("Ground", "S Ground");
        Assert.Equal(180f, Offset);
        Frames("Space");
        Assert.Equal(0f, Offset);
    }

    [Fact]
    public void CarryingTheShelf()
    {
        var shelf = scene.shelf.transform;
        // The contact word "Shelf" is the child object, while the assertions check the shelf
        // object itself: parented to the player and turned 50 degrees.
        Frames("E Shelf");
        Assert.Equal((Player, 50f), (shelf.parent, shelf.eulerAngles.z));
        Frames("Q");
        Assert.Equal(("Object", 0f), (shelf.parent.name, shelf.eulerAngles.z));
    }

    [Fact]
    public void Climbing()
    {
        Frames("W Shelf");
        Assert.Equal((true, 0f), (Value("Climbing"), Rigid.gravityScale));
        var y = Player.position.y;
        Frames("W Shelf Ground");
        // Exact float equality means the player rose by exactly Time.deltaTime in one frame.
        Assert.Equal(y + Time.deltaTime, Player.position.y);
        Frames("Ground");
        Assert.Equal((false, 1f), (Value("Climbing"), Rigid.gravityScale));
    }

    [Fact]
    public void Dying()
    {
        foreach (var thing in new[] { "Death", "eagle" })
        {
            Frames("right Ground");
            // Death and the eagle each trigger a reload. Player then reads the new player, which
            // is back at the origin.
            Assert.StartsWith("loaded SampleScene", scene.Frame(thing));
            Assert.Equal(new Vector3(), Player.position);
        }
    }

    [Fact]
    public void EagleChases()
    {
        foreach (var x in new[] { 3f, -3f })
        {
            scene.eagle.transform.position = new Vector3(x, 1);
            Frames("Ground", "Ground");
            var velocity = scene.eagle.GetComponent<Rigidbody2D>().velocity;
            Assert.Equal(x > 0 ? 0f : -180f, scene.eagle.transform.eulerAngles.y);
            // The eagle is expected to move toward the player: velocity.x has the sign opposite to
            // its x offset, with a speed below 1.
            Assert.True(velocity.magnitude < 1 && velocity.x * x < 0);
        }
    }

    [Fact]
    public void CameraFollows()
    {
        var start = new Vector3(5, 5, -10);
        scene.camera.transform.position = start;
        // An offset of (0.9, 0.4) from the camera is expected to leave the camera still.
        Player.position = new Vector3(5.9f, 5.4f);
        Frames("Ground");
        Assert.Equal(start, scene.camera.transform.position);
        foreach (var to in new Vector3[] { new(2, 0), new(-2, 0), new(0, 1), new(0, -1) })
        {
            scene.camera.transform.position = start;
            Player.position = new Vector3(5 + to.x, 5 + to.y);
            Frames("Ground");
            var moved = scene.camera.transform.position - start;
            // Each move must point along its offset, which means a positive dot product, and must
            // leave z unchanged.
            Assert.True(moved.x * to.x + moved.y * to.y > 0 && moved.z == 0);
        }
    }
}
