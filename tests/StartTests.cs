/*
 * Checks the two ways the game begins. The title boot plays the company logo and then shows the
 * title, flags and main menu. Level 1 dresses the player, puts them on the start road with the
 * item bar up and, when startstate is set, loads that save slot instead.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : Play
{
    [Fact]
    public void Boot_plays_the_company_then_title_flags_and_main_menu_and_the_pc_check_is_refused()
    {
        Start(0);
        Host.Wait(5);
        foreach (var clip in new[] { "gametitle", "flags", "flagframe", "text_newgame", "text_load", "text_tuto", "text_close",
                     "frame_newgame", "frame_load", "frame_tuto", "frame_close", "launchedbox" })
            Assert.NotNull(Host.Clip(clip));
        Assert.Null(Host.Clip("company"));
        // With fresh prefs the menu texts sit at frame 3.
        Assert.Equal(3, Host.Clip("text_newgame").currentFrame);
        // Boot writes updatebool as 1.
        Assert.Equal(1, PlayerPrefs.GetInt("updatebool"));
        Assert.Contains("[sound] company", log);
        NoException();
    }

    [Fact]
    public void Start_puts_the_costume_on_the_start_road_with_the_ui_up_and_loads_the_title_slot()
    {
        // Costume 3 is set before the start and shows as the police body.
        PlayerPrefs.SetInt("currentcostume", 3);
        Start(1);
        Host.Wait(1);
        var spot = Tagged("playerspot");
        var at = spot.GetComponent<at>();
        Assert.NotNull(spot.transform.FindChild("playerfigure").FindChild("body_player_cos_police"));
        Assert.Equal("road_outdoor_yard", at.localroad.name);
        Assert.True(at.localroad.transform.FindChild("display").gameObject.activeSelf);
        Assert.Contains(at.spotlist, s => s.name == "spot_geti_scissor");
        Assert.Contains(at.pathlist, p => p.name == "path_ext_preschoolgate");
        Assert.All(new[] { "north", "mider", "south" }, slot => Assert.Equal("item_frame", Host.Clip(slot).symbol));
        Assert.Equal("freeact", Manager.playerstate);

        var hall = GameObject.FindGameObjectsWithTag("road").Single(r => r.name == "road_preschool1f_hall");
        spot.SendMessage("setpoint", hall);
        Manager.transform.FindChild("ui_save").SendMessage("savego", 2);
        // With startstate 2, the next start loads slot 2, so the player opens on the hall;
        // startstate is then reset to 0.
        PlayerPrefs.SetInt("startstate", 2);
        Start(1);
        Host.Wait(1);
        Assert.Equal("road_preschool1f_hall", Tagged("playerspot").GetComponent<at>().localroad.name);
        Assert.Equal(0, PlayerPrefs.GetInt("startstate"));
        NoException();
    }
}
