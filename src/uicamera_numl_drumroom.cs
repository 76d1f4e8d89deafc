/*
 * Runs a three-dial number lock puzzle drawn on a pumpkin Stage overlay. At start it picks two
 * three-digit numbers; their difference becomes the target code, and the two numbers are painted
 * onto six hint sprites in the scene. puzzleopen builds the background, dials, arrow buttons and
 * return/unpack buttons, and each button's mouse event is routed back to a same-named method on
 * this GameObject. The dial digits live in localword and the code in password. unpackbtnpress
 * compares them, counts misses to pop up a hint overlay, and on a match plays a success clip that
 * then closes the puzzle through the game manager. puzzlesave and puzzleload keep the numbers and
 * dial state per slot in PlayerPrefs.
 */
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using pumpkin.display;
using pumpkin.events;
using pumpkin.swf;
[System.Serializable]
public class uicamera_numl_drumroom : MonoBehaviour
{
    /// <summary>
    /// Screen size in pixels, read once in Start; the return and unpack buttons are anchored to the
    /// bottom corners with it.
    /// </summary>
    private float ww;
    private float hh;
    /// <summary>
    /// Scale factors from a 1280x800 layout to the current screen, e.g. a 1920-wide screen gives
    /// per_x 1.5; every position and scale in puzzleopen is multiplied by them.
    /// </summary>
    private float per_x;
    private float per_y;
    private Stage stage;
    public pumpkin.display.MovieClip puzzleback;
    public pumpkin.display.MovieClip unpackbtn;
    public pumpkin.display.MovieClip unpackbtngreen;
    public pumpkin.display.MovieClip returnbtn;
    public pumpkin.display.MovieClip successclip;
    public pumpkin.display.MovieClip unpackbtngr;
    private string hintname;
    /// <summary>
    /// Target digits, filled from canstring by hintinit and compared element by element with
    /// localword.
    /// </summary>
    public int[] password = new[] {1, 1, 1};
    /// <summary>
    /// Current dial digits 0-9; a digit of 0 is shown as frame 10 of its number clip, and any other
    /// digit d as frame d.
    /// </summary>
    public int[] localword = new[] {1, 1, 1};
    private GameObject hintgroup;
    private GameObject hintnum0;
    private GameObject hintnum1;
    private GameObject hintnum2;
    private GameObject hintnum3;
    private GameObject hintnum4;
    private GameObject hintnum5;
    /// <summary>
    /// The two numbers shown as hints; can = aan - ban is the code the dials must match.
    /// </summary>
    private int aan;
    private int ban;
    private int can;
    private string aanstring;
    private string banstring;
    private string canstring;
    private string localstring;
    public pumpkin.display.MovieClip num0clip;
    public pumpkin.display.MovieClip num1clip;
    public pumpkin.display.MovieClip num2clip;
    public pumpkin.display.MovieClip up0btn;
    public pumpkin.display.MovieClip up1btn;
    public pumpkin.display.MovieClip up2btn;
    public pumpkin.display.MovieClip down0btn;
    public pumpkin.display.MovieClip down1btn;
    public pumpkin.display.MovieClip down2btn;
    /// <summary>
    /// Count of wrong unpack attempts; it is lowered, not reset, each time a hint is shown.
    /// </summary>
    private int missnumber;
    public pumpkin.display.MovieClip hintclip;
    public virtual void Start ()
    {
        // Start must run before puzzleopen, because the stage and the scale factors set here are
        // used by every clip placement.
        stage = ((MovieClipOverlayCameraBehaviour) gameObject.GetComponent(typeof(MovieClipOverlayCameraBehaviour))).stage;
        ww = Screen.width;
        hh = Screen.height;
        per_x = ww / 1280;
        per_y = hh / 800;
        passwordinit();
    }
    
    public virtual void puzzlesave ( int slot  )
    {
        // Digits are joined through empty strings so they concatenate as text (3, 8, 0 becomes
        // "380") rather than add as ints; puzzleload reads this key back as canstring, so can
        // needs no key of its own.
        PlayerPrefs.SetString(slot + "slotpass_3", password[0] + "" + password[1] + "" + password[2]);
        PlayerPrefs.SetString(slot + "slotlocal_3", localword[0] + "" + localword[1] + "" + localword[2]);
        PlayerPrefs.SetString(slot + "slotlaan_3", aanstring);
        PlayerPrefs.SetString(slot + "slotlban_3", banstring);
    }
    
    public virtual void puzzleload ( int slot  )
    {
        // Replaces the values passwordinit chose, then hintinit rebuilds both digit arrays and the
        // hint textures from the restored strings.
        aanstring = PlayerPrefs.GetString(slot + "slotlaan_3");
        banstring = PlayerPrefs.GetString(slot + "slotlban_3");
        canstring = PlayerPrefs.GetString(slot + "slotpass_3");
        localstring = PlayerPrefs.GetString(slot + "slotlocal_3");
        hintinit();
    }
    
    public virtual void puzzleswfinit ( pumpkin.display.MovieClip targetswf  )
    {
        // Adds the clip to the stage and freezes it on its current frame; callers use gotoAndStop
        // or gotoAndPlay afterwards when they need another frame.
        stage.addChild(targetswf);
        targetswf.looping = false;
        targetswf.stop();
    }
    
    public virtual void passwordinit ()
    {
        // Difficulty 0: integer Random.Range excludes its upper bound, so aan is 500-980 in steps
        // of 10 and ban is 100-400 in hundreds, giving can 100-880, e.g. 730 - 300 = 430.
        if (PlayerPrefs.GetInt("difficult") == 0)
        {
            aan = UnityEngine.Random.Range(50, 99) * 10;
            ban = UnityEngine.Random.Range(1, 5) * 100;
        }
        else
        {
            // Other difficulty: ban is 100-390 in tens, so can is 110-880 and may need a borrow,
            // e.g. 730 - 270 = 460. In both branches can stays three digits, as hintinit's
            // Substring calls need.
            aan = UnityEngine.Random.Range(50, 99) * 10;
            ban = UnityEngine.Random.Range(10, 40) * 10;
        }
        can = aan - ban;
        aanstring = aan.ToString();
        banstring = ban.ToString();
        canstring = can.ToString();
        // Starting dial position, 111-998; it may contain zeros, e.g. 205.
        localstring = UnityEngine.Random.Range(111, 999).ToString();
        hintinit();
    }
    
    public virtual void hintinit ()
    {
        // Each string is split into exactly three characters, so every string must be at least
        // three long.
        password[0] = UnityScript.Lang.UnityBuiltins.parseInt(canstring.Substring(0, 1));
        password[1] = UnityScript.Lang.UnityBuiltins.parseInt(canstring.Substring(1, 1));
        password[2] = UnityScript.Lang.UnityBuiltins.parseInt(canstring.Substring(2, 1));
        localword[0] = UnityScript.Lang.UnityBuiltins.parseInt(localstring.Substring(0, 1));
        localword[1] = UnityScript.Lang.UnityBuiltins.parseInt(localstring.Substring(1, 1));
        localword[2] = UnityScript.Lang.UnityBuiltins.parseInt(localstring.Substring(2, 1));
        hintname = "drumpost";
        // The hint group is found by the tag hint_drumpost and needs children drumpost0 to
        // drumpost5; the first three show aan's digits and the last three show ban's.
        hintgroup = GameObject.FindGameObjectWithTag("hint_" + hintname).gameObject;
        hintnum0 = hintgroup.gameObject.transform.FindChild(hintname + "0").gameObject;
        hintnum1 = hintgroup.gameObject.transform.FindChild(hintname + "1").gameObject;
        hintnum2 = hintgroup.gameObject.transform.FindChild(hintname + "2").gameObject;
        hintnum3 = hintgroup.gameObject.transform.FindChild(hintname + "3").gameObject;
        hintnum4 = hintgroup.gameObject.transform.FindChild(hintname + "4").gameObject;
        hintnum5 = hintgroup.gameObject.transform.FindChild(hintname + "5").gameObject;
        // Each texture comes from the Resources path pixel/drumpost_<digit>, e.g. aan 730 loads
        // drumpost_7, drumpost_3 and drumpost_0.
        hintnum0.renderer.material.mainTexture = (Texture)Resources.Load("pixel/" + hintname + "_" + aanstring.Substring(0, 1), typeof(Texture));
        hintnum1.renderer.material.mainTexture = (Texture)Resources.Load("pixel/" + hintname + "_" + aanstring.Substring(1, 1), typeof(Texture));
        hintnum2.renderer.material.mainTexture = (Texture)Resources.Load("pixel/" + hintname + "_" + aanstring.Substring(2, 1), typeof(Texture));
        hintnum3.renderer.material.mainTexture = (Texture)Resources.Load("pixel/" + hintname + "_" + banstring.Substring(0, 1), typeof(Texture));
        hintnum4.renderer.material.mainTexture = (Texture)Resources.Load("pixel/" + hintname + "_" + banstring.Substring(1, 1), typeof(Texture));
        hintnum5.renderer.material.mainTexture = (Texture)Resources.Load("pixel/" + hintname + "_" + banstring.Substring(2, 1), typeof(Texture));
    }
    
    public virtual void puzzleopen ()
    {
        string puzzlename = "drumroom";
        // Every clip gets a name so that removeswf can later find and remove it by that name.
        puzzleback = new pumpkin.display.MovieClip("Flashs/numl_" + puzzlename + ".swf:" + "background");
        puzzleback.x = 0;
        puzzleback.y = 0;
        puzzleback.scaleX = 2 * per_x;
        puzzleback.scaleY = 2 * per_y;
        puzzleback.name = "puzzleback";
        puzzleback.looping = false;
        puzzleswfinit(puzzleback);
        num0clip = new pumpkin.display.MovieClip("Flashs/numl_" + puzzlename + ".swf:" + "numberclip");
        num0clip.x = 477.9f * per_x;
        num0clip.y = 271.9f * per_y;
        num0clip.scaleX = 2 * per_x;
        num0clip.scaleY = 2 * per_y;
        num0clip.name = "num" + "0" + "clip";
        puzzleswfinit(num0clip);
        num1clip = new pumpkin.display.MovieClip("Flashs/numl_" + puzzlename + ".swf:" + "numberclip");
        num1clip.x = 620.9f * per_x;
        num1clip.y = 254.4f * per_y;
        num1clip.scaleX = 2 * per_x;
        num1clip.scaleY = 2 * per_y;
        num1clip.name = "num" + "1" + "clip";
        puzzleswfinit(num1clip);
        num2clip = new pumpkin.display.MovieClip("Flashs/numl_" + puzzlename + ".swf:" + "numberclip");
        num2clip.x = 749.4f * per_x;
        num2clip.y = 243.4f * per_y;
        num2clip.scaleX = 2 * per_x;
        num2clip.scaleY = 2 * per_y;
        num2clip.name = "num" + "2" + "clip";
        puzzleswfinit(num2clip);
        up0btn = new pumpkin.display.MovieClip("Flashs/numl_" + puzzlename + ".swf:" + "btn_up");
        up0btn.x = 519.9f * per_x;
        up0btn.y = 300.9f * per_y;
        up0btn.scaleX = 0.4f * per_x;
        up0btn.scaleY = 0.4f * per_y;
        // The listener calls the method named up0btnpress on this GameObject, so the string must
        // match a method name below.
        up0btn.addGameObjectEventListener(MouseEvent.MOUSE_DOWN, gameObject, "up" + "0" + "btnpress");
        up0btn.name = "up" + "0" + "btn";
        puzzleswfinit(up0btn);
        up1btn = new pumpkin.display.MovieClip("Flashs/numl_" + puzzlename + ".swf:" + "btn_up");
        up1btn.x = 663.9f * per_x;
        up1btn.y = 288.9f * per_y;
        up1btn.scaleX = 0.4f * per_x;
        up1btn.scaleY = 0.4f * per_y;
        up1btn.addGameObjectEventListener(MouseEvent.MOUSE_DOWN, gameObject, "up" + "1" + "btnpress");
        up1btn.name = "up" + "1" + "btn";
        puzzleswfinit(up1btn);
        up2btn = new pumpkin.display.MovieClip("Flashs/numl_" + puzzlename + ".swf:" + "btn_up");
        up2btn.x = 793.9f * per_x;
        up2btn.y = 278.9f * per_y;
        up2btn.scaleX = 0.4f * per_x;
        up2btn.scaleY = 0.4f * per_y;
        up2btn.addGameObjectEventListener(MouseEvent.MOUSE_DOWN, gameObject, "up" + "2" + "btnpress");
        up2btn.name = "up" + "2" + "btn";
        puzzleswfinit(up2btn);
        down0btn = new pumpkin.display.MovieClip("Flashs/numl_" + puzzlename + ".swf:" + "btn_down");
        down0btn.x = 521.9f * per_x;
        down0btn.y = 462.9f * per_y;
        down0btn.scaleX = 2 * per_x;
        down0btn.scaleY = 2 * per_y;
        down0btn.addGameObjectEventListener(MouseEvent.MOUSE_DOWN, gameObject, "down" + "0" + "btnpress");
        down0btn.name = "down" + "0" + "btn";
        puzzleswfinit(down0btn);
        down1btn = new pumpkin.display.MovieClip("Flashs/numl_" + puzzlename + ".swf:" + "btn_down");
        down1btn.x = 663.9f * per_x;
        down1btn.y = 440.9f * per_y;
        down1btn.scaleX = 2 * per_x;
        down1btn.scaleY = 2 * per_y;
        down1btn.addGameObjectEventListener(MouseEvent.MOUSE_DOWN, gameObject, "down" + "1" + "btnpress");
        down1btn.name = "down" + "1" + "btn";
        puzzleswfinit(down1btn);
        down2btn = new pumpkin.display.MovieClip("Flashs/numl_" + puzzlename + ".swf:" + "btn_down");
        down2btn.x = 789.9f * per_x;
        down2btn.y = 434.9f * per_y;
        down2btn.scaleX = 2 * per_x;
        down2btn.scaleY = 2 * per_y;
        down2btn.addGameObjectEventListener(MouseEvent.MOUSE_DOWN, gameObject, "down" + "2" + "btnpress");
        down2btn.name = "down" + "2" + "btn";
        puzzleswfinit(down2btn);
        // Shows the starting digits; any zero is then redrawn on frame 10, where the zero glyph
        // sits.
        num0clip.gotoAndStop(localword[0]);
        num1clip.gotoAndStop(localword[1]);
        num2clip.gotoAndStop(localword[2]);
        if (localword[0] == 0)
        num0clip.gotoAndStop(10);
        if (localword[1] == 0)
        num1clip.gotoAndStop(10);
        if (localword[2] == 0)
        num2clip.gotoAndStop(10);
        // The return and unpack buttons sit 140 scaled pixels in from the bottom-left and
        // bottom-right corners.
        returnbtn = new pumpkin.display.MovieClip("Flashs/numlcommon.swf:" + "returnbtn");
        returnbtn.x = 140 * per_x;
        returnbtn.y = hh - 140 * per_y;
        returnbtn.addGameObjectEventListener(MouseEvent.MOUSE_UP, gameObject, "returnbtnpress");
        returnbtn.name = "returnbtn";
        puzzleswfinit(returnbtn);
        unpackbtn = new pumpkin.display.MovieClip("Flashs/numlcommon.swf:" + "unpackbtn");
        unpackbtn.x = ww - 140 * per_x;
        unpackbtn.y = hh - 140 * per_y;
        unpackbtn.addGameObjectEventListener(MouseEvent.MOUSE_DOWN, gameObject, "unpackbtnpress");
        unpackbtn.name = "unpackbtn";
        puzzleswfinit(unpackbtn);
        // The green unpack clip is placed exactly over unpackbtn and parked on its last frame; a
        // wrong code replays it from frame 1, and successarrange parks it again.
        unpackbtngr = new pumpkin.display.MovieClip("Flashs/numlcommon.swf:" + "unpackbtngreen");
        unpackbtngr.x = ww - 140 * per_x;
        unpackbtngr.y = hh - 140 * per_y;
        unpackbtngr.name = "unpackbtngr";
        puzzleswfinit(unpackbtngr);
        unpackbtngr.gotoAndStop(unpackbtngr.totalFrames);
    }
    public virtual void up0btnpress ()
    {
        // Wraps 9 to 0, shown on frame 10; otherwise digit d becomes d+1 on frame d+1.
        if (localword[0] == 9)
        {
            localword[0] = 0;
            num0clip.gotoAndStop(10);
        }
        else
        {
            localword[0] = localword[0] + 1;
            num0clip.gotoAndStop(localword[0]);
        }
        // Replays the button's press animation from frame 2, then plays a random click sound.
        up0btn.gotoAndPlay(2);
        randomtak();
    }
    
    public virtual void up1btnpress ()
    {
        if (localword[1] == 9)
        {
            localword[1] = 0;
            num1clip.gotoAndStop(10);
        }
        else
        {
            localword[1] = localword[1] + 1;
            num1clip.gotoAndStop(localword[1]);
        }
        up1btn.gotoAndPlay(2);
        randomtak();
    }
    
    public virtual void up2btnpress ()
    {
        if (localword[2] == 9)
        {
            localword[2] = 0;
            num2clip.gotoAndStop(10);
        }
        else
        {
            localword[2] = localword[2] + 1;
            num2clip.gotoAndStop(localword[2]);
        }
        up2btn.gotoAndPlay(2);
        randomtak();
    }
    
    public virtual void down0btnpress ()
    {
        // Decrements with wraparound: 1 goes to 0 on frame 10, 0 wraps to 9 on frame 9, and any
        // other d goes to d-1.
        if (localword[0] == 1)
        {
            localword[0] = 0;
            num0clip.gotoAndStop(10);
        }
        else if (localword[0] == 0)
        {
            localword[0] = 9;
            num0clip.gotoAndStop(9);
        }
        else
        {
            localword[0] = localword[0] - 1;
            num0clip.gotoAndStop(localword[0]);
        }
        down0btn.gotoAndPlay(2);
        randomtak();
    }
    
    public virtual void down1btnpress ()
    {
        if (localword[1] == 1)
        {
            localword[1] = 0;
            num1clip.gotoAndStop(10);
        }
        else if (localword[1] == 0)
        {
            localword[1] = 9;
            num1clip.gotoAndStop(9);
        }
        else
        {
            localword[1] = localword[1] - 1;
            num1clip.gotoAndStop(localword[1]);
        }
        down1btn.gotoAndPlay(2);
        randomtak();
    }
    
    public virtual void down2btnpress ()
    {
        if (localword[2] == 1)
        {
            localword[2] = 0;
            num2clip.gotoAndStop(10);
        }
        else if (localword[2] == 0)
        {
            localword[2] = 9;
            num2clip.gotoAndStop(9);
        }
        else
        {
            localword[2] = localword[2] - 1;
            num2clip.gotoAndStop(localword[2]);
        }
        down2btn.gotoAndPlay(2);
        randomtak();
    }
    
    public virtual void returnbtnpress ()
    {
        // Both messages go to objects found by tag, so the tagged viewcamera and gamemanager
        // objects must exist in the scene.
        GameObject.FindGameObjectWithTag("viewcamera").SendMessage("oneshotsound", "click_back");
        // Hands this object's parent to the game manager's puzzleclose.
        GameObject.FindGameObjectWithTag("gamemanager").SendMessage("puzzleclose", transform.parent.gameObject);
    }
    
    public virtual void removeswf ( string namae  )
    {
        // Looks the child up by name and does nothing when it is absent, so removing a clip twice,
        // or one never created, has no effect.
        if (stage.getChildByName(namae) != null)
        stage.removeChild(stage.getChildByName(namae));
    }
    
    public virtual void randomtak ()
    {
        // Integer Range excludes 7, so the sound is one of tak0 to tak6.
        var ran = UnityEngine.Random.Range(0, 7);
        GameObject.FindGameObjectWithTag("viewcamera").SendMessage("oneshotsound", "tak" + ran);
    }
    
    public virtual void unpackbtnpress ()
    {
        // check
        if (password.SequenceEqual(localword))
        successarrange();
        else
        {
            // Hint threshold: at difficulty 0 the hint appears on the 7th miss and the count drops
            // by 2 to 5, so every 2nd miss after that shows it again. At difficulty 1 it appears
            // on the 12th miss and drops by 5 to 7, so every 5th miss after that.
            missnumber++;
            if (missnumber > 6 + PlayerPrefs.GetInt("difficult") * 5)
            {
                missnumber -= 2 + PlayerPrefs.GetInt("difficult") * 3;
                showhint();
            }
            // Replays the green unpack clip from its first frame as failure feedback.
            unpackbtngr.gotoAndPlay(1);
            GameObject.FindGameObjectWithTag("viewcamera").SendMessage("oneshotsound", "click_numlfalse");
        }
    }
    
    public virtual void showhint ()
    {
        GameObject.FindGameObjectWithTag("viewcamera").SendMessage("oneshotsound", "good_combine");
        // A fresh hint overlay is built on each call, centred on frame 3, and added straight to
        // the stage rather than through puzzleswfinit.
        hintclip = new pumpkin.display.MovieClip("Flashs/numlcommon.swf:" + "hintclip");
        hintclip.gotoAndStop(3);
        hintclip.x = ww / 2;
        hintclip.y = hh / 2;
        hintclip.scaleX = per_x * 2;
        hintclip.scaleY = per_y * 2.2f;
        hintclip.name = "hintclip";
        hintclip.addGameObjectEventListener(MouseEvent.MOUSE_DOWN, gameObject, "hintpress");
        // Alpha starts at 3, so hintdelete, which subtracts 0.02 per frame, runs about 145 frames
        // before alpha drops below 0.1.
        hintclip.alpha = 3f;
        stage.addChild(hintclip);
    }
    
    public virtual void hintpress ()
    {
        // The tap listener is removed first so that further taps cannot add more frame listeners.
        hintclip.removeGameObjectEventListener(MouseEvent.MOUSE_DOWN, gameObject, "hintpress");
        // From here on, hintdelete runs on every frame of the clip.
        hintclip.addEventListener(CEvent.ENTER_FRAME, e => hintdelete());
        GameObject.FindGameObjectWithTag("viewcamera").SendMessage("oneshotsound", "click_back");
    }
    
    public virtual void hintdelete ()
    {
        // Fades the hint; once alpha falls below 0.1, the clip is taken off the stage by name.
        hintclip.alpha = hintclip.alpha - 0.02f;
        if (hintclip.alpha < 0.1f)
        removeswf("hintclip");
    }
    
    public virtual void puzzleremove ()
    {
        // Removes every clip puzzleopen created, plus the success clip; removeswf skips names that
        // are not on the stage.
        for (int i = 0; i < 3; i++)
        {
            removeswf("num" + i + "clip");
            removeswf("up" + i + "btn");
            removeswf("down" + i + "btn");
        }
        removeswf("puzzleback");
        removeswf("unpackbtn");
        removeswf("returnbtn");
        removeswf("successclip");
        removeswf("unpackbtngr");
    }
    
    public virtual void successarrange ()
    {
        // Clears the dials and arrow buttons, while puzzleback and the green unpack clip stay
        // visible behind the success animation.
        for (int i = 0; i < 4; i++)
        {
            removeswf("num" + i + "clip");
            removeswf("up" + i + "btn");
            removeswf("down" + i + "btn");
        }
        removeswf("unpackbtn");
        removeswf("returnbtn");
        // Tells the parent object the lock is solved before the success animation starts.
        transform.parent.gameObject.SendMessage("unlocksuccess");
        unpackbtngr.gotoAndStop(unpackbtngr.totalFrames);
        GameObject.FindGameObjectWithTag("viewcamera").SendMessage("oneshotsound", "good_numl");
        successclip = new pumpkin.display.MovieClip("Flashs/numlcommon.swf:" + "successclip");
        successclip.x = ww / 2;
        successclip.y = hh / 2;
        successclip.name = "successclip";
        // successdelete runs on every frame to check whether the animation is near its end.
        successclip.addEventListener(CEvent.ENTER_FRAME, e => successdelete());
        puzzleswfinit(successclip);
        successclip.gotoAndPlay(1);
    }
    
    public virtual void successdelete ()
    {
        // Two frames before the last, the success clip is removed and returnbtnpress closes the
        // puzzle, with the same back sound and game manager call as the return button.
        if (successclip.currentFrame >= successclip.totalFrames - 2)
        {
            removeswf("successclip");
            returnbtnpress();
        }
    }
    
}
