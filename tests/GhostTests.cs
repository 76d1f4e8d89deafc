/*
 * Plays the ghost struggles of the intro and of level 1 through Host's clicks, drags, keys and
 * waits, and checks Manager.playerstate, the clips on the stage and the transforms. Swipe turns an
 * arrow clip's symbol into a drag, and Win clears whichever struggle is live. HeriStruggle walks
 * through Heri in the attic until the wanted kind is drawn. Caught checks that a catch has
 * happened and then wins it.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GhostTests : Play
{
    static float X => Tagged("playerspot").transform.position.x;
    static Transform Figure => Tagged("playerfigure").transform;
    /// <summary>
    /// Single throws unless exactly one object with that tag has that name.
    /// </summary>
    static GameObject Named(string tag, string name) => GameObject.FindGameObjectsWithTag(tag).Single(g => g.name == name);


    // A drag on the arrow's half of the screen, the way its symbol points (L_Up: left half, upward).
    static void Swipe(string symbol)
    {
        // Left-half arrows drag from x 320 and right-half ones from x 960, always starting at y
        // 400. A symbol ending in none of Left, Right or Up is taken as Down, so R_Down drags from
        // (960,400) to (960,500).
        float x = symbol.StartsWith("L_") ? 320 : 960, dx = 0, dy = 0;
        if (symbol.EndsWith("Left")) dx = -100; else if (symbol.EndsWith("Right")) dx = 100;
        else if (symbol.EndsWith("Up")) dy = -100; else dy = 100;
        Host.Drag(x, 400, x + dx, 400 + dy);
    }

    // Clears the three arrows as they come, or alternates A and D, whichever struggle was drawn.
    static void Win()
    {
        // Presses up to 20 A–D pairs and stops as soon as the state leaves repeat; an arrow
        // struggle skips this loop.
        for (int i = 0; i < 20 && Manager.playerstate == "repeat"; i++) { Host.Key(KeyCode.A); Host.Key(KeyCode.D); }
        for (int n = 0; n < 3 && Manager.playerstate == "arrow"; n++)
        {
            // Waits up to 3 s for each box to appear; if it never does, Host.Clip gives null and
            // reading symbol throws.
            for (int t = 0; t < 30 && Host.Clip("orderbox" + n) == null; t++) Host.Wait(0.1f);
            Swipe(Host.Clip("orderbox" + n).symbol);
        }
    }

    static void Caught(string ghost)
    {
        // The catch must already have started: the state is a struggle and the figure sits exactly
        // on the ghost.
        Assert.Contains(Manager.playerstate, new[] { "arrow", "repeat" });
        Assert.Equal(Figure.position, Tagged(ghost).transform.position);
        Win();
        Host.Wait(2);
        Assert.Equal("freeact", Manager.playerstate);
    }

    // In the attic, walks into Heri's box (back and forth through it) until the wanted struggle is drawn.
    static void HeriStruggle(string wanted)
    {
        Tagged("playerspot").SendMessage("developmove", Named("path", "path_int_ghostattic"));
        var key = KeyCode.A;
        // Each try holds the key for up to 6 s until a struggle starts. A struggle of the wrong
        // kind is won, then the same key is held for up to 3 s until X leaves the band of 0.8
        // around −2.5, and the next try walks the other way.
        for (int i = 0; i < 30; i++)
        {
            Host.Down(key);
            for (int t = 0; t < 60 && Manager.playerstate == "freeact"; t++) Host.Wait(0.1f);
            Host.Up(key);
            // Returns with the wanted struggle still live, for the caller to win or lose.
            if (Manager.playerstate == wanted) return;
            Win();
            Host.Wait(2);
            Host.Down(key);
            for (int t = 0; t < 30 && Math.Abs(X + 2.5f) < 0.8f; t++) Host.Wait(0.1f);
            Host.Up(key);
            key = key == KeyCode.A ? KeyCode.D : KeyCode.A;
        }
        Assert.Fail("no " + wanted + " struggle drawn");
    }

    [Fact]
    public void New_game_greys_zero_and_hard_on_pc_and_easy_yes_starts_the_intro_tutorial()
    {
        Start(0);
        Host.Wait(5);
        Host.Click("frame_newgame");
        Host.Click("frame_zero");
        Host.Click("frame_hard");
        // Zero and hard bring up no confirmation. Easy does, and no closes it without writing
        // difficult.
        Assert.Null(Host.Clip("text_yesbutton"));
        Host.Click("frame_easy");
        Host.Click("text_nobutton");
        Assert.Null(Host.Clip("text_yesbutton"));
        Assert.False(PlayerPrefs.HasKey("difficult"));
        Host.Click("frame_easy");
        Host.Click("text_yesbutton");
        // Easy is stored as 1, and the title and difficulty frames give way to the tutorial clip.
        Assert.Equal(1, PlayerPrefs.GetInt("difficult"));
        Assert.Null(Host.Clip("frame_easy"));
        Assert.Null(Host.Clip("gametitle"));
        Assert.NotNull(Host.Clip("tutoclip"));
    }

    [Fact]
    public void Intro_arrows_cleared_by_drags_fade_out_and_load_the_game_and_a_missed_one_brings_the_tutorial_back()
    {
        Start(0);
        Host.Wait(5);
        Host.Click("frame_newgame");
        Host.Click("frame_easy");
        Host.Click("text_yesbutton");
        Host.Click("tutoclip");
        Host.Wait(0.5f);
        var first = Host.Clip("orderbox0").symbol;
        // Swapping the L_/R_ prefix keeps the direction but drags on the wrong half, so the box
        // stays. After 5 s the bad sound plays, the boxes clear and the tutorial returns.
        Swipe((first.StartsWith("L_") ? "R_" : "L_") + first.Substring(2));
        Assert.NotNull(Host.Clip("orderbox0"));
        Host.Wait(5);
        Assert.Contains("[sound] arrowbad", log);
        Assert.NotNull(Host.Clip("tutoclip"));
        Assert.Null(Host.Clip("orderbox0"));

        Host.Click("tutoclip");
        for (int n = 0; n < 3; n++)
        {
            for (int t = 0; t < 30 && Host.Clip("orderbox" + n) == null; t++) Host.Wait(0.1f);
            Swipe(Host.Clip("orderbox" + n).symbol);
            if (n > 0) continue;
            Assert.Null(Host.Clip("orderbox1"));   // every way swiped at the next box before it shows clears nothing
            foreach (var way in new[] { "L_Left", "L_Up", "L_Right", "L_Down", "R_Left", "R_Up", "R_Right", "R_Down" })
                Tagged("swipepad").GetComponent<swipepad>().ui_struggle.SendMessage("swipe", way);
        }
        // The fade comes after the third box, and level 1 is loaded 2.5 s later.
        Assert.NotNull(Host.Clip("blackin"));
        Host.Wait(2.5f);
        Assert.Equal(1, Host.level);
        NoException();
    }

    [Fact]
    public void Struggles_are_won_by_drags_or_alternating_keys_with_the_ghost_at_the_player_escaping_into_the_dark()
    {
        Start(1);
        Host.Wait(0.5f);
        var colour = Tagged("heri").transform.FindChild("body").renderer.material.GetColor("_Color");
        foreach (var kind in new[] { "arrow", "repeat" })
        {
            HeriStruggle(kind);
            var heri = Tagged("heri").transform;
            Assert.Equal(colour, heri.FindChild("body").renderer.material.GetColor("_Color"));   // each catch in her own colour
            // At the catch, Heri sits exactly on the figure and faces the same way.
            Assert.Equal(Figure.position, heri.position);
            Assert.Equal(Figure.eulerAngles.y, heri.eulerAngles.y);
            // A yaw under 160 is read as facing right, which puts the struggle camera at −0.8
            // locally, otherwise at +0.8; this is checked to 3 places after a 0.1 s wait.
            bool right = Figure.eulerAngles.y < 160;
            Host.Wait(0.1f);
            Assert.Equal(right ? -0.8f : 0.8f, heri.FindChild("strugglecamera").localPosition.x, 3);
            Win();
            // Winning leads first to escape, with Heri's escape_front playing, then to freeact 2 s
            // later, by which time the red of her body colour is 0.
            Assert.Equal("escape", Manager.playerstate);
            Assert.True(heri.animation.IsPlaying("escape_front"));
            Host.Wait(2);
            Assert.Equal("freeact", Manager.playerstate);
            Assert.Equal(0, heri.FindChild("body").renderer.material.GetColor("_Color").r, 3);
        }
        NoException();
    }

    [Fact]
    public void A_repeat_struggle_lost_by_waiting_goes_black_and_back_to_the_title()
    {
        Start(1);
        Host.Wait(0.5f);
        HeriStruggle("repeat");
        Assert.NotNull(Host.Clip("repeat_l"));
        // With no keys pressed, the repeat struggle is lost. After 5.5 s the game-over text shows,
        // the figure plays die and Heri is gone, and 12.5 s later level 0 is back.
        Host.Wait(5.5f);
        Assert.NotNull(Host.Clip("gameovertext"));
        Assert.True(Figure.animation.IsPlaying("die"));
        Assert.Null(Tagged("heri"));
        Host.Wait(12.5f);
        Assert.Equal(0, Host.level);
        NoException();
    }

    [Fact]
    public void Each_jack_catches_the_player_into_its_ghosts_struggle()
    {
        Start(1);
        Host.Wait(0.5f);
        // After tensionup 3000 and a 1.5 s walk right, holding Space for 0.5 s shows one jacks
        // object. After 2 s the tension is 0 and the little girl has caught the player.
        Manager.SendMessage("tensionup", 3000f);
        Hold(KeyCode.D, 1.5f);
        Host.Down(KeyCode.Space);
        Host.Wait(0.5f);
        Assert.Single(GameObject.FindGameObjectsWithTag("jacks"));
        Host.Wait(1.5f);
        Host.Up(KeyCode.Space);
        Assert.Equal(0, Manager.tension);
        Caught("littlegirl");

        Tagged("playerspot").SendMessage("developmove", Named("path", "path_int_ghostattic"));
        // With mensionup and W held for 2 s in the attic, eunjin catches the player. With 3050 and
        // joystick input 1, a roadjack appears within 0.8 s and is gone after the catch.
        Manager.SendMessage("mensionup", 3000f);
        Host.Down(KeyCode.W);
        Host.Wait(2);
        Host.Up(KeyCode.W);
        Caught("eunjin");

        Manager.SendMessage("mensionup", 3050f);
        Host.Joy(1);
        Host.Wait(0.8f);
        Assert.NotEmpty(GameObject.FindGameObjectsWithTag("roadjack"));
        Host.Wait(1);
        Host.Joy(0);
        Caught("eunjin");
        Assert.Empty(GameObject.FindGameObjectsWithTag("roadjack"));

        Manager.transform.FindChild("ui_item").SendMessage("keepitem", Named("geti", "spot_geti_scissor"));  // as the developer GUI does
        var slot = SaveTests.Armed();
        Host.MouseDown(slot + "_armed");                 // the rest jack catches the player holding an item
        // rensionup 3001, while an armed item is held down, must raise exactly one restjack within
        // 3 s.
        Manager.SendMessage("rensionup", 3001f);
        for (int t = 0; t < 30 && GameObject.FindGameObjectsWithTag("restjack").Length == 0; t++) Host.Wait(0.1f);
        Assert.Single(GameObject.FindGameObjectsWithTag("restjack"));
        Host.Wait(2);
        Engine.MouseButton(false);                       // and lifts the finger
        Caught("pianist");
        Host.MouseDown(slot + "_armed");                 // the next drag is dealt with once
        Host.Mouse(640, 500);
        Host.MouseUp("combinebackbtn");
        // Only one dragprocess line may be logged for that drag, and the scissors end up on the
        // current road.
        Assert.Single(log, l => l.StartsWith("dragprocess"));
        Assert.Equal(Manager.localroad.transform, Named("geti", "spot_geti_scissor").transform.parent);
        NoException();
    }

    [Fact]
    public void Jacks_let_go_when_the_try_or_the_move_is_given_up_in_time()
    {
        Start(1);
        Host.Wait(0.5f);
        Manager.SendMessage("tensionup", 3000f);
        Hold(KeyCode.D, 1.5f);
        // Releasing Space after 0.5 s, instead of holding it through the 2 s of the catch, gives
        // the jackevade animation and no jacks.
        Hold(KeyCode.Space, 0.5f);
        Assert.True(Figure.animation.IsPlaying("jackevade"));
        Assert.Empty(GameObject.FindGameObjectsWithTag("jacks"));
        Host.Wait(2);
        Assert.Equal("freeact", Manager.playerstate);
        Assert.Empty(GameObject.FindGameObjectsWithTag("jacks"));

        Tagged("playerspot").SendMessage("developmove", Named("path", "path_int_ghostattic"));
        Manager.SendMessage("mensionup", 3000f);
        Hold(KeyCode.W, 0.5f);
        Host.Wait(2);
        Assert.Equal("freeact", Manager.playerstate);
        Assert.Equal("road_preschool2f_attic", Manager.localroad.name);
        NoException();
    }

    [Fact]
    public void The_cinema_plays_with_the_player_in_it_then_shows_what_it_hid_and_gives_back_control_only_above_difficulty_zero()
    {
        Start(1);
        // Before difficult is set in this test, the same 5.5 s walk left stays in freeact.
        Hold(KeyCode.A, 5.5f);
        Assert.Equal("freeact", Manager.playerstate);

        PlayerPrefs.SetInt("difficult", 1);
        Start(1);
        Host.Wait(0.5f);
        var doll = Named("road", "road_outdoor_yard").transform.FindChild("doll");
        // The doll sits at y −3 until the cinema ends and at 0 after it.
        Assert.Equal(-3, doll.position.y);
        Hold(KeyCode.A, 5.5f);
        Assert.Equal("cinema", Manager.playerstate);
        Assert.True(Figure.animation.IsPlaying("cinema"));
        Assert.Equal("cam001", Tagged("viewcamera").GetComponent<viewcameraact>().targetcamera.name);
        // During the cinema the view camera targets cam001 and the player is at x −6; control
        // returns 3.5 s later.
        Assert.Equal(-6, X);
        Host.Wait(3.5f);
        Assert.Equal("freeact", Manager.playerstate);
        Assert.Equal(0, doll.position.y);
        // Walking away and back again does not replay the cinema.
        Hold(KeyCode.D, 1);
        Hold(KeyCode.A, 1.5f);
        Assert.Equal("freeact", Manager.playerstate);
        NoException();
    }
}
