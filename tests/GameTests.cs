/*
 * Drives the game only through Example.Load and Example.Frame, then checks the scene name, the
 * player's velocity, the camera and the console output. The engine state is static and kept
 * between tests, so each test loads its own scene before it begins. Some tests redirect the
 * console so that sounds and logs can be read back as text.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The stand-in's state is static, so every test stays in this one class and they run one at a time.
public class GameTests
{
    /// <summary>
    /// This throws if the loaded scene has no Player, so use it only after GameScene_1 is loaded.
    /// </summary>
    private static Vector2 Velocity() => GameObject.Find("Player").GetComponent<Rigidbody2D>().velocity;

    private static StringWriter CaptureConsole()
    {
        var output = new StringWriter();
        // Output is not restored afterwards, and PlayOneShot and Debug.Log lines written through
        // Console land in this writer.
        Console.SetOut(output);
        return output;
    }

    [Fact]
    public void TitleClickStartsTheGameWithItsSound()
    {
        var output = CaptureConsole();
        Example.Load("TitleScene");
        Assert.StartsWith("TitleScene", Example.Frame(""));
        Assert.StartsWith("GameScene_1", Example.Frame("click"));
        Assert.Contains("start", output.ToString());
    }

    [Fact]
    public void RunPushesBoostsBrakesAndCapsSpeed()
    {
        var output = CaptureConsole();
        Example.Load("GameScene_1");
        Example.Frame("");
        // A plain frame leaves x at 0.004, which matches a force of 0.2 applied over one 0.02 s
        // AddForce step.
        Assert.Equal(0.004, Velocity().x, 5);
        Example.Frame("right");
        // Holding the right button adds 0.008 more than a plain frame does.
        Assert.Equal(0.012, Velocity().x, 5);
        Example.Frame("space");
        Assert.True(Velocity().x < 0);
        Assert.Contains("stop", output.ToString());

        GameObject.Find("Player").GetComponent<Rigidbody2D>().velocity = new Vector2(-200, 5);
        Example.Frame("");
        // A speed of -200 comes back as -120 after one frame, while y stays at 5.
        Assert.Equal(-120, Velocity().x, 3);
        Assert.Equal(5, Velocity().y, 5);

        // At twice the physics rate two frames share one step, and the push stays the same.
        Example.Load("GameScene_1");
        // This extra Update has no FixedUpdate, so the following frame sees two Updates for one
        // physics step.
        GameObject.Find("Player").SendMessage("Update");
        Example.Frame("");
        Assert.Equal(0.004, Velocity().x, 5);
    }

    [Fact]
    public void JumpsTwiceThenOnlyAfterTheFloor()
    {
        Example.Load("GameScene_1");
        Example.Frame("click");
        Example.Frame("click");
        Example.Frame("click");
        // Three clicks give only two jumps of 0.48 each.
        Assert.Equal(0.96, Velocity().y, 5);

        // Only the Floor refills the jumps, not a collision with anything else.
        var player = GameObject.Find("Player");
        player.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = GameObject.Find("Goal") });
        Example.Frame("click");
        Assert.Equal(0.96, Velocity().y, 5);
        Example.Frame("Floor");
        Example.Frame("click");
        // After the Floor touch, one more jump of 0.48 brings y to 1.44.
        Assert.Equal(1.44, Velocity().y, 5);
    }

    [Fact]
    public void JumpCountupGivesThreeJumps()
    {
        Example.Load("GameScene_1");
        Example.Frame("jumpCountup");
        for (var i = 0; i < 4; i++)
        {
            Example.Frame("click");
        }
        // After jumpCountup, four clicks produce three jumps of 0.48, not four.
        Assert.Equal(1.44, Velocity().y, 5);
    }

    [Fact]
    public void EnemyQuitsGimmickEndsAndGoalClears()
    {
        Example.Load("GameScene_1");
        // hasQuit is reset first, since an earlier test may have set it.
        Application.hasQuit = false;
        Example.Frame("Enemy");
        Assert.True(Application.hasQuit);
        // Frame still runs after the quit, and the GameOverScene that Gimmick loads has no
        // objects, so the state is only its name.
        Assert.Equal("GameOverScene", Example.Frame("Gimmick"));
        Example.Load("GameScene_1");
        Assert.Equal("ResultScene", Example.Frame("Goal"));
    }

    [Fact]
    public void CameraFollowsThePlayerAndKeepsItsDepth()
    {
        Example.Load("GameScene_1");
        Example.Frame("click");
        Example.Frame("");
        var before = GameObject.Find("Player").transform.position;
        Example.Frame("");
        var camera = GameObject.Find("Main Camera").transform.position;
        // A y above zero shows the jump has moved the player, so the check below is not just
        // comparing zeros.
        Assert.True(before.y > 0);
        // After a frame, the camera sits at the player's position from before that frame, with its
        // depth still at -10.
        Assert.Equal((before.x, before.y, -10f), (camera.x, camera.y, camera.z));
    }

    [Fact]
    public void ClearScreenReturnsToTitleOnClick()
    {
        Example.Load("ResultScene");
        Assert.Equal("ResultScene", Example.Frame(""));
        Assert.Equal("TitleScene", Example.Frame("click"));
        // The returning click rebuilds the title scene, so its StartButton exists again.
        Assert.NotNull(GameObject.Find("StartButton"));
    }
}
