/*
 * Runs a piano-key puzzle on a Flash-style overlay stage. Start caches the stage and the screen
 * scale factors and picks one of three three-note passwords, so it must run before puzzleopen.
 * puzzleopen builds the background, number display, eight keys and the repeat, return and unpack
 * clips, and plays the password melody. Each key press flashes the number clip, plays its note,
 * shifts the key into a window of the last three keys and compares it with the password. A match
 * clears the controls, tells the parent object and plays a success clip whose per-frame listener
 * closes the puzzle near its end.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class uicamera_numl_pianotoy : MonoBehaviour
{
    /// <summary>
    /// Screen size in pixels, cached once in Start and used for the layouts that are anchored to
    /// the right or bottom edge.
    /// </summary>
    private float ww = 0;
    private float hh = 0;
    /// <summary>
    /// Scale from the 1280x800 design layout to the real screen, e.g. 1920x1200 gives per_x = 1.5
    /// and per_y = 1.5, so a key placed at x 302 lands at 453.
    /// </summary>
    private float per_x = 0;
    private float per_y = 0;

    /// <summary>
    /// Taken from the overlay camera component in Start; every clip this class shows is added to it
    /// and later removed from it by name.
    /// </summary>
    private pumpkin.display.Stage stage;
    public pumpkin.display.MovieClip puzzleback;
    public pumpkin.display.MovieClip repeatbtn;
    public pumpkin.display.MovieClip unpackbtngreen;
    public pumpkin.display.MovieClip returnbtn;

    public pumpkin.display.MovieClip successclip;
    public pumpkin.display.MovieClip failclip;
    public pumpkin.display.MovieClip unpackbtngr;
    public pumpkin.display.MovieClip num0clip;

    public pumpkin.display.MovieClip piano0btn;
    public pumpkin.display.MovieClip piano1btn;
    public pumpkin.display.MovieClip piano2btn;
    public pumpkin.display.MovieClip piano3btn;
    public pumpkin.display.MovieClip piano4btn;
    public pumpkin.display.MovieClip piano5btn;
    public pumpkin.display.MovieClip piano6btn;
    public pumpkin.display.MovieClip piano7btn;
    public pumpkin.display.MovieClip piano8btn;
    public pumpkin.display.MovieClip piano9btn;
    public pumpkin.display.MovieClip piano10btn;
    public pumpkin.display.MovieClip piano11btn;

    private string hintname;
    /// <summary>
    /// Index i is the sound name played for key i, so key 3 plays "3pa"; passwordsound hard-codes
    /// the same strings for each password.
    /// </summary>
    private string[] doremi = {"0do", "1re", "2mi", "3pa", "4sol", "5ra", "6si", "7do" };

    /// <summary>
    /// Selects both the password in passwordinit and the melody in passwordsound, so each pick's
    /// digits and notes must stay in step.
    /// </summary>
    private int pick;
    /// <summary>
    /// Overwritten by passwordinit, since the pick is always 0, 1 or 2.
    /// </summary>
    private int[] password = { 1, 1, 1 };
    /// <summary>
    /// The last three keys pressed, oldest first; none of the passwords is all zeros, so the
    /// starting window cannot match.
    /// </summary>
    private int[] localword = { 0, 0, 0 };

    private int missnumber = 0;
    public pumpkin.display.MovieClip hintclip;
    public void Start()
    {
        // Requires a MovieClipOverlayCameraBehaviour on the same object; without one the cast
        // yields null and reading stage throws.
        stage = ((MovieClipOverlayCameraBehaviour)GetComponent(typeof(MovieClipOverlayCameraBehaviour))).stage;
        ww = Screen.width;
        hh = Screen.height;
        per_x = ww / 1280;
        per_y = hh / 800;
        // The password is chosen only here, so reopening the puzzle keeps the same one until the
        // component is started again.
        passwordinit();
    }
    public void puzzleload(int slot)
    {

    }

    public void puzzlesave(int slot)
    {

    }
    public void removeswf(string namae)
    {
        // Does nothing when no child has that name, which lets the cleanup code ask for clips that
        // are not on the stage.
        if (stage.getChildByName(namae) != null)
            stage.removeChild(stage.getChildByName(namae));
    }
    public void puzzleswfinit(pumpkin.display.MovieClip targetswf)
    {
        // Adds the clip to the stage, turns off looping and halts it; callers pick a frame
        // afterwards with gotoAndStop or gotoAndPlay.
        stage.addChild(targetswf);
        targetswf.looping = false;
        targetswf.stop();
    }
    /// <summary>
    /// Fisher-Yates shuffle in place: each slot from the end down to 1 swaps with a random slot
    /// from 0 to p inclusive, since the int Random.Range excludes its upper bound; arrays of length
    /// 0 or 1 stay unchanged.
    /// </summary>
    public void shuffle(int[] target)
    {
        for (int p = target.Length - 1; p > 0; p--)
        {
            int n = UnityEngine.Random.Range(0, p + 1);
            int temp = target[p];
            target[p] = target[n];
            target[n] = temp;
        }
    }
    public void passwordinit()
    {
        // The int overload excludes 3, so pick is 0, 1 or 2 with equal chance.
        pick = UnityEngine.Random.Range(0, 3);
        if (pick == 0)
        {
            password[0] = 2;
            password[1] = 5;
            password[2] = 7;
        }
        else if (pick == 1)
        {
            password[0] = 6;
            password[1] = 4;
            password[2] = 0;
        }
        else if (pick == 2)
        {
            password[0] = 5;
            password[1] = 1;
            password[2] = 3;
        }
    }
    /// <summary>
    /// Each note waits 0.4 s first, so the three notes sound at 0.4, 0.8 and 1.2 s. They are
    /// doremi[password[i]] in order, e.g. pick 0 gives keys 2, 5, 7 and plays "2mi", "5ra", "7do";
    /// the else branch serves pick 2.
    /// </summary>
    public IEnumerator passwordsound()
    {
        if (pick == 0)
        {
            yield return new WaitForSeconds(0.4f);
            GameObject.FindGameObjectWithTag("viewcamera").SendMessage("oneshotsound", "2mi");
            yield return new WaitForSeconds(0.4f);
            GameObject.FindGameObjectWithTag("viewcamera").SendMessage("oneshotsound", "5ra");
            yield return new WaitForSeconds(0.4f);
            GameObject.FindGameObjectWithTag("viewcamera").SendMessage("oneshotsound", "7do");
        }
        else if (pick == 1)
        {
            yield return new WaitForSeconds(0.4f);
            GameObject.FindGameObjectWithTag("viewcamera").SendMessage("oneshotsound", "6si");
            yield return new WaitForSeconds(0.4f);
            GameObject.FindGameObjectWithTag("viewcamera").SendMessage("oneshotsound", "4sol");
            yield return new WaitForSeconds(0.4f);
            GameObject.FindGameObjectWithTag("viewcamera").SendMessage("oneshotsound", "0do");
        }
        else
        {
            yield return new WaitForSeconds(0.4f);
            GameObject.FindGameObjectWithTag("viewcamera").SendMessage("oneshotsound", "5ra");
            yield return new WaitForSeconds(0.4f);
            GameObject.FindGameObjectWithTag("viewcamera").SendMessage("oneshotsound", "1re");
            yield return new WaitForSeconds(0.4f);
            GameObject.FindGameObjectWithTag("viewcamera").SendMessage("oneshotsound", "3pa");
        }
    }
    public void puzzleopen()
    {
        string namae = "pianotoy";
        // The melody starts before any clip is built, but its first note is delayed 0.4 s.
        StartCoroutine(passwordsound());
        // Assets are addressed as a swf path followed by a symbol name after the colon.
        puzzleback = new pumpkin.display.MovieClip("Flashs/numl_" + namae + ".swf:" + "background");
        puzzleback.x = 1;
        puzzleback.y = 1;
        puzzleback.scaleX = 2 * per_x;
        puzzleback.scaleY = 2 * per_y;
        puzzleback.name = "puzzleback";
        puzzleback.looping = false;
        puzzleswfinit(puzzleback);

        num0clip = new pumpkin.display.MovieClip("Flashs/numl_" + namae + ".swf:" + "numberclip");
        num0clip.x = 0 * per_x;
        num0clip.y = 0 * per_y;
        num0clip.scaleX = 2 * per_x;
        num0clip.scaleY = 2 * per_y;
        // Yields "num0clip", the name that the press handling and both cleanup methods look up.
        num0clip.name = "num" + "0" + "clip";
        puzzleswfinit(num0clip);
        // Frame 13 is the frame press returns to after each flash; while a key is held visible it
        // shows frame key + 1.
        num0clip.gotoAndStop(13);

        // The eight keys step right and upward across the design layout; key 0 is drawn at 0.5
        // scale and the rest at 0.4.
        piano0btn = new pumpkin.display.MovieClip("Flashs/numl_" + namae + ".swf:" + "btn_up");
        piano0btn.x = 302 * per_x;
        piano0btn.y = 582 * per_y;
        piano0btn.scaleX = 0.5f * per_x;
        piano0btn.scaleY = 0.5f * per_y;
        // The handler is found by method name, so "btn0press" must match a public method, and the
        // clip name "up0btn" must match the loops in puzzleremove and successarrange.
        piano0btn.addGameObjectEventListener(pumpkin.events.MouseEvent.MOUSE_DOWN, gameObject, "btn" + "0" + "press");
        piano0btn.name = "up" + "0" + "btn";
        puzzleswfinit(piano0btn);

        piano1btn = new pumpkin.display.MovieClip("Flashs/numl_" + namae + ".swf:" + "btn_up");
        piano1btn.x = 384 * per_x;
        piano1btn.y = 520 * per_y;
        piano1btn.scaleX = 0.4f * per_x;
        piano1btn.scaleY = 0.4f * per_y;
        piano1btn.addGameObjectEventListener(pumpkin.events.MouseEvent.MOUSE_DOWN, gameObject, "btn" + "1" + "press");
        piano1btn.name = "up" + "1" + "btn";
        puzzleswfinit(piano1btn);

        piano2btn = new pumpkin.display.MovieClip("Flashs/numl_" + namae + ".swf:" + "btn_up");
        piano2btn.x = 464 * per_x;
        piano2btn.y = 478 * per_y;
        piano2btn.scaleX = 0.4f * per_x;
        piano2btn.scaleY = 0.4f * per_y;
        piano2btn.addGameObjectEventListener(pumpkin.events.MouseEvent.MOUSE_DOWN, gameObject, "btn" + "2" + "press");
        piano2btn.name = "up" + "2" + "btn";
        puzzleswfinit(piano2btn);

        piano3btn = new pumpkin.display.MovieClip("Flashs/numl_" + namae + ".swf:" + "btn_up");
        piano3btn.x = 536 * per_x;
        piano3btn.y = 438 * per_y;
        piano3btn.scaleX = 0.4f * per_x;
        piano3btn.scaleY = 0.4f * per_y;
        piano3btn.addGameObjectEventListener(pumpkin.events.MouseEvent.MOUSE_DOWN, gameObject, "btn" + "3" + "press");
        piano3btn.name = "up" + "3" + "btn";
        puzzleswfinit(piano3btn);

        piano4btn = new pumpkin.display.MovieClip("Flashs/numl_" + namae + ".swf:" + "btn_up");
        piano4btn.x = 604 * per_x;
        piano4btn.y = 400 * per_y;
        piano4btn.scaleX = 0.4f * per_x;
        piano4btn.scaleY = 0.4f * per_y;
        piano4btn.addGameObjectEventListener(pumpkin.events.MouseEvent.MOUSE_DOWN, gameObject, "btn" + "4" + "press");
        piano4btn.name = "up" + "4" + "btn";
        puzzleswfinit(piano4btn);

        piano5btn = new pumpkin.display.MovieClip("Flashs/numl_" + namae + ".swf:" + "btn_up");
        piano5btn.x = 676 * per_x;
        piano5btn.y = 358 * per_y;
        piano5btn.scaleX = 0.4f * per_x;
        piano5btn.scaleY = 0.4f * per_y;
        piano5btn.addGameObjectEventListener(pumpkin.events.MouseEvent.MOUSE_DOWN, gameObject, "btn" + "5" + "press");
        piano5btn.name = "up" + "5" + "btn";
        puzzleswfinit(piano5btn);

        piano6btn = new pumpkin.display.MovieClip("Flashs/numl_" + namae + ".swf:" + "btn_up");
        piano6btn.x = 738 * per_x;
        piano6btn.y = 326 * per_y;
        piano6btn.scaleX = 0.4f * per_x;
        piano6btn.scaleY = 0.4f * per_y;
        piano6btn.addGameObjectEventListener(pumpkin.events.MouseEvent.MOUSE_DOWN, gameObject, "btn" + "6" + "press");
        piano6btn.name = "up" + "6" + "btn";
        puzzleswfinit(piano6btn);

        piano7btn = new pumpkin.display.MovieClip("Flashs/numl_" + namae + ".swf:" + "btn_up");
        piano7btn.x = 810 * per_x;
        piano7btn.y = 298 * per_y;
        piano7btn.scaleX = 0.4f * per_x;
        piano7btn.scaleY = 0.4f * per_y;
        piano7btn.addGameObjectEventListener(pumpkin.events.MouseEvent.MOUSE_DOWN, gameObject, "btn" + "7" + "press");
        piano7btn.name = "up" + "7" + "btn";
        puzzleswfinit(piano7btn);

        returnbtn = new pumpkin.display.MovieClip("Flashs/numlcommon.swf:" + "returnbtn");
        returnbtn.x = 140 * per_x;
        // Placed 140 scaled pixels up from the bottom edge; the return clip itself is not
        // rescaled.
        returnbtn.y = hh - 140 * per_y;
        returnbtn.addGameObjectEventListener(pumpkin.events.MouseEvent.MOUSE_UP, gameObject, "returnbtnpress");
        returnbtn.name = "returnbtn";
        puzzleswfinit(returnbtn);

        repeatbtn = new pumpkin.display.MovieClip("Flashs/numl_" + namae + ".swf:" + "repeatbtn");
        repeatbtn.x = 951.8f * per_x;
        repeatbtn.y = 484.9f * per_y;
        repeatbtn.scaleX = 2.5f * per_x;
        repeatbtn.scaleY = 2.5f * per_y;

        repeatbtn.addGameObjectEventListener(pumpkin.events.MouseEvent.MOUSE_DOWN, gameObject, "passwordsound");
        repeatbtn.name = "repeatbtn";
        puzzleswfinit(repeatbtn);

        // Shown at its last frame and given no listener; the password check runs from press
        // instead of from a tap here.
        unpackbtngr = new pumpkin.display.MovieClip("Flashs/numlcommon.swf:" + "unpackbtngreen");
        unpackbtngr.x = ww - 140 * per_x;
        unpackbtngr.y = hh - 140 * per_y;
        unpackbtngr.name = "unpackbtngr";
        puzzleswfinit(unpackbtngr);
        unpackbtngr.gotoAndStop(unpackbtngr.totalFrames);

    }
    public void btn0press()
    {
        StartCoroutine(press(0));
    }
    public void btn1press()
    {
        StartCoroutine(press(1));
    }
    public void btn2press()
    {
        StartCoroutine(press(2));
    }
    public void btn3press()
    {
        StartCoroutine(press(3));
    }
    public void btn4press()
    {
        StartCoroutine(press(4));
    }
    public void btn5press()
    {
        StartCoroutine(press(5));
    }
    public void btn6press()
    {
        StartCoroutine(press(6));
    }
    public void btn7press()
    {
        StartCoroutine(press(7));
    }
    /// <summary>
    /// Expects a key from 0 to 7, which both indexes doremi and picks frame table + 1. The window
    /// shifts left and takes the new key, e.g. password {2,5,7} and presses 2, 5, 7 leave localword
    /// {2,5,7}. The check runs only after the 0.1 s flash, and rapid presses each run their own
    /// coroutine.
    /// </summary>
    public IEnumerator press(int table)
    {
        num0clip.gotoAndStop(table + 1);
        GameObject.FindGameObjectWithTag("viewcamera").SendMessage("oneshotsound", doremi[table]);
        localword[0] = localword[1];
        localword[1] = localword[2];
        localword[2] = table;
        yield return new WaitForSeconds(0.1f);
        num0clip.gotoAndStop(13);
        unpackbtnpress();
    }
    public void returnbtnpress()
    {
        GameObject.FindGameObjectWithTag("viewcamera").SendMessage("oneshotsound", "click_back");
        // Hands this puzzle's parent object to the game manager's puzzleclose, which is expected
        // to take it down.
        GameObject.FindGameObjectWithTag("gamemanager").SendMessage("puzzleclose", transform.parent.gameObject);
    }
    public void unpackbtnpress()
    {
        // Compares the window with the password oldest to newest, so any presses before the last
        // three never matter.
        if (password[0] == localword[0] && password[1] == localword[1] && password[2] == localword[2])
        {
            successarrange();
        }
    }
    public void showhint()
    {

    }

    public void hintpress()
    {

    }
    public void hintdelete()
    {

    }
    public void puzzleremove()
    {
        // Eight passes match the key names up0btn through up7btn created in puzzleopen.
        for (int i = 0; i < 8; i++)
        {
            removeswf("up" + i + "btn");
        }
        removeswf("num0clip");
        removeswf("puzzleback");
        removeswf("repeatbtn");
        removeswf("returnbtn");
        removeswf("successclip");
        removeswf("unpackbtngr");
    }
    /// <summary>
    /// Removes the keys and controls but keeps the background and the unpack clip, notifies the
    /// parent, then plays the success clip from frame 1.
    /// </summary>
    public void successarrange()
    {

        for (int i = 0; i < 8; i++)
        {
            removeswf("up" + i + "btn");
        }
        removeswf("repeatbtn");
        removeswf("num0clip");
        removeswf("unpackbtn");
        removeswf("returnbtn");
        transform.parent.gameObject.SendMessage("unlocksuccess");
        unpackbtngr.gotoAndStop(unpackbtngr.totalFrames);
        GameObject.FindGameObjectWithTag("viewcamera").SendMessage("oneshotsound", "good_numl");
        successclip = new pumpkin.display.MovieClip("Flashs/numlcommon.swf:" + "successclip");
        successclip.x = ww / 2;
        successclip.y = hh / 2;
        successclip.name = "successclip";
        // Runs successdelete on every frame of the success clip; the closing happens only once the
        // frame check passes.
        successclip.addEventListener(pumpkin.events.CEvent.ENTER_FRAME, e => successdelete());
        puzzleswfinit(successclip);
        successclip.gotoAndPlay(1);
    }
    public void successdelete()
    {
        // Fires two frames before the end, e.g. a 30-frame clip triggers at frame 28, then removes
        // the clip and closes the puzzle through returnbtnpress, which also plays the back click.
        if (successclip.currentFrame >= successclip.totalFrames - 2)
        {
            removeswf("successclip");
            returnbtnpress();

        }


    }
}
