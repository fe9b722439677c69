using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The tests share the engine's static Input and Time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    private SampleScene scene = new();
    private Rigidbody2D Rigid => scene.player.GetComponent<Rigidbody2D>();
    private object Value(string name) => scene.player.GetComponent<Animator>().values.GetValueOrDefault(name);

    [Fact]
    public void Running()
    {
        scene.Frame("right Ground");
        Assert.Equal((1f, 0f, 1f), (Rigid.velocity.x, scene.player.transform.eulerAngles.y, (float)Value("Magnitude")));
        scene.Frame("left Ground");
        Assert.Equal((-1f, -180f, 1f), (Rigid.velocity.x, scene.player.transform.eulerAngles.y, (float)Value("Magnitude")));
    }
}
