// The four number locks read from hints in their rooms (adviseroom, bossroom, drumroom, playroom): each opened by a
// held try, dialled from what the room's hints and the puzzle's digit clips show, and unlocked.
using System.Linq;
using UnityEngine;
using Xunit;

public class HintLockTests : Play
{
    // Level 1 with the player put at the room's door as developmove does, walked to the lock and holding Space on it.
    void Open(string room)
    {
        // Each call starts level 1 afresh, so codes are drawn anew per test.
        Start(1);
        Host.Wait(1);
        Tagged("playerspot").SendMessage("developmove", Engine.Scene.First(g => g.name == "path_int_" + room));
        Hold(KeyCode.D, 2.5f);
        // The lock must be the lit spot before the held try, or Space acts on something else.
        Assert.Equal("spot_numl_" + room, Lit()?.name);
        Hold(KeyCode.Space, 3);
        Assert.NotNull(Host.Clip("puzzleback"));
        Assert.Equal("puzzle", Manager.playerstate);
    }

    internal static GameObject Lit() => Manager.transform.FindChild("ui_hand").GetComponent<uicamera_handcircle>().localspot;

    // The textures painted on the hint group's numbered children, as the room shows them.
    internal static string[] Hints(string group, int count) =>
        Enumerable.Range(0, count).Select(i => Tagged("hint_" + group).transform.FindChild(group + i).renderer.material.mainTexture.name).ToArray();

    // Turns each digit clip (frame 10 shows 0) up to the code's digit, then tries it.
    internal static void Dial(string code)
    {
        for (int i = 0; i < code.Length; i++)
            for (int n = (code[i] - '0' - Host.Clip("num" + i + "clip").currentFrame % 10 + 10) % 10; n > 0; n--)
                Host.Click("up" + i + "btn");
        Host.Click("unpackbtn");
    }

    void Unlocked()
    {
        Assert.Contains("[sound] good_numl", log);
        Host.Wait(3);
        Assert.Null(Host.Clip("puzzleback"));
        Assert.Equal("freeact", Manager.playerstate);
        NoException();
    }

    [Fact]
    public void Adviseroom_opens_on_the_code_whose_digits_the_paired_pictures_show()
    {
        PlayerPrefs.SetInt("difficult", 1);   // any of the four codes, not difficulty 0's only one
        Open("adviseroom");
        // each pair: a place picture "adviceroom<n>", then the digit picture "adviceroom<code>_<n>" of that place
        var codes = new[] { "6728", "1539", "0743", "3862" };
        var code = new char[4];
        // Odd indices are the digit pictures of the four pairs.
        foreach (var picture in Hints("adviceroom", 8).Where((_, i) => i % 2 == 1))
        {
            var p = picture.Substring("adviceroom".Length).Split('_');
            // "adviceroom2_1" gives codes[2][1], '7', for position 1.
            code[int.Parse(p[1])] = codes[int.Parse(p[0])][int.Parse(p[1])];
        }
        Dial(new string(code));
        Unlocked();
        Assert.Equal(new Vector3(3, 0, 51), Engine.Scene.First(g => g.name == "mesh_adviseroom001").transform.position);
        Assert.Null(Lit());
        // Even indices are the place pictures. A draw counts as kept when place n shows in pair n.
        KeptSometimes(() => Hints("adviceroom", 8).Where((_, i) => i % 2 == 0).Where((t, i) => t == "adviceroom" + i).Any());
    }

    [Fact]
    public void Bossroom_opens_on_the_four_hint_digits_in_the_order_third_first_fourth_second()
    {
        Open("bossroom");
        var h = Hints("bossroom", 4).Select(t => t.Substring("bossroom".Length)).ToArray();
        // Hints "1", "2", "3", "4" dial "3142".
        Dial(h[2] + h[0] + h[3] + h[1]);
        Unlocked();
        KeptSometimes(() => Hints("bossroom", 4).Where((t, i) => t == "bossroom" + i).Any());
    }

    [Fact]
    public void Drumroom_opens_on_the_posters_first_number_less_the_second()
    {
        Open("drumroom");
        var d = string.Concat(Hints("drumpost", 6).Select(t => t.Substring("drumpost_".Length)));
        // Digits "512347" give 512 − 347 = 165.
        Dial((int.Parse(d.Substring(0, 3)) - int.Parse(d.Substring(3))).ToString());
        Unlocked();
    }

    [Fact]
    public void Playroom_opens_on_the_first_five_maze_digits_and_gives_its_key()
    {
        Open("playroom");
        Dial(string.Concat(Hints("maze", 5).Select(t => t.Substring("maze".Length))));
        Unlocked();
        Assert.Equal("spot_geti_toykey", Lit()?.name);
        Hold(KeyCode.Space, 3);
        Assert.Contains(new[] { "north", "mider", "south" }.Select(s => Manager.transform.FindChild("ui_item").FindChild(s)),
            slot => slot.childCount == 1 && slot.GetChild(0).name == "spot_geti_toykey");
        KeptSometimes(() => Hints("maze", 10).Where((t, i) => t == "maze" + i).Any());
    }

    [Fact]
    public void A_wrong_code_is_refused_with_its_sound_and_the_seventh_miss_shows_the_hint()
    {
        Open("drumroom");
        var d = string.Concat(Hints("drumpost", 6).Select(t => t.Substring("drumpost_".Length)));
        // One more than the right code, so it is always refused.
        var wrong = (int.Parse(d.Substring(0, 3)) - int.Parse(d.Substring(3)) + 1).ToString();
        Dial(wrong);
        // The first Dial was miss 1. These clicks are misses 2 to 7, and the hint must stay hidden
        // before each.
        for (int miss = 2; miss <= 7; miss++)
        {
            Assert.Null(Host.Clip("hintclip"));
            Host.Click("unpackbtn");
        }
        Assert.Equal(7, log.Count(l => l == "[sound] click_numlfalse"));
        // After the seventh miss the hint shows at frame 3.
        Assert.Equal(3, Host.Clip("hintclip").currentFrame);
        Assert.Contains("[sound] good_combine", log);
        Assert.NotNull(Host.Clip("puzzleback"));
        Assert.Equal("puzzle", Manager.playerstate);
        Assert.DoesNotContain("[sound] good_numl", log);
        NoException();
    }

    [Fact]
    public void The_return_button_closes_the_puzzle_and_leaves_the_lock_to_try_again()
    {
        Open("bossroom");
        Host.Click("returnbtn");
        Assert.Contains("[sound] click_back", log);
        Assert.Null(Host.Clip("puzzleback"));
        Assert.Equal("freeact", Manager.playerstate);
        Assert.Equal("spot_numl_bossroom", Lit()?.name);
        NoException();
    }
}
