/*
 * Checks scene-wide scripts: the title's language flag, tutorial pages and close dialog, the
 * developer GUI, the costume key, the end trigger into level 2, the view camera's targets and
 * shake, and small scene props. The developer tests first run TouchOrder, whose fifteen clicks on
 * the three slots bring the GUI up. They then press its buttons through Host.Gui and its keypad
 * keys through Host.Key. Struggle starts a ghost's struggle and ends it by whichever kind the game
 * drew, so tests that need both kinds repeat it. Holder tells where an item is by its parent: a
 * slot name, a road, or sourceready.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneryTests : Play
{
    // The item bar's empty slots touched in the developer order (the latest touch first in `correctarray`).
    static void TouchOrder()
    {
        // NT clicks north, MT clicks mider, and any other code clicks south.
        foreach (var slot in "ST MT NT ST MT NT NT MT ST ST MT NT ST MT NT".Split(' '))
            Host.Click(slot == "NT" ? "north" : slot == "MT" ? "mider" : "south");
        // The half second lets the GUI come up before tests look for it.
        Host.Wait(0.5f);
    }

    static GameObject Player => Tagged("playerspot");
    static GameObject Find(string name) => Engine.Scene.First(g => g.name == name);
    /// <summary>
    /// Three seconds of held space takes a lit item, and the extra second lets it settle into its
    /// slot.
    /// </summary>
    static void Take() { Hold(KeyCode.Space, 3); Host.Wait(1); }
    static string Holder(string item) => Find(item).transform.parent.name;

    // A ghost key's struggle, facing that way; a repeat one is escaped with Z and X, an arrow one reset with 4.
    static string Struggle(KeyCode key, string ghost, string facing)
    {
        Host.Key(key);
        Assert.True(Find(ghost).animation.IsPlaying("struggle_" + facing));
        // The state right after the key is the struggle kind that was drawn.
        var drawn = Manager.playerstate;
        // Eight Z and X pairs escape a repeat struggle.
        if (drawn == "repeat") for (int i = 0; i < 8; i++) { Host.Key(KeyCode.Z); Host.Key(KeyCode.X); }
        else { Host.Key(KeyCode.Keypad4); Assert.Equal(50, Manager.myhp); }
        Host.Wait(1.5f);
        Assert.Equal("freeact", Manager.playerstate);
        // Returned so callers can join the kinds and check that both came up.
        return drawn;
    }

    [Fact]
    public void Flag_frame_turns_the_language_and_wraps_from_9_to_1()
    {
        Start(0);
        // Waits up to 150 frames for the flag frame, which shows before the menu texts do.
        for (int t = 0; t < 150 && Host.Clip("flagframe") == null; t++) Host.Wait(Engine.FrameTime);
        Assert.Null(Host.Clip("text_newgame"));
        Host.Click("flagframe");                   // during the title, before the menu is built
        Host.Wait(5);
        // One click from fresh prefs turns to language 4, "spain", and the flags and the four menu
        // texts follow to frame 4.
        Assert.Equal(4, PlayerPrefs.GetInt("langnumber"));
        Assert.Equal("spain", PlayerPrefs.GetString("language"));
        Assert.All(new[] { "flags", "text_newgame", "text_load", "text_tuto", "text_close" }, c => Assert.Equal(4, Host.Clip(c).currentFrame));
        // From 4, five clicks reach 9 and the sixth wraps to 1, "korea".
        for (int i = 0; i < 6; i++) Host.Click("flagframe");
        Assert.Equal(1, PlayerPrefs.GetInt("langnumber"));
        Assert.Equal("korea", PlayerPrefs.GetString("language"));
        Assert.Equal(1, Host.Clip("text_newgame").currentFrame);
        // The prefs file lives for the whole test, so the relaunch reads the language just chosen.
        Start(0);                                  // launched again with no save yet: the chosen language stays
        Host.Wait(5);
        Assert.Equal(1, PlayerPrefs.GetInt("langnumber"));
        Assert.Equal(1, Host.Clip("text_newgame").currentFrame);
        NoException();
    }

    [Fact]
    public void Tutorial_pages_1_to_4_and_back_or_finish_return_to_the_menu()
    {
        Start(0);
        Host.Wait(5);
        Host.Click("frame_tuto");
        Assert.Null(Host.Clip("text_newgame"));
        // On page 1 the left arrow is a back icon that returns to the menu.
        Assert.EndsWith("backicon", Host.Clip("arrowleft").symbol);
        Host.Click("arrowleft");
        Assert.NotNull(Host.Clip("frame_newgame"));
        Assert.Null(Host.Clip("tutoclip"));
        Host.Click("frame_tuto");
        for (int page = 1; page <= 4; page++)
        {
            Assert.Equal(page, Host.Clip("tutoclip").currentFrame);
            Assert.EndsWith("tuto" + page + "text", Host.Clip("tutotext").symbol);
            Assert.EndsWith(page == 4 ? "finishicon" : "arrow_right", Host.Clip("arrowright").symbol);
            // On page 3 a step back shows page 2, and a step forward returns to 3 before the
            // loop's own click.
            if (page == 3) { Host.Click("arrowleft"); Assert.Equal(2, Host.Clip("tutoclip").currentFrame); Host.Click("arrowright"); }
            // On page 4 the right arrow is the finish icon, so this last click ends the tutorial.
            Host.Click("arrowright");
        }
        Assert.Null(Host.Clip("tutoclip"));
        Assert.NotNull(Host.Clip("frame_tuto"));
        NoException();
    }

    [Fact]
    public void Close_asks_no_keeps_the_menu_and_yes_quits()
    {
        Start(0);
        Host.Wait(5);
        Host.Click("frame_close");
        Assert.NotNull(Host.Clip("text_askgameclose"));
        Host.Click("text_nobutton");
        Assert.Null(Host.Clip("text_askgameclose"));
        // No closes the question without asking the engine to quit.
        Assert.False(Engine.QuitRequested);
        Host.Click("frame_close");
        Host.Click("text_yesbutton");
        Assert.True(Engine.QuitRequested);
        NoException();
    }

    [Fact]
    public void Touch_order_brings_up_the_developer_gui_whose_buttons_and_keys_work()
    {
        Start(1);
        Host.Wait(1);
        // A single touch is not the order, so no GUI shows.
        Host.Click("north");
        Assert.Empty(Engine.GuiShown);
        TouchOrder();
        // The workprocess gauge shows 0 at start.
        Assert.Contains("[wps :0]", Engine.GuiShown);
        foreach (var gauge in new[] { "wps", "tension", "mension", "rension" }) Host.Gui(gauge);
        // One press of each gauge button sets workprocess to 3 and each of the three tensions to
        // 1500.
        Assert.Equal((3f, 1500f, 1500f, 1500f), (Manager.workprocess, Manager.tension, Manager.mension, Manager.rension));
        // Starting from 0, the difficulty button steps to 1, then 2, then back to 0.
        foreach (var d in new[] { 1, 2, 0 }) { Host.Gui("diffcult"); Assert.Equal(d, PlayerPrefs.GetInt("difficult")); }
        Host.Gui("hoe");
        Host.Wait(1);
        // The hoe button puts the hoe into one of the three slots.
        Assert.Contains(Holder("spot_geti_hoe"), new[] { "north", "mider", "south" });
        Host.Gui("outdoorscream");
        // The outdoorscream button moves the player to x 21.
        Assert.Equal(21, Player.transform.position.x, 2);

        Host.Key(KeyCode.Keypad6);
        var drawn = Struggle(KeyCode.Keypad7, "littlegirl", "back");
        Assert.Equal(0, Manager.tension);
        Host.Key(KeyCode.Keypad5);
        drawn += Struggle(KeyCode.Keypad8, "eunjin", "front") + Struggle(KeyCode.Keypad9, "pianist", "front");
        Assert.Equal(0, Manager.mension + Manager.rension);
        // Each struggle draws its kind anew, so up to 30 more are run until both kinds have shown.
        for (int i = 0; i < 30 && !(drawn.Contains("repeat") && drawn.Contains("arrow")); i++)
            drawn += Struggle(KeyCode.Keypad7, "littlegirl", "front");
        Assert.True(drawn.Contains("repeat") && drawn.Contains("arrow"));

        PlayerPrefs.SetString("1slotpass_1", "4721");
        Host.Wait(0.1f);
        // After a short wait the GUI lists a prefs key as the key, three spaces, a colon, three
        // spaces and the value.
        Assert.Contains("1slotpass_1   :   4721", Engine.GuiShown);
        Host.Gui("deletedata");
        // deletedata removes the listed key from the prefs.
        Assert.False(PlayerPrefs.HasKey("1slotpass_1"));
        NoException();
    }

    [Fact]
    public void Developer_costume_key_puts_on_the_costume_and_remembers_it()
    {
        Start(1);
        Host.Wait(1);
        TouchOrder();
        Host.Key(KeyCode.Keypad3);
        // Keypad 3 dresses the figure in the training costume; a single Playeranim shows the old
        // body was replaced, not kept beside it.
        Assert.NotNull(Player.transform.FindChild("playerfigure").FindChild("body_player_cos_training"));
        Assert.Single(Player.GetComponentsInChildren(typeof(Playeranim)));
        Assert.Equal(4, PlayerPrefs.GetInt("currentcostume"));
        // The costume number stays in the prefs, so a restart puts it on again.
        Start(1);
        Host.Wait(0.5f);
        Assert.NotNull(Player.transform.FindChild("playerfigure").FindChild("body_player_cos_training"));
        NoException();
    }

    [Fact]
    public void Carrying_the_screw_north_or_south_through_the_end_trigger_loads_level_2()
    {
        PlayerPrefs.SetInt("difficult", 1);
        Start(1);
        Host.Wait(1);
        // Seven seconds of joystick running, then a short walk, reach the screw.
        Host.Joy(1); Host.Wait(7); Host.Joy(0);
        Hold(KeyCode.D, 1.6f);
        Assert.Equal(1, Host.level);
        Assert.Equal("spot_geti_screw", Manager.transform.FindChild("ui_hand").GetComponent<uicamera_handcircle>().localspot.name);
        Take();
        // While the screw lands in the middle slot it is dropped on the screen and taken again, at
        // most 30 times, until it sits north or south.
        for (int i = 0; i < 30 && Holder("spot_geti_screw") == "mider"; i++)
        {
            Host.MouseDown("mider_armed");
            Host.Mouse(640, 600);
            Host.MouseUp("combinebackbtn");
            Take();
        }
        Assert.Contains(Holder("spot_geti_screw"), new[] { "north", "south" });
        // Walking left with it through the end trigger loads level 2 and records clearnumber 2.
        Hold(KeyCode.A, 4);
        Assert.Equal(2, Host.level);
        Assert.Equal(2, PlayerPrefs.GetInt("clearnumber"));
        NoException();
    }

    [Fact]
    public void View_camera_follows_idle_try_path_struggle_and_shakes_at_game_over()
    {
        Start(1);
        Host.Wait(3);
        var view = Tagged("viewcamera").GetComponent<viewcameraact>();
        Assert.Same(Tagged("outdoorcam"), view.targetcamera);
        // At start the view camera sits within 0.1 of the outdoor camera.
        Assert.True(Vector3.Distance(view.transform.position, Tagged("outdoorcam").transform.position) < 0.1f);
        var getitemcam = Tagged("getitemcam");
        // The touch order makes the developer keypad keys used further on work.
        TouchOrder();
        Hold(KeyCode.D, 1.7f);
        Host.Down(KeyCode.Space);
        // Holding space on the lit scissor turns the view to the item camera, and 1.5 s in,
        // bgm_try plays.
        Assert.Same(getitemcam, view.targetcamera);
        Host.Wait(1.5f);
        Assert.True(view.oldaudio.isPlaying && view.oldaudio.clip.name == "bgm_try");
        Host.Wait(1.5f); Host.Up(KeyCode.Space);
        Assert.Same(Tagged("outdoorcam"), view.targetcamera);
        Hold(KeyCode.D, 2.5f);
        Host.Down(KeyCode.W);
        // Holding W by the gate turns the view to that path's _pathview camera; after the move it
        // follows the indoor camera.
        Assert.Equal("_pathview", view.targetcamera.name);
        Assert.Equal("path_ext_preschoolgate", view.targetcamera.transform.parent.name);
        Host.Wait(3); Host.Up(KeyCode.W);
        Assert.Same(Tagged("indoorcam"), view.targetcamera);

        for (int i = 0; i < 30 && Manager.playerstate != "repeat"; i++)
        {
            // Each arrow struggle is reset with keypad 4 and a new one drawn, until a repeat
            // struggle comes.
            if (i > 0) { Host.Key(KeyCode.Keypad4); Host.Wait(1.5f); }
            Host.Key(KeyCode.Keypad8);
            Assert.Same(Find("eunjin").transform.FindChild("strugglecamera").gameObject, view.targetcamera);
        }
        // The repeat struggle, left alone for 5.5 s, ends in the death sound, the item camera and
        // a shake.
        Host.Wait(5.5f);
        Assert.Contains("[sound] gaindeath", log);
        Assert.Same(getitemcam, view.targetcamera);
        Assert.True(view.shake_intensity > 0);
        for (int i = 0; i < 30 && view.shake_intensity > 0; i++)
        {
            Engine.Step();
            // On each frame while shaking, the view is off its origin by more than zero and at
            // most 0.11.
            Assert.InRange(Vector3.Distance(view.transform.position, view.originPosition), float.Epsilon, 0.11f);   // shaken about its origin
        }
        Assert.True(view.shake_intensity <= 0);
        Host.Wait(0.5f);                                 // then left to follow its target again
        Assert.True(Vector3.Distance(view.transform.position, getitemcam.transform.position) < 0.5f);
        NoException();
    }

    [Fact]
    public void Scene_scripts_eyes_lamps_windows_light_demo_block_sign_scream_and_preview()
    {
        Start(1);
        Host.Wait(0.1f);
        // demobloc is active on the first start.
        Assert.True(Find("demobloc").activeSelf);
        Start(0);
        var left = Find("gaineyeleft").renderer.material;
        var right = Find("gaineyeright").renderer.material;
        Host.Wait(1.1f);
        // About a second apart, the eyes show right and left, then left and right, then closed,
        // then normal.
        Assert.Equal(("gaineyes_right", "gaineyes_left"), (left.mainTexture.name, right.mainTexture.name));
        Host.Wait(1);
        Assert.Equal(("gaineyes_left", "gaineyes_right"), (left.mainTexture.name, right.mainTexture.name));
        Host.Wait(1);
        Assert.Equal(("gaineye_close", "gaineye_close"), (left.mainTexture.name, right.mainTexture.name));
        Host.Wait(1);
        Assert.Equal("gaineyes_normal", right.mainTexture.name);

        Start(1);
        Host.Wait(0.1f);
        // Once the title has played in this test, level 1 starts with demobloc inactive.
        Assert.False(Find("demobloc").activeSelf);
        Assert.DoesNotContain(Engine.Scene, g => g.name == "directlight");
        // Compared as strings, so the rect matches to its printed precision.
        Assert.Equal(new Rect(0.781f, 0.0545f, 0.22f, 0.22f).ToString(), Find("previewitemcamera").camera.rect.ToString());
        Assert.False(Find("display_window1").renderer.enabled);
        Host.Wait(1);
        // The display windows light up after a second.
        Assert.True(Find("display_window1").renderer.enabled && Find("display_window2").renderer.enabled);

        Hold(KeyCode.D, 1.7f);
        var sign = Find("itemsign(Clone)");
        // Lighting the scissor spawns an item sign a little above the ground; it settles to y 0
        // within 1.8 s and is gone two seconds later.
        Assert.InRange(sign.transform.position.y, 0.01f, 0.1f);
        Host.Wait(1.8f);
        Assert.Equal(0, sign.transform.position.y, 3);
        // Each lamp's light is on exactly when its renderer is.
        Assert.All(new[] { "lamp1", "lamp2" }, l => Assert.Equal(Find(l).renderer.enabled, Find(l).light.enabled));
        Host.Wait(2);
        Assert.DoesNotContain(Engine.Scene, g => g.name == "itemsign(Clone)");

        var scream = Find("spot_view_outdoorscream");
        // Moves the player to the scream spot and walks a little past it.
        void StepBy() { Player.SendMessage("developmove", scream); Hold(KeyCode.D, 0.6f); }
        StepBy();
        // At difficulty 0 the scream is not played.
        Assert.DoesNotContain("[sound] sound_scream", log);
        PlayerPrefs.SetInt("difficult", 1);
        StepBy();
        StepBy();
        // At difficulty 1, two passes play the scream only once.
        Assert.Single(log, "[sound] sound_scream");
        NoException();
    }
}
