/*
 * Exercises moment-to-moment play on level 1: walking and facing, the lit spot and path, holding
 * space to take, look or use, holding a direction to go by a path, inventory drags, and the
 * gauges. Until holds a key and steps the engine frame by frame until what is watched for shows,
 * so positions are checked where a spot or path first lights. Lit and LitPath read the spot and
 * path held by the hand and foot circles. Slot and Drag use the slots table, which pairs each bar
 * slot with the screen x a drag lands on.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class WalkTests : Play
{
    static Transform Ui(string name) => Manager.transform.FindChild(name);
    static string Lit => Ui("ui_hand").GetComponent<uicamera_handcircle>().localspot?.name;
    static string LitPath => Ui("ui_foot").GetComponent<uicamera_footcircle>().localpath?.name;
    static GameObject Spot => Tagged("playerspot");
    static float X => Spot.transform.position.x;
    static GameObject Road(string name) => GameObject.FindGameObjectsWithTag("road").Single(r => r.name == name);
    static GameObject Item(string name) => Engine.Scene.Single(g => g.name == name);
    static string Said => Host.Clip("smi")?.symbol;

    // Holds the key until what a player watches for shows (at most 10 s).
    static void Until(KeyCode key, Func<bool> shown)
    {
        Host.Down(key);
        // Stops on the first frame the condition holds; if it never does, the key is let go after
        // 300 frames and the caller's checks fail.
        for (int i = 0; i < 300 && !shown(); i++) Engine.Step();
        Host.Up(key);
    }

    static void Take(KeyCode way, string item) { Until(way, () => Lit == item); Hold(KeyCode.Space, 3); }

    /// <summary>
    /// Drag puts the cursor at these x values and y 120, with north the rightmost slot.
    /// </summary>
    static readonly (string slot, float x)[] slots = { ("north", 1160), ("mider", 980), ("south", 800) };

    // The slot whose preview holds the item, or null.
    static string Slot(string item) => slots.Select(s => s.slot).SingleOrDefault(s => Item(item).transform.parent.name == s);

    // Presses a held item, moves it over a slot (or the empty screen) and lets it go.
    static void Drag(string from, string to)
    {
        Host.MouseDown(from + "_armed");
        // With no target the cursor goes to (640, 500), away from the slots, which drops the item
        // on the road.
        if (to == null) Host.Mouse(640, 500); else Host.Mouse(slots.Single(s => s.slot == to).x, 120);
        Host.MouseUp("combinebackbtn");
    }

    // Counts the closes of the item detail view that reach the manager.
    class Closes : MonoBehaviour { public int count; void detailcloserequest() => count++; }

    [Fact]
    public void Walking_moves_along_the_road_and_lights_the_nearest_spot_and_path_in_reach()
    {
        Start(1);
        Host.Wait(0.5f);
        float hp = Manager.myhp;
        var figure = Tagged("playerfigure");
        Until(KeyCode.D, () => Lit == "spot_geti_scissor");
        // The scissor lights between x 1.3 and 2.7.
        Assert.InRange(X, 1.3f, 2.7f);
        Host.Down(KeyCode.D);
        // Walking right turns the figure to 90 degrees, and walking left turns it to 270.
        Assert.Equal(90, figure.transform.eulerAngles.y, 1);
        Assert.True(figure.animation.IsPlaying("walk"));
        Host.Up(KeyCode.D);
        Until(KeyCode.D, () => LitPath == "path_ext_preschoolgate");
        // Past the scissor the gate path lights and no spot does, and the walk has cost hp.
        Assert.Null(Lit);
        Assert.InRange(X, 4.3f, 5.7f);
        Assert.True(Manager.myhp < hp);
        Host.Wait(0.2f);
        Assert.True(figure.animation.IsPlaying("idle"));
        Until(KeyCode.A, () => LitPath == null);
        Assert.Equal(270, figure.transform.eulerAngles.y, 1);
        Assert.True(X < 4.3f);
        NoException();
    }

    [Fact]
    public void A_held_try_takes_the_item_into_a_slot_an_early_release_takes_nothing_and_a_full_bar_says_so()
    {
        Start(1);
        Host.Wait(0.5f);
        Until(KeyCode.D, () => Lit == "spot_geti_scissor");
        // A one-second hold is too short: the scissor stays on the road and every slot is an empty
        // frame.
        Hold(KeyCode.Space, 1);
        Assert.Equal("road_outdoor_yard", Item("spot_geti_scissor").transform.parent.name);
        Assert.All(slots, s => Assert.Equal("item_frame", Host.Clip(s.slot).symbol));
        Hold(KeyCode.Space, 3);
        var slot = Slot("spot_geti_scissor");
        Assert.Equal("item_armed", Host.Clip(slot + "_armed").symbol);
        // A taken item leaves the road's spot list.
        Assert.DoesNotContain(Spot.GetComponent<at>().spotlist, s => s.name == "spot_geti_scissor");

        Take(KeyCode.D, "spot_geti_battery");
        Take(KeyCode.D, "spot_geti_torch");
        // Three items fill all three slots.
        Assert.All(slots, s => Assert.NotNull(Host.Clip(s.slot + "_armed")));
        Until(KeyCode.A, () => LitPath == "path_ext_preschoolgate");
        Hold(KeyCode.W, 3);
        Until(KeyCode.D, () => Lit == "spot_geti_hoe");
        Host.Down(KeyCode.Space);
        // With a full bar, pressing space on the hoe shows "itemfull", the state stays free and
        // the hoe stays on the road.
        Assert.Equal("itemfull", Said);
        Assert.Equal("freeact", Manager.playerstate);
        Host.Up(KeyCode.Space);
        Assert.Equal("road_preschool1f_hall", Item("spot_geti_hoe").transform.parent.name);
        NoException();
    }

    [Fact]
    public void A_look_succeeds_and_the_ghost_under_the_window_appears_when_its_count_runs_out_and_the_player_evades()
    {
        // At difficulty 1 the window's ghost can appear on a look.
        PlayerPrefs.SetInt("difficult", 1);
        Start(1);
        Host.Wait(0.5f);
        var window = Road("road_outdoor_yard").transform.FindChild("spot_view_classwindow").gameObject;
        Spot.SendMessage("developmove", window);
        Until(KeyCode.D, () => Lit == "spot_view_classwindow");
        var ghost = window.transform.FindChild("surprise_ghost_window").FindChild("ghostbody").gameObject;
        Assert.False(ghost.activeSelf);
        Host.Down(KeyCode.Space);
        // After 2.7 s the look succeeds and, with its count run out, the ghost shows and the
        // player evades.
        Host.Wait(2.7f);
        Assert.Contains("[sound] success_view", log);
        Assert.Contains("[sound] surp_littlegirl", log);
        Assert.True(ghost.activeSelf);
        Assert.Equal("surprise", Manager.playerstate);
        Assert.True(Tagged("playerfigure").animation.IsPlaying("jackevade"));
        Host.Wait(1.2f);
        Host.Up(KeyCode.Space);
        // Letting go after the evade hides the ghost and frees the player.
        Assert.False(ghost.activeSelf);
        Assert.Equal("freeact", Manager.playerstate);

        // the count starts again: the next look is only a look
        log.Clear();
        Host.Wait(0.5f);
        Hold(KeyCode.Space, 3);
        Assert.Contains("[sound] success_view", log);
        Assert.DoesNotContain("[sound] surp_littlegirl", log);
        NoException();
    }

    [Fact]
    public void The_storeroom_door_opens_only_with_the_hoe_held_and_gives_its_lunchbox_for_the_hoe()
    {
        Start(1);
        Host.Wait(0.5f);
        var hall = Road("road_preschool1f_hall");
        Spot.SendMessage("developmove", hall.transform.FindChild("spot_bloc_storeroom").gameObject);
        Until(KeyCode.D, () => Lit == "spot_bloc_storeroom");
        // Without the hoe, holding space at the door leaves it locked, the lunchbox under
        // sourceready and workprocess at 0.
        Hold(KeyCode.Space, 4);
        Assert.Equal("spot_bloc_storeroom", Lit);
        Assert.Equal("sourceready", Item("spot_geti_lunchbox").transform.parent.name);
        Assert.Equal(0, Manager.workprocess);

        Take(KeyCode.A, "spot_geti_hoe");
        Until(KeyCode.D, () => Lit == "spot_usei_storeroom");
        // With the hoe held, the use drops it: workprocess goes to 1, the hoe goes to sourceready,
        // the bar empties, and the lunchbox is put on the hall road and lit a second later.
        Hold(KeyCode.Space, 4);
        Assert.Contains("[sound] useiitemdrop", log);
        Assert.Equal(1, Manager.workprocess);
        Assert.Equal("sourceready", Item("spot_geti_hoe").transform.parent.name);
        Assert.All(slots, s => Assert.Equal("item_frame", Host.Clip(s.slot).symbol));
        Assert.Equal(hall.transform, Item("spot_geti_lunchbox").transform.parent);
        Host.Wait(1);
        Assert.Equal("spot_geti_lunchbox", Lit);
        NoException();
    }

    [Fact]
    public void A_held_move_by_a_path_comes_out_on_the_other_road_and_an_early_release_stays()
    {
        Start(1);
        Host.Wait(0.5f);
        var view = Tagged("viewcamera").GetComponent<viewcameraact>();
        Until(KeyCode.D, () => LitPath == "path_ext_preschoolgate");
        float x = X;
        // A one-second hold on W leaves the player on the yard at the same x; three seconds carry
        // them to the hall at x 0.
        Hold(KeyCode.W, 1);
        Assert.Equal("road_outdoor_yard", Spot.GetComponent<at>().localroad.name);
        Assert.Equal(x, X);
        Hold(KeyCode.W, 3);
        var at = Spot.GetComponent<at>();
        Assert.Equal("road_preschool1f_hall", at.localroad.name);
        Assert.Equal(0, X, 2);
        // Only the current road's display is active.
        Assert.True(at.localroad.transform.FindChild("display").gameObject.activeSelf);
        Assert.False(Road("road_outdoor_yard").transform.FindChild("display").gameObject.activeSelf);
        Assert.Contains(at.spotlist, s => s.name == "spot_geti_hoe");
        Assert.Equal("indoorcam", view.targetcamera.name);

        Host.Wait(0.5f);
        Assert.Equal("path_int_preschoolgate", LitPath);
        Host.Joy(1);                                    // run out of its reach: it goes dark
        Host.Wait(1);
        Host.Joy(0);
        Assert.Null(LitPath);
        // Walking left until a path lights again, then holding S, goes back out to the yard at x
        // 5.
        Until(KeyCode.A, () => LitPath != null);
        Hold(KeyCode.S, 3);
        Assert.Equal("road_outdoor_yard", at.localroad.name);
        Assert.Equal(5, X, 2);
        Assert.Equal("outdoorcam", view.targetcamera.name);
        NoException();
    }

    [Fact]
    public void Each_inventory_drag_gives_its_result()
    {
        Start(1);
        Host.Wait(0.5f);
        foreach (var item in new[] { "spot_geti_scissor", "spot_geti_battery", "spot_geti_torch" }) Take(KeyCode.D, item);
        // Counts detail-view closes that reach the manager from here on.
        var closes = Manager.gameObject.AddComponent<Closes>();

        // Scissor onto battery doesn't combine, and the scissor stays held.
        Drag(Slot("spot_geti_scissor"), Slot("spot_geti_battery"));
        Assert.Equal("notcombine", Said);
        Assert.NotNull(Slot("spot_geti_scissor"));

        // Battery onto torch combines into torchlit: both parts go to sourceready, the result
        // takes a slot and its detail view opens.
        Drag(Slot("spot_geti_battery"), Slot("spot_geti_torch"));
        Assert.Contains("combine success name is : torchlit", log);
        Assert.Equal("sourceready", Item("spot_geti_battery").transform.parent.name);
        Assert.Equal("sourceready", Item("spot_geti_torch").transform.parent.name);
        Assert.NotNull(Slot("spot_geti_torchlit"));
        Assert.Equal("detail", Manager.playerstate);
        Assert.Equal("spot_geti_torchlit", Said);
        Host.Click("yesnoback");
        Assert.Equal("freeact", Manager.playerstate);
        Assert.Null(Said);

        // The one slot left empty after the combine.
        var empty = slots.Select(s => s.slot).Single(s => Host.Clip(s + "_armed") == null);
        var scissor = Slot("spot_geti_scissor");
        Drag(scissor, empty);
        // Dragging onto an empty slot says "nothingitem".
        Assert.Equal("nothingitem", Said);

        // Dragging an item onto its own slot opens its detail view.
        Drag(scissor, scissor);
        Assert.Equal("detail", Manager.playerstate);
        Assert.Equal("spot_geti_scissor", Said);
        Host.Click("yesnoback");
        Assert.Equal("freeact", Manager.playerstate);
        // Both detail views' closes reached the manager.
        Assert.Equal(2, closes.count);

        // Letting go over the screen drops the scissor on the yard at the player's x, upright, and
        // its slot shows an empty frame.
        Drag(scissor, null);
        Assert.Equal("road_outdoor_yard", Item("spot_geti_scissor").transform.parent.name);
        Assert.Equal(X, Item("spot_geti_scissor").transform.position.x);
        Assert.Equal(1, Item("spot_geti_scissor").transform.rotation.w, 3);
        Assert.Equal("item_frame", Host.Clip(scissor).symbol);
        NoException();
    }

    [Fact]
    public void Walking_running_and_resting_raise_the_gauges_by_difficulty_and_keep_hp_in_bounds()
    {
        Start(1);
        Host.Wait(0.5f);
        Hold(KeyCode.D, 1.5f);
        // At difficulty 0, walking leaves rension at 0.
        Assert.Equal(0, Manager.rension);

        PlayerPrefs.SetInt("difficult", 1);
        Start(1);
        Host.Wait(0.5f);
        Hold(KeyCode.D, 1.5f);
        // At difficulty 1, a 1.5 s walk raises it to 20 or more.
        Assert.True(Manager.rension >= 20);
        Host.Joy(1);
        Host.Wait(4);
        Host.Joy(0);
        // Four seconds of running raise mension to 50 or more and bring hp down to between 2 and
        // 5.
        Assert.True(Manager.mension >= 50);
        Assert.InRange(Manager.myhp, 2, 5);
        float rension = Manager.rension, hp = Manager.myhp;
        // Resting: the engine steps at most 90 frames until hp changes, which it does by 15 at
        // once, with rension rising by 10 in the same step.
        for (int i = 0; i < 90 && Manager.myhp == hp; i++) Engine.Step();
        Assert.Equal(hp + 15, Manager.myhp);
        Assert.Equal(rension + 10, Manager.rension);

        Manager.SendMessage("mensionup", 3000f);        // past the limit, running on the start road outdoors: no jack
        hp = Manager.myhp;
        Host.Joy(1);
        Host.Wait(1);
        Host.Joy(0);
        // Running still costs hp here, and no roadjack object is made.
        Assert.True(Manager.myhp < hp);
        Assert.Empty(GameObject.FindGameObjectsWithTag("roadjack"));
        NoException();
    }
}
