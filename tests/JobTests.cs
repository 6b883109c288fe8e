/*
 * xUnit tests that build the example's scene with one of the three player scripts, drive it
 * through Program.Feed the way the console program does, and check positions, velocities, bar
 * values and widths, and the controller's answers. Each input line clears the held keys and
 * contacts, so one Feed describes all of its frames. The stub engine runs its physics step before
 * any Update, so a force a script sets in a frame moves the body only from the next frame on, and
 * several expected numbers show this.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Each test builds the example's scene and feeds it lines of input as the example does.</summary>
public class JobTests
{
    static controller Start(string script)
    {
        Program.Build(script);
        Program.Feed("");
        return Program.Controller;
    }

    static Vector3 Position(string name) => GameObject.Find(name).transform.position;
    static Vector2 Velocity() => Program.player.GetComponent<Rigidbody2D>().velocity;

    [Fact]
    public void Joystick_steers_by_touch_mouse_or_keys()
    {
        var c = Start("testerHead");
        // The base is at screen (130, 150); 70 px is 1.17 world units, capped at 1.16.
        Program.Feed("touch=600,150 touch=200,150 touch=130,165");
        Assert.Equal(-3.33f, Position("handle").x, 2);
        Assert.Equal(-90, GameObject.Find("handle").transform.parent.localEulerAngles.z, 3);
        Assert.Equal(new Vector3(1, 0, MathF.Pow(4.64f, 1.5f)), c.GetUserInput());
        Program.Feed("mouse=130,165");
        Assert.Equal(new Vector3(0, 1, 1), c.GetUserInput());
        Program.Feed("W D touch=130,400");
        Assert.Equal(new Vector3(1, 1, 10), c.GetUserInput());
        // With W and D held, the input reads (1, 1, 10) and the handle sits one unit right of and
        // above the base at (-4.5, -2.5), even though a touch is present.
        Assert.Equal(new Vector3(-3.5f, -1.5f, 0), Position("handle"));
    }

    [Fact]
    public void Buttons_answer_a_touch_within_one_unit_or_their_key()
    {
        var c = Start("testerHead");
        // Button1 at world (5, -3.5) is screen (700, 90); (700, 100) maps to (5, -3.33), 0.17
        // away, so it is down, while (700, 150) maps to (5, -2.5), exactly one unit away, which no
        // longer counts.
        Program.Feed("touch=700,100");
        Assert.True(c.Button1_down());
        Assert.False(c.Button2_down());
        Program.Feed("touch=700,150");
        Assert.False(c.Button1_down());
        Program.Feed("Space");
        Assert.True(c.Button2_down());
    }

    [Theory]
    [InlineData("hp")]
    [InlineData("pow")]
    public void Bars_ease_cap_refuse_and_draw(string bar)
    {
        var c = Start("testerHead");
        Func<float, float, bool> set = bar == "hp" ? c.SetHealth : c.SetPower;
        Func<float> get = bar == "hp" ? c.GetHealth : c.GetPower;
        Func<float, bool> setMax = bar == "hp" ? c.SetHealth_max : c.SetPower_max;
        // From 100, a drop of 100 is refused and a drop of 60 is accepted; once the 60 is taken, a
        // further 41 is refused.
        Assert.False(set(-100, 0));
        Assert.True(set(-60, 0));
        Assert.False(set(-41, 0));
        // One frame moves the value only from 100 to 98; 600 frames reach 40, and the bar's width
        // matches it.
        Program.Feed("");
        Assert.Equal(98, get(), 3);
        Program.Feed("600");
        Assert.Equal(40, get(), 2);
        Assert.Equal(get(), Program.Width(bar));
        // Adding 100 to 40 stops at the maximum of 100; raising the maximum by 10 lets the value
        // reach 110 and widens the background bar to 112.
        Assert.True(set(100, 0));
        Program.Feed("600");
        Assert.Equal(100, get());
        Assert.True(setMax(10));
        Program.Feed("600");
        Assert.Equal(110, get(), 2);
        Assert.Equal(112, Program.Width(bar == "hp" ? "backGround_h" : "backGround_p"));
    }

    [Fact]
    public void Controller_follows_past_the_dead_zone_resets_and_tells_death()
    {
        var c = Start("testerHead");
        // Twenty frames of D leave the camera at 0; sixty more move it past 1, with the background
        // at 15 plus 0.7 of the camera's x.
        Program.Feed("20 D");
        Assert.Equal(0, Position("Main Camera").x);
        Program.Feed("60 D");
        float x = Position("Main Camera").x;
        Assert.True(x > 1);
        Assert.Equal(15 + 0.7f * x, c.transform.Find("background").position.x, 3);
        c.SetDie();
        Assert.Equal(new Vector3(0, 0, -10), Position("Main Camera"));
        Assert.Equal(new Vector3(15, 3, 10), c.transform.Find("background").position);
        Assert.True(c.GetState());
        c.SetHealth_max(-99.9995f);
        Program.Feed("600");
        Assert.False(c.GetState());
    }

    [Fact]
    public void HeadMain_pushes_jumps_once_thrusts_and_respawns()
    {
        var c = Start("headMain");
        var force = Program.player.GetComponent<ConstantForce2D>();
        // On the ground, D and W set the constant force to (500/60, 150/60); in the air, D alone
        // gives 50/60.
        Program.Feed("D W on=ground");
        Assert.Equal(500 / 60f, force.force.x, 4);
        Assert.Equal(150 / 60f, force.force.y, 4);
        Program.Feed("D");
        Assert.Equal(50 / 60f, force.force.x, 4);
        float vy = Velocity().y;
        Program.Feed("2 Space");
        Assert.Equal(vy + 5, Velocity().y, 4);
        Program.Feed("on=ground");
        Program.Feed("60 Space");
        Assert.Equal(vy + 5, Velocity().y, 4);
        Program.Feed("10 Space");
        Assert.Equal(vy + 10, Velocity().y, 4);
        Program.Feed("70 Space");
        Assert.Equal(vy + 10, Velocity().y, 4);
        // Of 60 frames with J held, 59 physics steps follow a thrust, and each adds 1/6 to the
        // vertical velocity.
        Program.Feed("60 J");
        Assert.Equal(vy + 10 + 59 / 6f, Velocity().y, 4);
        Program.Feed("600 J");
        Assert.InRange(c.GetPower(), 0.01f, 2);
        vy = Velocity().y;
        // Once drained, regeneration buys about one thrust in five frames.
        Program.Feed("60 J");
        Assert.InRange(Velocity().y - vy, 1.5f, 2.5f);
        Program.Feed("on=dieGround");
        Assert.Equal(new Vector3(-1, -2, 0), Position("1"));
        Assert.Equal(0, Position("Main Camera").x);
    }

    [Fact]
    public void MainControler_pushes_faces_jumps_late_and_thrusts()
    {
        Start("mainControler");
        var animator = Program.player.GetComponent<Animator>();
        Program.Feed("D on=ground");
        Assert.Equal(500 / 60f, Program.player.GetComponent<ConstantForce2D>().force.x, 4);
        Assert.Equal(500 / 60f, (float)animator.parameters["speed"], 4);
        Program.Feed("2 D");
        Assert.Equal(180, Program.player.transform.eulerAngles.y);
        Program.Feed("");
        Program.player.GetComponent<Rigidbody2D>().velocity = new Vector2();
        Program.Feed("");
        Assert.Equal(180, Program.player.transform.eulerAngles.y);
        Program.Feed("60 A on=ground");
        Assert.Equal(0, Program.player.transform.eulerAngles.y);
        Program.Feed("Space on=ground");
        Assert.True((bool)animator.parameters["jump"]);
        // After Space on the ground the jump waits: 31 frames leave the vertical velocity at 0,
        // and 5 more bring it to 350/60, which then holds because the stub body has no gravity.
        Program.Feed("31");
        Assert.Equal(0, Velocity().y);
        Program.Feed("5");
        Assert.Equal(350 / 60f, Velocity().y, 4);
        // Two frames of J give one physics step of 10/60.
        Program.Feed("2 J");
        Assert.Equal(360 / 60f, Velocity().y, 4);
    }

    [Fact]
    public void TesterHead_translates_logs_buttons_and_drives_bars()
    {
        var c = Start("testerHead");
        var output = new StringWriter();
        // The stub's Debug.Log writes to Console, so the buttons' log lines land in this writer.
        Console.SetOut(output);
        Program.Feed("60 touch=200,150");
        Assert.Equal(4, Position("1").x, 2);
        Program.Feed("J Space");
        Assert.Equal("b1 down\nb2 down\n", output.ToString().Replace("\r", ""));
        Program.Feed("Q");
        Assert.Equal(99.5f, c.GetHealth_max());
        Program.Feed("R LeftShift");
        Assert.Equal(149.5f, c.GetHealth_max());
        Program.Feed("S");
        Program.Feed("");
        Assert.True(c.GetPower() < 100);
    }

    [Fact]
    public void Platforms_step_in_the_trigger_pause_at_an_end_and_carry_the_player()
    {
        Start("testerHead");
        // Outside the trigger the platforms stay put; two frames inside it move gm-1 right by 5/60
        // and gm-2 left by the same.
        Program.Feed("10");
        Assert.Equal(35, Position("gm-1").x);
        Program.Feed("2 on=trigger");
        Assert.Equal(35 + 5 / 60f, Position("gm-1").x, 4);
        Assert.Equal(59.5f - 5 / 60f, Position("gm-2").x, 4);
        Program.Feed("on=trigger on=gm-1");
        Assert.Equal(-1 + 5 / 60f, Position("1").x, 4);
        // gm-1 stops at 39.999, stays there through 170 more frames, and within 20 after that
        // heads back.
        Program.Feed("70 on=trigger");
        Assert.Equal(new Vector3(39.999f, -5, 0), Position("gm-1"));
        Program.Feed("170 on=trigger");
        Assert.Equal(39.999f, Position("gm-1").x);
        Program.Feed("20 on=trigger");
        Assert.True(Position("gm-1").x < 39.9f);
    }
}
