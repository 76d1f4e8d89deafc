// The key locks of level 1: the safe, the piano toy, the crane's power and the crane game, each opened by a
// held try at its spot and solved from what the puzzle shows or plays.
using System.Linq;
using UnityEngine;
using Xunit;

public class KeyLockTests : Play
{
    GameObject spot;

    // Puts the player at the lock, walks a step so the road is scanned, and holds Space till the puzzle opens.
    void Open(string name)
    {
        Start(1);
        Host.Wait(1);
        spot = GameObject.FindGameObjectsWithTag("numl").Single(s => s.name == "spot_numl_" + name);
        Tagged("playerspot").SendMessage("developmove", spot);
        var hand = Manager.transform.FindChild("ui_hand").GetComponent<uicamera_handcircle>();
        Host.Down(KeyCode.D);
        // Walking up to 30 frames, until the hand lights this spot. The road is scanned only once
        // the player moves.
        for (int i = 0; i < 30 && hand.localspot != spot; i++) Host.Wait(Engine.FrameTime);
        Host.Up(KeyCode.D);
        Assert.Equal(spot, hand.localspot);
        Host.Down(KeyCode.Space);
        Host.Wait(3);
        Host.Up(KeyCode.Space);
        Assert.Equal("puzzle", Manager.playerstate);
        // Only this lock's stage is a child of the spot.
        Assert.Contains(Host.ShownStages(), s => s.transform.parent == spot.transform);
    }

    // The right answer: the good sound, the spot unlocked, the puzzle closed and play free again.
    void Unlocked()
    {
        Host.Wait(3);
        Assert.Contains("[sound] good_numl", log);
        Assert.True(spot.GetComponent<spot_numlcommon>().isunlock);
        Assert.DoesNotContain(Host.ShownStages(), s => s.transform.parent == spot.transform);
        Assert.Equal("freeact", Manager.playerstate);
        NoException();
    }

    static int Frame(string clip) => Host.Clip(clip).currentFrame;

    // The lock opened on a fresh game as a held try opens it.
    static void Opened(string name) => Manager.SendMessage("puzzlego", GameObject.FindGameObjectsWithTag("numl").Single(s => s.name == "spot_numl_" + name));

    [Fact]
    public void Safebox_takes_the_four_fingerprinted_digits_in_the_right_order_and_shows_the_open_safe()
    {
        Open("safebox");
        // the fingerprints lie on four of the digit buttons; their order is found by trying
        var marked = Enumerable.Range(0, 10).Where(d => Enumerable.Range(0, 4)
            .Any(j => Host.Clip("jimoon" + j).x == Host.Clip("up" + d + "btn").x && Host.Clip("jimoon" + j).y == Host.Clip("up" + d + "btn").y)).ToArray();
        Assert.Equal(4, marked.Length);
        for (int i = 0; i < 4; i++) Host.Click("up" + marked[0] + "btn");   // one digit four times is never the code
        Host.Click("unpackbtn");
        Assert.All(Enumerable.Range(0, 4), i => Assert.Equal(1, Frame("num" + i + "clip")));   // refused: the panels clear
        int tries = 1;
        // Tries the 24 orders of the four digits and stops once the unpack button is gone, which
        // means unlocked. tries counts every submission, including the first refusal.
        foreach (var order in Orders(marked))
        {
            if (Host.Clip("unpackbtn") == null) break;
            foreach (var d in order) Host.Click("up" + d + "btn");
            Host.Click("unpackbtn");
            tries++;
        }
        Unlocked();
        // All submissions but the last, right one were refused: tries − 1.
        Assert.Equal(tries - 1, log.Count(l => l == "[sound] click_numfalse"));   // the wrong sound for the refusals only
        Assert.Equal(70, spot.transform.parent.FindChild("mesh_safebox_op").position.z);
        Assert.Equal(64, spot.transform.position.z);
        KeptSometimes(() =>
        {
            SaveTests.UiSave.SendMessage("savego", 1);
            return Enumerable.Range(0, 4).Any(i => PlayerPrefs.GetString("1slotpass_5")[i] == '0' + i);
        });
    }

    /// <summary>
    /// All orderings. Equal digits are dropped together, so the digits must be distinct.
    /// </summary>
    static System.Collections.Generic.IEnumerable<int[]> Orders(int[] digits) => digits.Length == 1 ? new[] { digits } :
        digits.SelectMany(d => Orders(digits.Where(e => e != d).ToArray()).Select(rest => rest.Prepend(d).ToArray()));

    [Fact]
    public void Pianotoy_opens_on_the_three_keys_of_the_tune_it_plays()
    {
        Open("pianotoy");
        Host.Wait(1.5f);
        // the notes are named by their key: 0do, 1re, ... 7do
        var tune = log.Where(l => System.Text.RegularExpressions.Regex.IsMatch(l, @"^\[sound\] \d[a-z]+$")).ToList();
        Assert.Equal(3, tune.Count);
        foreach (var note in tune)
        {
            // note[8] is the first character after "[sound] ", which is the key's digit.
            Host.Click("up" + note[8] + "btn");
            Host.Wait(0.3f);
        }
        Unlocked();
    }

    [Fact]
    public void Cranepower_switches_off_the_sum_down_to_the_shown_power()
    {
        Open("cranepower");
        // Two panels make one number. Frames 4 and 7 give 47.
        int have = Frame("pass0word") * 10 + Frame("pass1word"), want = Frame("unpack0word") * 10 + Frame("unpack1word");
        var values = Enumerable.Range(0, 8).Select(i => Frame("hint" + i + "num")).ToArray();
        // Bit i of m switches off value i. The first subset summing to have − want is used, and
        // First throws if none does.
        int set = Enumerable.Range(0, 256).First(m => Enumerable.Range(0, 8).Where(i => (m >> i & 1) == 1).Sum(i => values[i]) == have - want);
        for (int i = 0; i < 8; i++)
            if ((set >> i & 1) == 1) Host.Click("num" + i + "clip");
        Host.Click("unpackbtn");
        Unlocked();
        // A draw counts as kept when some hint i shows i + 1.
        KeptSometimes(() => { Opened("cranepower"); return Enumerable.Range(0, 8).Any(i => Frame("hint" + i + "num") == i + 1); });
    }

    [Fact]
    public void Cranegame_drops_the_hook_on_the_marked_doll_and_gives_it()
    {
        Open("cranegame");
        // Saved now, so the slot can be reloaded after the win to try the miss.
        SaveTests.UiSave.SendMessage("savego", 1);   // a slot saved before the win
        var doll = Enumerable.Range(1, 5).Select(i => Host.Clip("doll" + i)).Single(d => d.currentFrame == 1);
        Host.MouseDown("btn_r");
        // The hook moves right until within 20 px of the doll, for at most 300 frames.
        for (int i = 0; i < 300 && Host.Clip("hook").x < doll.x - 20; i++) Host.Wait(Engine.FrameTime);
        Host.MouseUp("btn_r");
        Host.Click("btn_c");
        Unlocked();
        Assert.Empty(spot.transform.FindChild("puzzle").GetComponent<MovieClipOverlayCameraBehaviour>().stage.shown);
        Assert.Contains("lit: spot=spot_geti_doll ", Host.Show());
        Assert.NotNull(spot.transform.parent.FindChild("spot_geti_doll"));
        Host.Key(KeyCode.Escape);                       // back to the slot saved before the win, and try again:
        Host.Click("slot1window");
        Host.Wait(1);
        Hold(KeyCode.Space, 3);
        // The hook's y before dropping. After 3 s it must be back there, with the lock still shut.
        var y = Host.Clip("hook").y;
        Host.Click("btn_c");                            // dropped on no doll, the hook lifts nothing
        Host.Wait(3);
        Assert.Equal(y, Host.Clip("hook").y);
        Assert.False(spot.GetComponent<spot_numlcommon>().isunlock);
        KeptSometimes(() => { Opened("cranegame"); return Enumerable.Range(1, 5).Any(i => Frame("doll" + i) == i); });
    }
}
