/*
 * Drives the game's save and load paths: the pillar's save button, the escape pause panel, the
 * title's load menu, and the int slot sent straight to ui_save with savego and loadgo. Each test
 * plays level 1, or the title as level 0, through Host and saves. It then changes the scene,
 * loads, and checks that position, road, held items, locks and prefs came back. A slot is read
 * back from PlayerPrefs keys prefixed with its number, such as "1_savecount" or "2_date", in the
 * prefs file each test gets from Play.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class SaveTests : Play
{
    static Transform Player => Tagged("playerspot").transform;
    /// <summary>
    /// Found again on each read, so after a restart or a load it is the ui_save under the current
    /// manager.
    /// </summary>
    internal static GameObject UiSave => Manager.transform.FindChild("ui_save").gameObject;
    static GameObject Road(string name) => GameObject.FindGameObjectsWithTag("road").Single(r => r.name == name);
    /// <summary>
    /// Single demands exactly one slot with an armed clip, so this only answers while one item is
    /// held.
    /// </summary>
    internal static string Armed() => new[] { "north", "mider", "south" }.Single(s => Host.Clip(s + "_armed") != null);

    [Fact]
    public void Pillar_save_button_saves_a_slot_and_escape_loads_the_player_and_items_back()
    {
        Start(1);
        Host.Wait(1);
        Hold(KeyCode.D, 1.7f);                          // to the scissor, and take it
        Hold(KeyCode.Space, 3);
        // The scissor's slot is read here, not assumed, and compared again after the load.
        var scissorslot = Armed();
        Hold(KeyCode.D, 2.5f);                          // to the gate, through it, to the pillar
        Hold(KeyCode.W, 3);
        // No save button right after coming through the gate; it shows only once the player walks
        // back into the pillar.
        Assert.Null(Host.Clip("savebtn"));
        Hold(KeyCode.A, 2.2f);
        Host.Click("savebtn");
        Assert.Equal("save", Manager.playerstate);
        Assert.Null(Host.Clip(scissorslot + "_armed"));  // the play UI is down under the panel
        // A first save into slot 1: savecount becomes 1, the date is today's in MM/dd/yyyy, the
        // time is hh:mm:ss and a difficulty key is written, and then the panel closes into free
        // play.
        Host.Click("slot1window");
        Assert.Equal(1, PlayerPrefs.GetInt("1_savecount"));
        Assert.Equal(DateTime.Now.ToString("MM/dd/yyyy"), PlayerPrefs.GetString("1_date"));
        Assert.Matches(@"^\d\d:\d\d:\d\d$", PlayerPrefs.GetString("1_time"));
        Assert.True(PlayerPrefs.HasKey("1_difficult"));
        Assert.Equal("freeact", Manager.playerstate);
        Assert.Null(Host.Clip("slot1window"));
        var saved = Player.position.x;

        Hold(KeyCode.D, 4.7f);                          // take the hoe, drop the scissor, walk on
        Hold(KeyCode.Space, 3);
        // Pressing the armed scissor, moving to the middle of the screen and letting go on
        // combinebackbtn drops it back on the hall road.
        Host.MouseDown(scissorslot + "_armed");
        Host.Mouse(640, 600);
        Host.MouseUp("combinebackbtn");
        Assert.NotNull(Road("road_preschool1f_hall").transform.FindChild("spot_geti_scissor"));
        Assert.Null(Host.Clip("savebtn"));
        Hold(KeyCode.D, 4.2f);                          // to the storeroom door
        Assert.Equal("spot_usei_storeroom", HintLockTests.Lit()?.name);

        // Escape opens the panel from free play; slot 1 now holds a save, so clicking it loads.
        Host.Key(KeyCode.Escape);
        Host.Click("slot1window");
        Host.Wait(1);
        Assert.Null(HintLockTests.Lit());                // what was lit is far from the loaded place
        Assert.Equal(saved, Player.position.x, 2);
        Assert.Equal("road_preschool1f_hall", Player.GetComponent<at>().localroad.name);
        Assert.Equal(scissorslot, Armed());
        Assert.NotNull(Road("road_preschool1f_hall").transform.FindChild("spot_geti_hoe"));
        Assert.Equal(Vector3.one, Road("road_preschool1f_hall").transform.FindChild("spot_geti_hoe").localScale);   // at its size on the road
        Assert.NotNull(Host.Clip("savebtn"));            // back inside the pillar
        Hold(KeyCode.D, 4.7f);                          // the hoe is in reach again where it lay
        Assert.Equal("spot_geti_hoe", Manager.transform.FindChild("ui_hand").GetComponent<uicamera_handcircle>().localspot?.name);
        NoException();
    }

    [Fact]
    public void Loading_a_slot_locks_again_a_lock_opened_since_and_brings_back_its_dial()
    {
        Start(1);
        Host.Wait(1);
        // developmove puts the player straight at the playroom path, with no walk there.
        Tagged("playerspot").SendMessage("developmove", Engine.Scene.First(g => g.name == "path_int_playroom"));
        Hold(KeyCode.D, 2.5f);
        Hold(KeyCode.Space, 3);
        // The five dial clips' frames as the lock first shows them, kept to compare after the
        // load.
        var dial = Enumerable.Range(0, 5).Select(i => Host.Clip("num" + i + "clip").currentFrame).ToArray();
        Host.Click("returnbtn");
        // Saved while the lock is still locked.
        UiSave.SendMessage("savego", 1);
        Hold(KeyCode.Space, 3);                          // open it again and unlock it: it gives the toy key
        // Each maze hint's text after its "maze" prefix, joined in order, is dialled; the right
        // code unlocks and the toy key lights.
        HintLockTests.Dial(string.Concat(HintLockTests.Hints("maze", 5).Select(t => t.Substring("maze".Length))));
        Host.Wait(3);
        Assert.Equal("spot_geti_toykey", HintLockTests.Lit()?.name);

        Host.Key(KeyCode.Escape);
        Host.Click("slot1window");
        Host.Wait(1);
        // After the load the toy key is back under sourceready, off the road, and the hand lights
        // the lock again.
        Assert.Equal("sourceready", Engine.Scene.First(g => g.name == "spot_geti_toykey").transform.parent.name);
        Assert.Equal("spot_numl_playroom", HintLockTests.Lit()?.name);
        Hold(KeyCode.Space, 3);                          // locked again, with the dial as it was saved
        Assert.Equal(dial, Enumerable.Range(0, 5).Select(i => Host.Clip("num" + i + "clip").currentFrame));
        NoException();
    }

    [Fact]
    public void Title_load_menu_shows_the_saved_slot_and_starts_level_1_from_it()
    {
        // Difficulty 1 is saved with the slot and is shown by the icon at frame 2.
        PlayerPrefs.SetInt("difficult", 1);
        Start(1);
        Host.Wait(1);
        Hold(KeyCode.D, 1);
        var saved = Player.position.x;
        UiSave.SendMessage("savego", 2);

        // Level 0 is the title, whose load menu reads the slot keys.
        Start(0);
        Host.Wait(5);
        Host.Click("frame_load");
        var date = PlayerPrefs.GetString("2_date");
        var time = PlayerPrefs.GetString("2_time");
        // Month, day and the year's last two digits sit at indexes 0, 1, 3, 4, 8 and 9 of
        // "MM/dd/yyyy"; hours, minutes and seconds sit at 0, 1, 3, 4, 6 and 7 of "hh:mm:ss"; the
        // last two clips must show 0 and 1.
        var digits = new[] { date[0], date[1], date[3], date[4], date[8], date[9], time[0], time[1], time[3], time[4], time[6], time[7], '0', '1' };
        for (int n = 0; n < digits.Length; n++)
            Assert.Equal(digits[n] == '0' ? 10 : digits[n] - '0', Host.Clip("slot2number" + n).currentFrame);
        Assert.Equal(2, Host.Clip("2difficulticon").currentFrame);
        // Slot 1 holds nothing, so it gets no difficulty icon.
        Assert.Null(Host.Clip("1difficulticon"));

        Host.Click("slot1window");                      // no save there: no answer
        Host.Wait(2);
        Assert.Equal(0, Host.level);
        Host.Click("text_lastback");
        // Back leaves the load menu and takes its slot windows down.
        Assert.Null(Host.Clip("slot2window"));
        Host.Click("frame_load");
        Host.Click("slot2window");
        Host.Wait(3);
        Assert.Equal(1, Host.level);
        Host.Wait(1);
        Assert.Equal(saved, Player.position.x, 2);
        // Loading from the title leaves startstate at 0.
        Assert.Equal(0, PlayerPrefs.GetInt("startstate"));
        NoException();
    }

    [Fact]
    public void Developer_save_and_load_buttons_send_an_int_slot_that_saves_and_loads_it()
    {
        Start(1);
        Host.Wait(1);
        Hold(KeyCode.D, 1);
        var saved = Player.position.x;
        UiSave.SendMessage("savego", 3);                 // as developgui's savegame3 / loadgame3 send them
        Hold(KeyCode.D, 3);                              // past the path: far from the save
        // Both are changed after the save, so the load must bring each back.
        PlayerPrefs.SetInt("difficult", 2);
        Manager.workprocess = 5;
        UiSave.SendMessage("loadgo", 3);
        Host.Wait(1);
        Assert.Equal(saved, Player.position.x, 2);
        // The save was made with no difficulty set, which GetInt reads as 0, and the load restores
        // that.
        Assert.Equal(0, PlayerPrefs.GetInt("difficult"));
        Assert.Equal(0, Manager.workprocess);
        Assert.Equal("freeact", Manager.playerstate);
        // A "Failed to call" error would mean the int message found no method to take it.
        Assert.DoesNotContain(log, l => l.StartsWith("[error] Failed to call"));
        NoException();
    }

    [Fact]
    public void Escape_opens_and_closes_the_pause_panel_only_when_free_and_an_empty_slot_does_not_load()
    {
        Start(1);
        Host.Wait(1);
        // From free play, Escape sets the save state, shows returnbtn and hides the item bar's
        // north slot.
        Host.Key(KeyCode.Escape);
        Assert.Equal("save", Manager.playerstate);
        Assert.NotNull(Host.Clip("returnbtn"));
        Assert.Null(Host.Clip("north"));
        Host.Key(KeyCode.Escape);
        Assert.Equal("freeact", Manager.playerstate);
        Assert.Null(Host.Clip("slot1window"));
        Assert.NotNull(Host.Clip("north"));

        Host.Key(KeyCode.LeftShift);
        Host.Click("slot2window");                      // nothing saved: the panel stays
        Assert.NotNull(Host.Clip("slot2window"));
        // A missing key reads as 0, so no save was written.
        Assert.Equal(0, PlayerPrefs.GetInt("2_savecount"));
        Host.Click("returnbtn");
        Assert.Equal("freeact", Manager.playerstate);
        Assert.Null(Host.Clip("returnbtn"));

        Hold(KeyCode.D, 1.7f);                           // trying for the scissor: not free
        // Holding space at the scissor puts the player in "try"; Escape is then ignored and no
        // panel opens.
        Host.Down(KeyCode.Space);
        Host.Key(KeyCode.Escape);
        Assert.Null(Host.Clip("returnbtn"));
        Assert.Equal("try", Manager.playerstate);
        Host.Up(KeyCode.Space);
        NoException();
    }
}
