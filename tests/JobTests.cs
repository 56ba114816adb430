using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test loads a scene fresh through the example's builder and runs the stand-in's frames with
/// the example's input lines.
/// </summary>
public class JobTests
{
    private static void Load(int index) => EngineLoop.Start(index, Scenes.Build);
    private static string Run(string line) => Program.Step(line);
    private static Transform Player => GameObject.Find("player").transform;

    [Theory]
    [InlineData(4, 0.02f)]
    [InlineData(6, 0.04f)]
    [InlineData(8, 0.025f)]
    [InlineData(7, 0.03f)]
    public void Walk_and_turn_by_index(int index, float step)
    {
        Load(index);
        Animator anime = Player.GetComponent<Animator>();
        Run("10 LeftArrow");
        Assert.Equal(10 * step, Player.position.z, 4);
        Assert.True(anime.GetBool("IsRun"));
        Assert.True(anime.GetBool("IsGround"));

        Run("RightArrow");
        Assert.Equal(-1, Player.forward.z, 4);
        Run("5 RightArrow");
        Assert.Equal(5 * step, Player.position.z, 4);
        Run("");
        Assert.False(anime.GetBool("IsRun"));

        Run("LeftArrow");
        Assert.Equal(1, Player.forward.z, 4);
    }
}
