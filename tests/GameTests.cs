using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    const string Scale = " scale (1.00, 1.00, 1.00)";

    static string[] Frames(string line)
    {
        Game.Run(line);
        // RemoveEmptyEntries drops the entry after the final newline, so index 0 is the scene
        // name.
        return Game.Print().Split('\n', StringSplitOptions.RemoveEmptyEntries);
    }

    static float TokoX => GameObject.Find("TOKO").transform.position.x;

    // Runs frames with the keys until TOKO jumps (a transition or the wrap) or the scene changes.
    static string[] Cross(string keys)
    {
        for (int frame = 0; frame < 3000; frame++)
        {
            float x = TokoX;
            var lines = Frames(keys + " 1");
            // The scene check comes first, so TokoX is not read once TOKO's scene is gone and Find
            // returns null. A move over one unit counts as a jump: running covers 3 units in 12
            // frames, 0.25 a frame.
            if (SceneManager.activeScene != "GameScene" || Math.Abs(TokoX - x) > 1) return lines;
        }
        // 3000 frames is 50 seconds at the fixed deltaTime of 1/60.
        throw new Exception("TOKO never crossed an edge");
    }

    // Walks left over the edge from stage 0 to stage 9.
    static void ReachStageNine()
    {
        Game.Load();
        for (int stage = 1; stage <= 9; stage++)
        {
            var lines = Cross("left");
            Assert.StartsWith("TOKO (-10.00, 0.30, 0.00)", lines[2]);
            Assert.Equal($"Exit{stage}(Clone) (3.00, 4.50, 0.00)" + Scale, lines[4]);
        }
    }

    // Walks until the clear screen opens; returns TOKO's last x before the goal band.
    static float WalkToGoal(string keys)
    {
        float x = 0;
        // The step runs after x is read, so the result is TOKO's x before the frame that loaded
        // ClearScene.
        for (int frame = 0; frame < 3000 && SceneManager.activeScene == "GameScene"; frame++, Frames(keys + " 1"))
        {
            x = TokoX;
        }
        return x;
    }

    [Fact]
    public void ArrowsWalkAndSpaceRunsFacingTheWayMoved()
    {
        Game.Load();
        foreach (var (keys, toko) in new[] {
            ("right 60", "(-5.00, 0.30, 0.00) scale (6.00, 6.00, 0.00) walkTrigger=true speed=0.62"),
            ("right+space 12", "(-2.00, 0.30, 0.00) scale (6.00, 6.00, 0.00) walkTrigger=true speed=1.88"),
            ("left 60", "(-7.00, 0.30, 0.00) scale (-6.00, 6.00, 0.00) walkTrigger=true speed=0.62"),
            ("left+space 12", "(-10.00, 0.30, 0.00) scale (-6.00, 6.00, 0.00) walkTrigger=true speed=1.88"),
            ("none 1", "(-10.00, 0.30, 0.00) scale (-6.00, 6.00, 0.00) walkTrigger=false speed=0.62") })
        {
            // Walking covers 5 units in 60 frames and running 3 in 12; facing left flips the x
            // scale, and after "none" the speed stays 0.62.
            Assert.Equal("TOKO " + toko, Frames(keys)[2]);
        }
    }

    [Fact]
    public void TheCameraFollowsTokosXAtHeightOne()
    {
        Game.Load();
        Assert.Equal("Main Camera (-5.00, 1.00, -10.00)" + Scale, Frames("right 60")[3]);
    }

    [Fact]
    public void TheRightEdgeMovesStageZeroOnThenOnOrBackToZero()
    {
        Game.Load();
        int stage = 0;
        for (int crossing = 0; crossing < 6; crossing++)
        {
            var lines = Cross("right+space");
            Assert.StartsWith("TOKO (-10.00, 0.30, 0.00)", lines[2]);
            // The character after "Exit" is the stage digit, 0 to 9.
            int next = lines[4][4] - '0';
            Assert.True(next == stage + 1 || (stage > 0 && next == 0), $"stage {stage} went to {next}");
            Assert.Equal($"Exit{next}(Clone) (3.00, 4.50, 0.00)" + Scale, lines[4]);
            stage = next;
        }
    }

    [Fact]
    public void EachTransitionReplacesTheSceneryWithOneKind()
    {
        Game.Load();
        const string hs = @"hs\(Clone\) \({0}\.00, 1\.90, 0\.00\) scale \(1\.00, 1\.00, 1\.00\)";
        string props = string.Format(hs, 20) + "\n" + string.Format(hs, 40) + "\n";
        // Scenery is empty, one Poster clone at x 10 plus its digit (Poster3 at 13) flipped in x
        // or y, hs clones at 20, 40 and 60, or hs at 20 and 40 with BG at 60.
        string kinds = @"^(|Poster(\d)\(Clone\) \(1\2\.00, 2\.00, 0\.00\) scale \((-1\.00, 1|1\.00, -1)\.00, 0\.00\)|"
            + props + string.Format(hs, 60) + "|" + props + string.Format(hs, 60).Replace("hs", "BG") + ")$";
        // Eight crossings stay below stage 9, where the right edge no longer moves on.
        for (int crossing = 0; crossing < 8; crossing++)
        {
            var lines = Cross("right+space");
            string scenery = string.Join("\n", lines[5..]);
            Assert.Matches(kinds, scenery);
            if (lines[4].StartsWith("Exit0")) Assert.DoesNotContain("BG", scenery);
        }
    }

    [Fact]
    public void AtStageNineTheRightEdgeIsPassedAndTheGoalBandOpensTheClearScreen()
    {
        ReachStageNine();
        Assert.InRange(WalkToGoal("right"), 151.9f, 152f);
        Assert.Equal(new[] { "ClearScene", "ClearDirector (0.00, 0.00, 0.00)" + Scale }, Frames("none 5"));
    }

    [Fact]
    public void AtStageNineTheLeftEdgeWrapsTo164AndAClickOnTheClearScreenRestartsAtStageZero()
    {
        ReachStageNine();
        Assert.StartsWith("TOKO (164.00, 0.30, 0.00)", Cross("left+space")[2]);
        Assert.InRange(WalkToGoal("left"), 156f, 156.1f);
        var lines = Frames("click 1");
        // The scene loads at the end of the frame, so no behaviour has run yet: TOKO shows the
        // animator's default speed and no bools, and only three objects follow the scene name.
        Assert.Equal(new[] { "GameScene", "POSUTAR (0.00, 0.00, 0.00)" + Scale, "TOKO (-10.00, 0.30, 0.00)" + Scale + " speed=1.00" },
            lines[..3]);
        Assert.Equal(4, lines.Length);
        Assert.StartsWith("Exit1(Clone)", Cross("right+space")[4]);
    }
}
