/*
 * Checks the stage rules per build index by building a scene with Scenes.Build, driving frames
 * through Program.Step's input lines and reading objects back by name. Every test begins with
 * EngineLoop.Start, which destroys all objects, persistent ones too, and resets timeScale, the
 * quit flag and held keys, so no scene carries over between tests. Engine state is static and
 * shared, which is why the assembly attribute turns off parallel runs. A scene load or a Destroy
 * asked for during a frame only shows after that frame, so many tests run an extra frame before
 * asserting.
 */
using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test loads a scene fresh through the example's builder and runs the stand-in's frames with
/// the example's input lines.
/// </summary>
public class JobTests
{
    private static void Load(int index) => EngineLoop.Start(index, Scenes.Build);
    /// <summary>
    /// A line such as "10 LeftArrow" is ten frames with LeftArrow held. A line with no leading
    /// number is one frame, and an empty line is one frame with nothing held. The returned status
    /// string is not used here.
    /// </summary>
    private static string Run(string line) => Program.Step(line);
    private static Transform Player => GameObject.Find("player").transform;
    private static int Index => SceneManager.GetActiveScene().buildIndex;
    private static string Coins => GameObject.Find("NumOfCoin").GetComponent<Text>().text;
    private static bool Shown(string name) => GameObject.Find(name).GetComponent<Renderer>().enabled;
    /// <summary>
    /// This sets the world position. Moving Step this way also moves its child HighJumpZone, since
    /// a child's position follows its parent's.
    /// </summary>
    private static void Place(string name, float y, float z) => GameObject.Find(name).transform.position = new Vector3(0, y, z);

    [Theory]
    [InlineData(4, 0.02f)]
    [InlineData(6, 0.04f)]
    [InlineData(8, 0.025f)]
    [InlineData(7, 0.03f)]
    public void Walk_and_turn_by_index(int index, float step)
    {
        // Each forward frame moves the player by step along z; for example, index 4 gives 10 ×
        // 0.02 = 0.2 after ten frames.
        Load(index);
        Animator anime = Player.GetComponent<Animator>();
        Run("10 LeftArrow");
        Assert.Equal(10 * step, Player.position.z, 4);
        Assert.True(anime.GetBool("IsRun"));
        Assert.True(anime.GetBool("IsGround"));

        // Starting from 10 steps out, the six RightArrow frames together must bring z back by just
        // five steps.
        Run("RightArrow");
        Assert.Equal(-1, Player.forward.z, 4);
        Run("5 RightArrow");
        Assert.Equal(5 * step, Player.position.z, 4);
        // An empty line releases every key, which is expected to clear IsRun.
        Run("");
        Assert.False(anime.GetBool("IsRun"));

        Run("LeftArrow");
        Assert.Equal(1, Player.forward.z, 4);
    }

    [Theory]
    [InlineData(4, 0f, 7f)]
    [InlineData(5, 0f, 8f)]
    [InlineData(5, 0.5f, 10f)]
    [InlineData(5, 1.7f, 11f)]
    [InlineData(5, 2.0f, 12f)]
    [InlineData(5, 2.5f, 13f)]
    [InlineData(5, 3.5f, 16f)]
    [InlineData(5, 4.3f, 17f)]
    public void Jump_impulse_by_index_and_step_height(int index, float stepHeight, float impulse)
    {
        Load(index);
        if (stepHeight > 0)
        {
            // Step's box is 1.8 tall and centred, so y = stepHeight - 0.9 puts its top at
            // stepHeight. The child zone then sits at world y (stepHeight - 0.9) - stepHeight =
            // -0.9, and the step's y minus the zone's y is stepHeight again; for example, 1.1 -
            // (-0.9) = 2.0.
            Place("Step", stepHeight - 0.9f, 13);
            GameObject.Find("HighJumpZone").transform.localPosition = new Vector3(0, -stepHeight, -1);
            Place("player", 0, 12);
        }
        // The empty frame runs every Start first. The velocity is then read right after the
        // UpArrow frame.
        Run("");
        Run("UpArrow");
        Assert.Equal(impulse, Player.GetComponent<Rigidbody>().velocity.y, 3);
    }

    [Theory]
    [InlineData(8, 1.42f, true)]
    [InlineData(4, 1.42f, false)]
    [InlineData(4, 1.8f, true)]
    public void Walking_off_the_step_ends_the_round_past_the_index_fall_limit(int index, float stepTop, bool ends)
    {
        Load(index);
        // The step's top lands at stepTop. The player's collider bottom is at its position (centre
        // 0.25, half height 0.25), so y = stepTop stands it on top; it leaves the step once its
        // back passes the far edge at 13.6, after 0.2 of walking.
        Place("Step", stepTop - 0.9f, 13);
        Place("player", stepTop, 13.5f);
        // The player then drops to the ground top at 0, a fall of stepTop. A fall of 1.42 ends the
        // round on index 8 but not on index 4, while 1.8 ends it on index 4.
        Run("40 LeftArrow");
        Assert.Equal(ends, Shown("HightDeadText"));
        Assert.Equal(ends ? 0 : 1, Time.timeScale);
    }

    [Fact]
    public void Space_reloads_the_stage_only_while_time_is_frozen()
    {
        Load(7);
        GameObject player = GameObject.Find("player");
        // While time runs, Space must change nothing, so the same player object survives.
        Run("Space");
        Run("");
        Assert.Same(player, GameObject.Find("player"));

        // Setting timeScale to 0 directly reproduces the frozen state that an ended round leaves.
        Time.timeScale = 0;
        Run("Space");
        // The reload happens at the next frame's start. After it, the old player compares equal to
        // null through Object's ==. EngineLoop.Load leaves timeScale alone, so the expected 1 has
        // to be set by the scene's own code.
        Run("");
        Assert.True(player == null);
        Assert.Equal(7, Index);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void Coin_counter_shows_what_is_left_and_0_without_Coin1_and_JumpCoin1()
    {
        // Five coin objects are built: Coin1, Coin2 and JumpCoin1 to 3. The count stays 5 once
        // Coin1 is destroyed and falls to 0 only when JumpCoin1 is also gone. Each Run("2") gives
        // one frame for the end-of-frame destroy and one for the counter to update.
        Load(4);
        Run("");
        Assert.Equal("5", Coins);
        Object.Destroy(GameObject.Find("Coin1"));
        Run("2");
        Assert.Equal("5", Coins);
        Object.Destroy(GameObject.Find("JumpCoin1"));
        Run("2");
        Assert.Equal("0", Coins);
    }

    [Fact]
    public void Coin_rim_grows_near_the_player_a_touch_counts_and_a_second_ends_the_round()
    {
        Load(7);
        Place("player", 0, 1.7f);
        Run("");
        GameObject coin = GameObject.Find("Coin1");
        // The player at (0, 0, 1.7) is 0.3 along z and 0.25 along y from Coin1 at (0, 0.25, 2), a
        // distance of about 0.3905. The rim's x scale is therefore expected at 0.3905 × 7 - 1 ≈
        // 1.734.
        Assert.Equal(Mathf.Sqrt(0.3f * 0.3f + 0.25f * 0.25f) * 7 - 1, coin.transform.Find("Rim").localScale.x, 3);

        // At index 7's 0.03 a frame, ten frames carry the player 0.3 to z 2.0, into the coin. The
        // first touch takes the counter from 5 to 4 and leaves the coin fully opaque.
        Run("10 LeftArrow");
        Assert.Equal(1, coin.GetComponent<Renderer>().material.color.a);
        Assert.Equal("4", Coins);
        Assert.Equal(1, Time.timeScale);

        // Walking on, turning and coming back through the coin makes a second touch, which is
        // expected to end the round and freeze time.
        Run("10 LeftArrow");
        Run("RightArrow");
        Run("10 RightArrow");
        Assert.True(Shown("CoinDeadText"));
        Assert.Equal("3", Coins);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void Touching_a_Finish_object_ends_the_round_and_nothing_moves_after()
    {
        Load(7);
        GameObject.Find("Enemy").tag = "Finish";
        // With Enemy tagged Finish, the player's front at 5.4 reaches the enemy's near face at 5.8
        // within 15 frames of 0.03.
        Place("player", 0, 5.3f);
        Run("15 LeftArrow");
        Assert.True(Shown("EnemyDeadText") && Shown("ContunueText") && Shown("ContunueText2"));
        Assert.Equal(0, Time.timeScale);
        // Frames with timeScale 0 skip FixedUpdate and physics, and the test checks that Update
        // moves nothing either.
        float z = Player.position.z;
        Run("5 LeftArrow");
        Assert.Equal(z, Player.position.z);
    }

    [Fact]
    public void Reload_zone_arms_the_enemy_and_releases_the_ammo_in_a_chain()
    {
        Load(9);
        // IsDeath is set first so the test can see arming clear it.
        GameObject.Find("Enemy").GetComponent<Animator>().SetBool("IsDeath", true);
        // z 4.5 is inside EnemyReload, which spans 4.35 to 4.65.
        Place("player", 0, 4.5f);
        Run("3");
        Assert.Equal("Finish", GameObject.Find("Enemy").tag);
        Assert.False(GameObject.Find("Enemy").GetComponent<Animator>().GetBool("IsDeath"));
        // The body starts at alpha 0.1 from Scenes, so 0.8 shows that arming raised it.
        Assert.Equal(0.8f, GameObject.Find("AmmoSlimeBody").GetComponent<Renderer>().material.color.a);
        Assert.True(Shown("Ammo1"));
        Assert.Equal("AmmoAC", GameObject.Find("Ammo1").tag);

        // Ammo2 is still hidden after 23 frames in all and is shown by the 33rd, while Ammo3 is
        // released later still.
        Run("20");
        Assert.False(Shown("Ammo2"));
        Run("10");
        Assert.True(Shown("Ammo2"));
        Assert.False(Shown("Ammo3"));
    }

    [Theory]
    [InlineData(6, -0.02f, 0.01f)]
    [InlineData(8, 0.012f, -0.015f)]
    [InlineData(9, -0.02f, 0f)]
    [InlineData(5, 0f, 0f)]
    public void Ammo_flies_by_index(int index, float dz, float dy)
    {
        Load(index);
        Place("player", 0, 4.5f);
        // Two frames in the reload zone release Ammo1, and the next ten frames are measured. For
        // example, index 6 moves it by -0.2 in z and +0.1 in y, while index 5 leaves it still.
        Run("2");
        Vector3 start = GameObject.Find("Ammo1").transform.position;
        Run("10");
        Vector3 end = GameObject.Find("Ammo1").transform.position;
        Assert.Equal(10 * dz, end.z - start.z, 3);
        Assert.Equal(10 * dy, end.y - start.y, 3);
    }

    [Theory]
    [InlineData(9, true, true)]
    [InlineData(9, false, false)]
    [InlineData(8, false, true)]
    [InlineData(8, true, false)]
    public void Ammo_touched_facing_the_safe_way_is_destroyed_else_the_round_ends(int index, bool turned, bool destroyed)
    {
        Load(index);
        Place("player", 0, 4.5f);
        // RightArrow turns the player to face -z. The assertions make -z the safe facing on index
        // 9 and +z on index 8; a touch in the wrong facing leaves the ammo and shows AmmoDeadText.
        Run(turned ? "RightArrow" : "");
        Run("2");
        // At y 0.25 and z 4.5, the ammo's box lies inside the player's box.
        Place("Ammo1", 0.25f, 4.5f);
        Run("");
        Assert.Equal(destroyed, GameObject.Find("Ammo1") == null);
        Assert.Equal(!destroyed, Shown("AmmoDeadText"));
    }

    [Fact]
    public void Ammo_over_3_5_from_the_player_along_z_ends_the_round()
    {
        Load(5);
        Place("player", 0, 4.5f);
        Run("2");
        // The ammo is 8.1 - 4.5 = 3.6 from the player along z, just past the 3.5 limit.
        Place("Ammo1", 0.25f, 8.1f);
        Run("");
        Assert.True(Shown("AmmoDeadText2"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void Standing_on_the_jump_slime_activates_it_and_it_eats_the_jump_coins()
    {
        Load(5);
        // z 8 is inside JumpEnemyReload, which spans 7.7 to 8.3.
        Place("player", 0, 8);
        Run("2");
        float y = GameObject.Find("JumpCoin1").transform.position.y;
        Run("");
        Assert.True(Shown("JumpCoin1"));
        // From then on, each frame sinks the jump coins by 0.004.
        Assert.Equal(y - 0.004f, GameObject.Find("JumpCoin1").transform.position.y, 4);

        // The slime's world centre is group y -1.36 plus local 1.5 = 0.14, and its collider is 10
        // × 0.028 = 0.28 tall, so its top is at 0.28, where the player is set.
        Place("player", 0.28f, 9.5f);
        Run("3");
        GameObject slime = GameObject.Find("JumpEnemy");
        Assert.Equal("Finish", slime.tag);
        Assert.Equal(15, slime.transform.localScale.y);
        Assert.True(slime.GetComponent<Animator>().GetBool("EnemyAC"));
        Assert.Null(GameObject.Find("JumpCoin1"));
        // With all three jump coins eaten, 5 - 3 = 2 remain.
        Assert.Equal("2", Coins);
        Assert.Equal(1, Time.timeScale);
        float z = slime.transform.position.z;
        Run("10");
        // Ten frames move the active slime 0.1 toward -z.
        Assert.Equal(z - 0.1f, slime.transform.position.z, 3);
    }

    [Fact]
    public void A_jump_coin_reaching_the_inactive_slime_ends_the_round()
    {
        Load(5);
        Place("player", 0, 8);
        // JumpCoin1's bottom starts at 0.95 - 0.05 = 0.9, which is 0.62 above the slime's top at
        // 0.28. At 0.004 a frame that gap closes after about 155 frames, within the 160 run.
        Run("160");
        Assert.True(Shown("PointDeadText"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void The_active_slime_eats_points_it_meets_and_turns_at_its_wall()
    {
        Load(5);
        Place("player", 0.28f, 9.5f);
        Run("2");
        Place("player", 0, 7);
        // A Point-tagged trigger placed on the slime once it is active is expected to be gone
        // after one frame.
        GameObject point = new GameObject("Point") { tag = "Point" };
        point.AddComponent<Collider>().isTrigger = true;
        point.transform.position = GameObject.Find("JumpEnemy").transform.position;
        Run("");
        Assert.True(point == null);

        // The slime's near face starts at 9.2 and the far face of SlimeMoveWallR is at 8.75. At
        // 0.01 a frame that takes about 45 frames, so by the 53rd frame the slime has turned
        // toward +z.
        Run("50");
        float z = GameObject.Find("JumpEnemy").transform.position.z;
        Run("10");
        Assert.True(GameObject.Find("JumpEnemy").transform.position.z > z);
        Assert.Equal(1, Time.timeScale);
    }

    [Theory]
    [InlineData(3, 10)]
    [InlineData(9, 0)]
    [InlineData(5, 6)]
    public void Goal_loads_the_next_index(int index, int next)
    {
        Load(index);
        // The step's top at 1.8 carries the player into Goal, which spans y 1.8 to 2.3 and z 13.05
        // to 13.35. The second frame leaves room for the requested load to take effect.
        Place("player", 1.8f, 13.2f);
        Run("2");
        Assert.Equal(next, Index);
    }

    [Fact]
    public void Holding_R_loads_the_title_and_Escape_quits()
    {
        Load(6);
        // Holding R asks for the load, which happens at the next frame's start, hence the empty
        // line. Escape sets the quit flag within its own frame.
        Run("R");
        Run("");
        Assert.Equal(0, Index);
        Load(6);
        Run("Escape");
        Assert.True(Application.quitCalled);
    }

    [Fact]
    public void Title_menu_starts_helps_quits_and_logs_the_mouse()
    {
        Load(0);
        // Menu messages reach Menu before the frame runs, so the load they ask for happens at that
        // same frame's start and one Run is enough.
        Run("StartButton");
        Assert.Equal(10, Index);
        Load(0);
        Run("Help");
        Assert.Equal(1, Index);

        Load(0);
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        // Debug.Log writes to Console, so swapping Console.Out captures the message. The old
        // writer is put back before asserting.
        Console.SetOut(log);
        Run("OnMouseOver");
        Console.SetOut(console);
        Assert.Contains("onmouse", log.ToString());
        Run("Quit");
        Assert.True(Application.quitCalled);
    }

    [Fact]
    public void Opening_loads_index_4_when_the_video_stops_or_on_Space()
    {
        Load(10);
        // The player prepares for two frames, then its time grows by step each frame. After 45
        // frames the time is 43 × 0.02 = 0.86 of the one-second clip.
        Run("2");
        Assert.Equal(10, Index);
        Run("43");
        Assert.Equal(10, Index);
        // Step is a float widened to double, just under 0.02, so fifty additions stay below 1 and
        // the clip ends on the 51st, which is frame 53. The load then follows within these ten
        // frames.
        Run("10");
        Assert.Equal(4, Index);

        Load(10);
        // Space asks for the load, and the empty frame carries it out.
        Run("Space");
        Run("");
        Assert.Equal(4, Index);
    }

    [Fact]
    public void Sign_shows_its_text_near_the_player_and_holds_the_game_2_s_when_touched()
    {
        Load(1);
        // The sign's face is at z 0.99 and the player's front at 0.9, so the first frame leaves
        // SignText hidden.
        Place("player", 0, 0.8f);
        Run("");
        Assert.False(Shown("SignText"));
        Run("2 LeftArrow");
        Assert.True(Shown("SignText"));

        // Frames carry no clock of their own, so the two-second hold is measured with a wall-clock
        // Stopwatch around the frames that touch the sign.
        Stopwatch clock = Stopwatch.StartNew();
        Run("3 LeftArrow");
        Assert.True(clock.ElapsedMilliseconds >= 2000);
        Assert.Null(GameObject.Find("TutorialSign"));
    }

    [Fact]
    public void One_music_object_lives_on_across_scene_loads()
    {
        Load(0);
        Run("");
        MusicScript music = MusicScript.instance;
        // Help loads index 1 within its own frame, R asks for the title, and the empty frame loads
        // it. Each load builds a new Music object, yet only the first MusicScript may remain.
        Run("Help");
        Run("R");
        Run("");
        Assert.Equal(0, Index);
        Assert.Same(music, Assert.Single(Object.FindObjectsOfType<MusicScript>()));
        Assert.Same(music, MusicScript.instance);
    }
}
