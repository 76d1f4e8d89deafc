/*
 * Runs the intro and main menu on a Flash-style stage. On start it scales a 1280x800 design layout
 * to the screen, builds a month-based day number from the clock and a platform usage window, then
 * shows either an update prompt or the company splash. Per-frame listeners chain the splash into
 * the title and the title into the main menu. From there, click handlers bound by method name move
 * between the tutorial, the difficulty menu, a yes/no dialog and a three-slot load screen. Clips
 * live on one shared stage and are removed by name, so builders and removers must use the same
 * names. Choices go into PlayerPrefs before handing off to a cinema or to scene 1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using pumpkin.display;
using pumpkin.swf;
using pumpkin.events;

/// <summary>
/// Unity runs Start as a coroutine. The public flags is_ios, is_and, is_pc, is_pay and testfull are
/// read there to pick the device and usage window, so they must be set on the component beforehand;
/// with none set, useday stays 0 and the device pref is left as it was.
/// </summary>
[System.Serializable]
public class startmenucamera : MonoBehaviour {
    /// <summary>
    /// Screen size in pixels, captured once in Start; screenswfinit centres clips at half of these.
    /// </summary>
    private float ww;
    private float hh;
    /// <summary>
    /// Ratio of screen to the 1280x800 design size. On a 1920x1200 screen both are 1.5, so a design
    /// x of 1070 becomes 1605 px; every builder multiplies design positions and scales by these.
    /// </summary>
    private float per_x;
    private float per_y;

    /// <summary>
    /// Overlay stage that holds every clip; all removals and slot position lookups go through
    /// getChildByName on it.
    /// </summary>
    private Stage stage;

    /// <summary>
    /// Reset in Start; savefiledetect and slotrefresh declare their own local count that hides this
    /// field.
    /// </summary>
    private int count;

    private GameObject viewcamera;
    /// <summary>
    /// Code of the screen or dialog in use: "gameclose", "tutorial", "zerook", "hardok" or
    /// "easyok". yesnoask builds the question clip name from it and the yes/no handlers remove that
    /// clip by the same name, so a change while the dialog is open would make the removal miss it.
    /// </summary>
    private string localwindow;
    private int age_local;

    public MovieClip company;
    public MovieClip gametitle;
    public MovieClip blackout;
    public MovieClip flags;
    public MovieClip flagframe;

    public MovieClip updateback;
    public MovieClip btn_update;
    public MovieClip btn_later;

    public MovieClip launchedbox;

    /// <summary>
    /// Boxed values of the current clock; of these only theDate is read again, as a string, to
    /// build the day number.
    /// </summary>
    public object theTime; // The time
    public object theDate; // The date
    public object theYear; // The year
    public object theMonth; // The month
    public object theDay; // The day
    public object theHour; // The hour
    public object theMinute; // The minute
    /// <summary>
    /// localage is year*12+month and localday is localage*31+day. Every month counts as 31 days, so
    /// the number rises with the date but is not a true day count; month 3, day 7 adds 3*31+7 = 100
    /// on top of year*372.
    /// </summary>
    public int localage;
    public int localday;

    /// <summary>
    /// When true and the device pref is "and", companyarrange shows the update prompt instead of
    /// the splash; the value is mirrored in the PlayerPrefs key "updatebool".
    /// </summary>
    public bool updatebool;

    /// <summary>
    /// Bounds of a window on localday: pcplaydetect treats localday strictly between period-10 and
    /// period+useday as inside it, and useday depends on the platform flags.
    /// </summary>
    public int period;
    public int useday;

    /// <summary>
    /// Current tutorial page: 1 to 4 show pages, while 0 and 5 make tutoinit return to the main
    /// menu.
    /// </summary>
    public int tutopage;

    public bool is_ios;
    public bool is_and;
    public bool is_pc;

    public bool is_pay;
    public bool testfull;

    /// <summary>
    /// Addresses of the text replies read by sequeldetect (existurl) and pcplaydetect (pcplayurl).
    /// </summary>
    public string existurl;
    public string pcplayurl;

    public MovieClip text_tuto;
    public MovieClip text_newgame;
    public MovieClip text_close;
    public MovieClip text_load;
    public MovieClip frame_tuto;
    public MovieClip frame_newgame;
    public MovieClip frame_close;
    public MovieClip frame_load;
    public MovieClip yesnoback;
    public MovieClip text_yesnoask;
    public MovieClip yesbutton;
    public MovieClip nobutton;
    public MovieClip tutoclip;
    public MovieClip tutotext;
    public MovieClip arrowleft;
    public MovieClip arrowright;
    public MovieClip text_zero;
    public MovieClip text_hard;
    public MovieClip text_lastback;
    public MovieClip text_easy;
    public MovieClip frame_zero;
    public MovieClip frame_hard;
    public MovieClip frame_easy;
    public MovieClip chooseslottext;
    public MovieClip slotblood;
    public MovieClip slottext;
    public MovieClip slotwindow;
    public MovieClip number;
    public MovieClip difficulticon;
    public MovieClip returnbtn;
    public MovieClip movebackclip;

    public startmenucamera() {
        existurl = "http://updates.example/urlsecond.txt";
        pcplayurl = "http://updates.example/pcplay.txt";
    }

    /// <summary>
    /// Order matters: the camera and stage must be found and the scale factors set before any clip
    /// is built, and the language number must be defaulted before text clips pick their frame. The
    /// 0.5 s wait lets the splash start before save slots are initialised and the sequel check goes
    /// out.
    /// </summary>
    public virtual IEnumerator Start() {
        // viewcamera receives the "oneshotsound" and "nextcinema" messages; without an object
        // tagged "viewcamera" the lookup returns null and the .gameObject access throws.
        viewcamera = GameObject.FindGameObjectWithTag("viewcamera").gameObject;

        // First-run default is language 3, which the language mapping turns into "america".
        if(PlayerPrefs.GetInt("langnumber") == null || PlayerPrefs.GetInt("langnumber") == 0){
            PlayerPrefs.SetInt("langnumber", 3);
        }

        // The overlay camera component must sit on the same GameObject, or the cast result is null
        // and the .stage access throws.
        stage = ((MovieClipOverlayCameraBehaviour)GetComponent(typeof(MovieClipOverlayCameraBehaviour))).stage; // 스테이지를 가져옴

        // ***************** 스크린설정
        ww = Screen.width; // 너비
        hh = Screen.height; // 높이
        per_x = ww / 1280; // 가로 기준해상도 < 얘가 기준점
        per_y = hh / 800; // 세로 기준해상도    < 얘가 기준점
        // ***************** 스크린설정

        count = 0;

        // The fixed "MM/dd/yyyy" layout is what the Substring offsets below depend on.
        theTime = DateTime.Now.ToString("hh:mm:ss"); // 현재 시간
        theDate = DateTime.Now.ToString("MM/dd/yyyy"); // 현재 날짜
        theYear = DateTime.Now.Year; // 현재 연도
        theMonth = DateTime.Now.Month; // 현재 월
        theDay = DateTime.Now.Day; // 오늘 날짜
        theHour = DateTime.Now.Hour; // 몇 시
        theMinute = DateTime.Now.Minute; // 몇 분

        // Characters 6..9 are the year and 0..1 the month.
        localage = UnityScript.Lang.UnityBuiltins.parseInt(theDate.ToString().Substring(6, 4)) * 12 + UnityScript.Lang.UnityBuiltins.parseInt(theDate.ToString().Substring(0, 2));
        // Characters 3..4 are the day of the month.
        localday = localage * 31 + UnityScript.Lang.UnityBuiltins.parseInt(theDate.ToString().Substring(3, 2));

        // Clears the stored update flag on every launch before the device checks run.
        PlayerPrefs.SetInt("updatebool", 0);

        period = 750420;

        // The first true platform flag wins: iOS gets a 365-day window, Android and PC 182, and
        // each writes its device code to PlayerPrefs.
        if(is_ios == true){
            useday = 365;
            PlayerPrefs.SetString("device", "ios");
        }
        else if(is_and == true){
            useday = 182;
            PlayerPrefs.SetString("device", "and");
        }
        else if(is_pc == true){
            useday = 182;
            PlayerPrefs.SetString("device", "pc");
            // StartCoroutine runs pcplaydetect at once up to its first yield; if it goes to the
            // network, the reply arrives on a later frame and sets updatebool and its PlayerPrefs
            // copy again.
            StartCoroutine_Auto(pcplaydetect());
        }

        if(is_pay == true) PlayerPrefs.SetInt("payment", 1);
        else PlayerPrefs.SetInt("payment", 1);

        // Applied after the platform branch, so it overrides the device to "and" and the window to
        // 45 days whatever platform flag was set.
        if(testfull == true){
            PlayerPrefs.SetInt("payment", 1);
            PlayerPrefs.SetString("device", "and");
            useday = 45;
        }

        Debug.Log("this limit day : " + (period + useday));

        if(localday > period - 15 && localday < (period + useday)){
            updatebool = false;
            PlayerPrefs.SetInt("updatebool", 0);
        }
        else{
            updatebool = false;
            PlayerPrefs.SetInt("updatebool", 0);
        }

        Debug.Log("! updatebool !" + PlayerPrefs.GetInt("updatebool"));
        Debug.Log("period : " + period + "    localday : " + localday);

        // Decides between the update prompt and the splash; it reads updatebool and the device
        // pref set just above.
        companyarrange();

        yield return new WaitForSeconds(0.5f);

        // Runs after the wait; clears empty save slots and may set the language for a first
        // install.
        savefiledetect();
        StartCoroutine_Auto(sequeldetect());
    }

    /// <summary>
    /// Reads existurl; yield return www suspends until the request finishes. A reply starting with
    /// "exist" adds a clickable box at design (55,60) whose click opens the store page through
    /// updatepress.
    /// </summary>
    public virtual IEnumerator sequeldetect(){
        WWW www = new WWW(existurl);
        yield return www;
        string response = www.text;
        response.ToString();
        Debug.Log("second is :" + response);

        // The length test keeps Substring from throwing on replies shorter than five characters,
        // which show nothing.
        if(response.Length >= 5 && response.Substring(0, 5) == "exist"){
            launchedbox = new MovieClip("Flashs/intro.swf:" + "launchedbox");
            launchedbox.scaleX = per_x;
            launchedbox.scaleY = per_y;
            launchedbox.x = 55 * per_x;
            launchedbox.y = 60 * per_y;
            launchedbox.name = "launchedbox";
            // The listener is bound by method name on this GameObject, so the string must match a
            // public method of this component.
            launchedbox.addGameObjectEventListener(MouseEvent.MOUSE_DOWN, gameObject, "updatepress");
            stage.addChild(launchedbox);
        }
    }

    /// <summary>
    /// Inside the window the update flag is cleared without any request. Outside it the flag is
    /// raised, and a reply from pcplayurl that starts with "allow" clears it again; any other reply
    /// keeps it.
    /// </summary>
    public virtual IEnumerator pcplaydetect(){
        if(localday > period - 10 && localday < (period + useday)){
            updatebool = false;
            PlayerPrefs.SetInt("updatebool", 0);
        }
        else{
            updatebool = true;
            PlayerPrefs.SetInt("updatebool", 1);

            WWW www = new WWW(pcplayurl);
            yield return www;
            string response = www.text;
            response.ToString();
            Debug.Log("pcplay is :" + response);

            if(response.Length >= 5 && response.Substring(0, 5) == "allow"){
                updatebool = false;
                PlayerPrefs.SetInt("updatebool", 0);
            }
            else{
                updatebool = true;
                PlayerPrefs.SetInt("updatebool", 1);
            }
        }
    }

    /// <summary>
    /// Prepares the three save slots and the language for a first install.
    /// </summary>
    public virtual void savefiledetect(){
        // Counts down once per empty slot, so it reaches 0 only when all three slots have a save
        // count below 1.
        int count = 3;

        for(int i = 1; i < 4; i++){
            // Slots with at least one save keep their stored data.
            if(PlayerPrefs.GetInt(i.ToString() + "_savecount") >= 1){
                continue;
            }
            PlayerPrefs.SetInt(i.ToString() + "_savecount", 0);
            PlayerPrefs.SetFloat(i.ToString() + "_workprocess", 0);
            PlayerPrefs.SetInt(i.ToString() + "_difficult", 0);

            // These placeholders have the lengths and digit positions slotrefresh reads (date
            // characters 0,1,3,4,8,9 and time 0,1,3,4,6,7); each is '0', which is drawn as frame
            // 10.
            PlayerPrefs.SetString(i.ToString() + "_date", "00/00/0000");
            PlayerPrefs.SetString(i.ToString() + "_time", "00:00:00");
            count -= 1;
        }

        // All slots empty and no stored language string means a fresh install, so the language is
        // set to 3.
        if(count < 1 && !PlayerPrefs.HasKey("language")){
            setlocallanguage(3);
        }

        if(PlayerPrefs.GetInt("langnumber") == 0 || PlayerPrefs.GetInt("langnumber") == null){
            setlocallanguage(3);
        }
    }

    /// <summary>
    /// Maps 1 to 9 to language names and stores the number as "langnumber"; text clips use that
    /// number as their frame. A number outside 1..9 leaves the language string unchanged but is
    /// still stored. The float is truncated by the cast, so 3.0 becomes 3.
    /// </summary>
    public virtual void setlocallanguage(float num){
        if(num == 1) PlayerPrefs.SetString("language", "korea");
        if(num == 2) PlayerPrefs.SetString("language", "japan");
        if(num == 3) PlayerPrefs.SetString("language", "america");
        if(num == 4) PlayerPrefs.SetString("language", "spain");
        if(num == 5) PlayerPrefs.SetString("language", "russia");
        if(num == 6) PlayerPrefs.SetString("language", "germany");
        if(num == 7) PlayerPrefs.SetString("language", "indonesia");
        if(num == 8) PlayerPrefs.SetString("language", "thai");
        if(num == 9) PlayerPrefs.SetString("language", "china");

        PlayerPrefs.SetInt("langnumber", (int)num);
    }

    /// <summary>
    /// Callers set x and y in design units before calling, and this converts them to screen units:
    /// with per_x 1.5, x 1070 becomes 1605. Setting position after the call bypasses the
    /// conversion, which is how frame clips copy an already converted text position. The clip plays
    /// once from frame 1.
    /// </summary>
    public virtual void introswfinit(MovieClip targetswf, string namae){
        targetswf.scaleX = per_x;
        targetswf.scaleY = per_y;
        targetswf.x = targetswf.x * per_x;
        targetswf.y = targetswf.y * per_y;
        targetswf.looping = false;
        targetswf.gotoAndPlay(1);
        targetswf.name = namae;
        stage.addChild(targetswf);

        // Names starting or ending with "text" are language clips and stop on the frame equal to
        // the language number. Names must be at least four characters long or Substring throws.
        if(targetswf.name.Substring(0, 4) == "text" || targetswf.name.Substring(targetswf.name.Length - 4, 4) == "text"){
            targetswf.gotoAndStop(PlayerPrefs.GetInt("langnumber"));
        }
    }

    /// <summary>
    /// Ignores any preset position: the clip is centred on the screen at twice the per-axis factor.
    /// </summary>
    public virtual void screenswfinit(MovieClip targetswf, string namae){
        targetswf.scaleX = per_x * 2;
        targetswf.scaleY = per_y * 2;
        targetswf.x = ww / 2;
        targetswf.y = hh / 2;
        targetswf.looping = false;
        targetswf.gotoAndPlay(1);
        targetswf.name = namae;
        stage.addChild(targetswf);
    }

    /// <summary>
    /// Does nothing when the name is absent, so remove lists can name clips that were never built;
    /// each call removes at most one clip.
    /// </summary>
    public virtual void removeswf(string namae){
        if(stage.getChildByName(namae) != null)
            stage.removeChild(stage.getChildByName(namae));
    }

    /// <summary>
    /// Called every frame of the splash. Frame 38 triggers the splash sound, and once currentFrame
    /// passes totalFrames-2 (frame 59 of 60, for example) the title is built and the splash
    /// removed.
    /// </summary>
    public virtual void companyremove(){
        if(company.currentFrame == 38){
            viewcamera.SendMessage("oneshotsound", "companyshot");
        }
        if(company.currentFrame > company.totalFrames - 2){
            titlearrange();
            removeswf("company");
        }
    }

    /// <summary>
    /// Tracks the company clip's frame, not the blackout's. With 60 frames it fires from frame 58,
    /// one frame before companyremove removes the splash.
    /// </summary>
    public virtual void blackoutremove(){
        if(company.currentFrame > company.totalFrames - 3){
            removeswf("blackout");
        }
    }

    /// <summary>
    /// With a 100-frame title this fires from frame 79, so the menu appears while the title's last
    /// frames still play; the listener is then removed so the menu is built only once.
    /// </summary>
    public virtual void titlefullframe(){
        if(gametitle.currentFrame > gametitle.totalFrames - 22){
            mainmenuarrange();
            gametitle.removeEventListener(CEvent.ENTER_FRAME, titlefullframeHandler);
        }
    }

    /// <summary>
    /// Steps the language number through 1..9 and wraps, so 4 becomes 5 and 9 becomes 1. It then
    /// moves the flag and the menu and difficulty text clips to the new frame.
    /// </summary>
    public virtual void flagframepress(){
        flagframe.gotoAndPlay(1);
        viewcamera.SendMessage("oneshotsound", "click_confirm");

        int currentlang = PlayerPrefs.GetInt("langnumber");

        if(currentlang == 9) currentlang = 1;
        else currentlang++;

        setlanguage(currentlang);

        flags.gotoAndStop(currentlang);
        // The text clips exist only once mainmenuarrange has run, and it creates all eight
        // together, so testing one of them covers the rest.
        if(text_tuto != null){
            text_tuto.gotoAndStop(currentlang);
            text_newgame.gotoAndStop(currentlang);
            text_close.gotoAndStop(currentlang);
            text_load.gotoAndStop(currentlang);

            text_zero.gotoAndStop(currentlang);
            text_hard.gotoAndStop(currentlang);
            text_lastback.gotoAndStop(currentlang);
            text_easy.gotoAndStop(currentlang);
        }

        setlocallanguage(currentlang);
    }

    /// <summary>
    /// Same mapping and writes as setlocallanguage; flagframepress calls both with the same number,
    /// so they end in the same stored state.
    /// </summary>
    public virtual void setlanguage(float num){
        if(num == 1) PlayerPrefs.SetString("language", "korea");
        if(num == 2) PlayerPrefs.SetString("language", "japan");
        if(num == 3) PlayerPrefs.SetString("language", "america");
        if(num == 4) PlayerPrefs.SetString("language", "spain");
        if(num == 5) PlayerPrefs.SetString("language", "russia");
        if(num == 6) PlayerPrefs.SetString("language", "germany");
        if(num == 7) PlayerPrefs.SetString("language", "indonesia");
        if(num == 8) PlayerPrefs.SetString("language", "thai");
        if(num == 9) PlayerPrefs.SetString("language", "china");

        PlayerPrefs.SetInt("langnumber", (int)num);
    }

    /// <summary>
    /// The update prompt is shown only for the "and" device with updatebool set. Otherwise the
    /// splash sound plays, a blackout clip covers the screen, and the company clip plays at the
    /// design centre (640,400).
    /// </summary>
    public virtual void companyarrange(){
        Debug.Log("???");
        if(updatebool == true && PlayerPrefs.GetString("device") == "and"){
            updateopen();
        }
        else{
            viewcamera.SendMessage("oneshotsound", "company");
            blackout = new MovieClip("Flashs/footcircle.swf:" + "blackout");
            blackout.x = 640 * per_x; blackout.y = 400 * per_y;
            blackout.addEventListener(CEvent.ENTER_FRAME, blackoutremoveHandler);
            screenswfinit(blackout, "blackout");
            // Set after screenswfinit, which would otherwise reset the scale to twice the per-axis
            // factor.
            blackout.scaleX = 8 * per_x; blackout.scaleY = 8 * per_y;

            company = new MovieClip("Flashs/intro.swf:" + "company");
            company.x = 640; company.y = 400;
            company.addEventListener(CEvent.ENTER_FRAME, companyremoveHandler);
            introswfinit(company, "company");
        }
    }

    /// <summary>
    /// Builds a centred background and two buttons, Update at design (90,505) and Later at
    /// (514,505). These are converted by hand and added directly rather than through introswfinit.
    /// </summary>
    public virtual void updateopen(){
        updateback = new MovieClip("Flashs/intro.swf:" + "updateback");
        updateback.looping = false;
        updateback.scaleX = per_x * 2;
        updateback.scaleY = per_y * 2;
        updateback.x = ww / 2;
        updateback.y = hh / 2;
        updateback.name = "updateback";
        stage.addChild(updateback);

        btn_update = new MovieClip("Flashs/intro.swf:" + "btn_update");
        btn_update.looping = false;
        btn_update.scaleX = per_x * 2;
        btn_update.scaleY = per_y * 2;
        btn_update.x = 90 * per_x;
        btn_update.y = 505 * per_y;
        btn_update.addGameObjectEventListener(MouseEvent.MOUSE_DOWN, gameObject, "updatepress");
        stage.addChild(btn_update);

        btn_later = new MovieClip("Flashs/intro.swf:" + "btn_later");
        btn_later.looping = false;
        btn_later.scaleX = per_x * 2;
        btn_later.scaleY = per_y * 2;
        btn_later.x = 514 * per_x;
        btn_later.y = 505 * per_y;
        btn_later.addGameObjectEventListener(MouseEvent.MOUSE_DOWN, gameObject, "laterpress");
        stage.addChild(btn_later);
    }

    /// <summary>
    /// Opens the store search page everywhere except on iOS, where the click has no effect.
    /// </summary>
    public virtual void updatepress(){
        if(is_ios == false)
            Application.OpenURL("https://play.google.com/store/search?q=examplestudio");
    }

    /// <summary>
    /// Closes the application from the update prompt.
    /// </summary>
    public virtual void laterpress(){
        Application.Quit();
    }

    /// <summary>
    /// Builds the title at design (465,400), whose last frames trigger the main menu. It also adds
    /// the language flag at (120,90) and a clickable frame over the flag that cycles languages.
    /// </summary>
    public virtual void titlearrange(){
        viewcamera.SendMessage("oneshotsound", "title");
        gametitle = new MovieClip("Flashs/intro.swf:" + "gametitle");
        gametitle.x = 465; gametitle.y = 400;
        gametitle.addEventListener(CEvent.ENTER_FRAME, titlefullframeHandler);
        introswfinit(gametitle, "gametitle");

        flags = new MovieClip("Flashs/intro.swf:" + "flags");
        flags.x = 120; flags.y = 90;
        introswfinit(flags, "flags");
        // "flags" does not meet the text-name rule in introswfinit, so its language frame is set
        // here.
        flags.gotoAndStop(PlayerPrefs.GetInt("langnumber"));

        flagframe = new MovieClip("Flashs/intro.swf:" + "flagframe");
        flagframe.addGameObjectEventListener(MouseEvent.MOUSE_DOWN, gameObject, "flagframepress");
        introswfinit(flagframe, "flagframe");
        // Placed after introswfinit so it copies the flag's converted position; positioned before,
        // it would be scaled a second time.
        flagframe.x = flags.x; flagframe.y = flags.y;
    }

    /// <summary>
    /// Builds four rows at design x 1070 and y 150, 317, 482 and 650. Each row is a language text
    /// clip with a separate frame clip on top that takes the click. It also creates the difficulty
    /// text clips that newmenuarrange later positions. Every call builds new clips, so callers
    /// remove the previous menu first.
    /// </summary>
    public virtual void mainmenuarrange(){
        removeswf("company");

        text_tuto = new MovieClip("Flashs/save.swf:" + "btntext_tuto");
        text_newgame = new MovieClip("Flashs/intro.swf:" + "btntext_newgame");
        text_close = new MovieClip("Flashs/save.swf:" + "btntext_close");
        text_load = new MovieClip("Flashs/save.swf:" + "btntext_load");
        frame_tuto = new MovieClip("Flashs/save.swf:" + "buttonframe");
        frame_newgame = new MovieClip("Flashs/save.swf:" + "buttonframe");
        frame_close = new MovieClip("Flashs/save.swf:" + "buttonframe");
        frame_load = new MovieClip("Flashs/save.swf:" + "buttonframe");

        text_zero = new MovieClip("Flashs/intro.swf:" + "btntext_zero");
        text_hard = new MovieClip("Flashs/intro.swf:" + "btntext_hard");
        text_lastback = new MovieClip("Flashs/intro.swf:" + "btntext_lastback");
        text_easy = new MovieClip("Flashs/intro.swf:" + "btntext_easy");
        frame_hard = new MovieClip("Flashs/save.swf:" + "buttonframe");
        frame_easy = new MovieClip("Flashs/save.swf:" + "buttonframe");

        text_newgame.x = 1070; text_newgame.y = 150;
        introswfinit(text_newgame, "text_newgame");
        text_load.x = 1070; text_load.y = 317;
        introswfinit(text_load, "text_load");
        text_tuto.x = 1070; text_tuto.y = 482;
        introswfinit(text_tuto, "text_tuto");
        text_close.x = 1070; text_close.y = 650;
        introswfinit(text_close, "text_close");

        frame_tuto = new MovieClip("Flashs/save.swf:" + "buttonframe");
        introswfinit(frame_tuto, "frame_tuto");
        // Each frame is placed after introswfinit by copying its text clip's converted position.
        frame_tuto.x = text_tuto.x; frame_tuto.y = text_tuto.y;
        frame_tuto.addGameObjectEventListener(MouseEvent.MOUSE_DOWN, gameObject, "tutorialpress");

        introswfinit(frame_newgame, "frame_newgame");
        frame_newgame.x = text_newgame.x; frame_newgame.y = text_newgame.y;
        frame_newgame.addGameObjectEventListener(MouseEvent.MOUSE_DOWN, gameObject, "newgamepress");

        introswfinit(frame_close, "frame_close");
        frame_close.x = text_close.x; frame_close.y = text_close.y;
        frame_close.addGameObjectEventListener(MouseEvent.MOUSE_DOWN, gameObject, "closepress");

        introswfinit(frame_load, "frame_load");
        frame_load.x = text_load.x; frame_load.y = text_load.y;
        frame_load.addGameObjectEventListener(MouseEvent.MOUSE_DOWN, gameObject, "loadpress");
    }

    /// <summary>
    /// The question clip comes from "text_ask" plus localwindow, for example "text_askhardok". The
    /// yes and no buttons are named "text_yesbutton" and "text_nobutton" so introswfinit stops them
    /// on the language frame and the two handlers can remove them by name.
    /// </summary>
    public virtual void yesnoask(){
        viewcamera.SendMessage("oneshotsound", "click_confirm");
        yesnoback = new MovieClip("Flashs/save.swf:" + "yesnoback");
        yesnoback.name = "yesnoback";
        screenswfinit(yesnoback, "yesnoback");
        yesnoback.gotoAndPlay(1);

        text_yesnoask = new MovieClip("Flashs/intro.swf:" + "text_ask" + localwindow);
        text_yesnoask.x = 640; text_yesnoask.y = 300;
        introswfinit(text_yesnoask, "text_ask" + localwindow);

        yesbutton = new MovieClip("Flashs/save.swf:" + "yesbutton");
        yesbutton.x = 380; yesbutton.y = 450;
        yesbutton.addGameObjectEventListener(MouseEvent.MOUSE_DOWN, gameObject, "yesbuttonpress");
        introswfinit(yesbutton, "text_yesbutton");

        nobutton = new MovieClip("Flashs/save.swf:" + "nobutton");
        nobutton.x = 865; nobutton.y = 450;
        nobutton.addGameObjectEventListener(MouseEvent.MOUSE_DOWN, gameObject, "nobuttonpress");
        introswfinit(nobutton, "text_nobutton");
    }

    /// <summary>
    /// The confirm sound is played inside yesnoask.
    /// </summary>
    public virtual void closepress(){
        localwindow = "gameclose";
        yesnoask();
    }

    public virtual void tutorialpress(){
        viewcamera.SendMessage("oneshotsound", "click_confirm");
        localwindow = "tutorial";
        // Always starts from page 1, even after the tutorial was left at page 0 or 5.
        tutopage = 1;
        mainmenuremove();
        tutoinit(tutopage);
    }

    public virtual void tutoremove(){
        removeswf("tutoclip");
        removeswf("tutotext");
        removeswf("arrowleft");
        removeswf("arrowright");
    }

    /// <summary>
    /// Clears the previous page first. Page 1 gets a back icon on the left and page 4 a finish icon
    /// on the right, in place of the arrows.
    /// </summary>
    public virtual void tutoinit(int page){
        tutoremove();

        // Left from page 1 gives 0 and right from page 4 gives 5, and either returns to the main
        // menu.
        if(page == 0 || page == 5) mainmenuarrange();
        else{
            tutoclip = new MovieClip("Flashs/savenext.swf:" + "tutoclip");
            screenswfinit(tutoclip, "tutoclip");
            tutoclip.gotoAndStop(page);

            // Uses the tutopage field rather than page; every caller passes tutopage, so page 3
            // loads "tuto3text".
            tutotext = new MovieClip("Flashs/savenext.swf:" + "tuto" + tutopage.ToString() + "text");
            screenswfinit(tutotext, "tutotext");
            // screenswfinit has no text-name rule, so the language frame is set here.
            tutotext.gotoAndStop(PlayerPrefs.GetInt("langnumber"));

            if(page == 1) arrowleft = new MovieClip("Flashs/savenext.swf:" + "backicon");
            else arrowleft = new MovieClip("Flashs/savenext.swf:" + "arrow_left");
            arrowleft.x = 100; arrowleft.y = 400;
            arrowleft.addGameObjectEventListener(MouseEvent.MOUSE_DOWN, gameObject, "tutoleftpress");
            introswfinit(arrowleft, "arrowleft");

            if(page == 4) arrowright = new MovieClip("Flashs/savenext.swf:" + "finishicon");
            else arrowright = new MovieClip("Flashs/savenext.swf:" + "arrow_right");
            arrowright.x = 1180; arrowright.y = 400;
            arrowright.addGameObjectEventListener(MouseEvent.MOUSE_DOWN, gameObject, "tutorightpress");
            introswfinit(arrowright, "arrowright");
        }
    }

    public virtual void tutoleftpress(){
        viewcamera.SendMessage("oneshotsound", "click_back");
        tutopage--;
        tutoinit(tutopage);
    }

    public virtual void tutorightpress(){
        viewcamera.SendMessage("oneshotsound", "click_confirm");
        tutopage++;
        tutoinit(tutopage);
    }

    /// <summary>
    /// Removes only the eight button clips; the title and the flag stay on screen.
    /// </summary>
    public virtual void mainmenuremove(){
        removeswf("text_tuto");
        removeswf("text_newgame");
        removeswf("text_close");
        removeswf("text_load");
        removeswf("frame_tuto");
        removeswf("frame_newgame");
        removeswf("frame_close");
        removeswf("frame_load");
    }

    public virtual void newgamepress(){
        viewcamera.SendMessage("oneshotsound", "click_confirm");
        mainmenuremove();
        newmenuarrange();
    }

    /// <summary>
    /// The back option has no frame clip because its text clip takes the click itself.
    /// </summary>
    public virtual void newmenuremove(){
        removeswf("text_zero");
        removeswf("text_hard");
        removeswf("text_lastback");
        removeswf("text_easy");
        removeswf("frame_zero");
        removeswf("frame_hard");
        removeswf("frame_easy");
    }

    /// <summary>
    /// Reuses the difficulty text clips made by mainmenuarrange, so it must follow a call to it. On
    /// the "pc" device the zero and hard texts are drawn black and their frames get no listener,
    /// leaving easy and back as the only working options there.
    /// </summary>
    public virtual void newmenuarrange(){
        text_zero.x = 1070; text_zero.y = 482;
        introswfinit(text_zero, "text_zero");
        text_hard.x = 1070; text_hard.y = 150;
        introswfinit(text_hard, "text_hard");

        frame_zero = new MovieClip("Flashs/save.swf:" + "buttonframe");
        introswfinit(frame_zero, "frame_zero");
        frame_zero.x = text_zero.x; frame_zero.y = text_zero.y;
        // The color transform with all RGB values 0 draws the text clip black.
        if(PlayerPrefs.GetString("device") == "pc") text_zero.colorTransform = new Color(0, 0, 0, 1);
        else frame_zero.addGameObjectEventListener(MouseEvent.MOUSE_DOWN, gameObject, "zeropress");

        frame_hard = new MovieClip("Flashs/save.swf:" + "buttonframe");
        introswfinit(frame_hard, "frame_hard");
        frame_hard.x = text_hard.x; frame_hard.y = text_hard.y;
        if(PlayerPrefs.GetString("device") == "pc") text_hard.colorTransform = new Color(0, 0, 0, 1);
        else frame_hard.addGameObjectEventListener(MouseEvent.MOUSE_DOWN, gameObject, "hardpress");

        text_lastback.x = 1070; text_lastback.y = 650;
        // The text clip itself is clickable here, with no frame over it.
        text_lastback.addGameObjectEventListener(MouseEvent.MOUSE_DOWN, gameObject, "lastbackpress");
        introswfinit(text_lastback, "text_lastback");

        text_easy.x = 1070; text_easy.y = 317;
        introswfinit(text_easy, "text_easy");

        frame_easy = new MovieClip("Flashs/save.swf:" + "buttonframe");
        introswfinit(frame_easy, "frame_easy");
        frame_easy.x = text_easy.x; frame_easy.y = text_easy.y;
        frame_easy.addGameObjectEventListener(MouseEvent.MOUSE_DOWN, gameObject, "easypress");
    }

    public virtual void lastbackpress(){
        viewcamera.SendMessage("oneshotsound", "click_back");
        newmenuremove();
        mainmenuarrange();
    }

    /// <summary>
    /// Each difficulty option sets its code and reuses the shared yes/no dialog.
    /// </summary>
    public virtual void zeropress(){
        localwindow = "zerook";
        yesnoask();
    }

    public virtual void hardpress(){
        localwindow = "hardok";
        yesnoask();
    }

    public virtual void easypress(){
        localwindow = "easyok";
        yesnoask();
    }

    /// <summary>
    /// The dialog is removed first, using the current localwindow to name the question clip. Then
    /// "gameclose" quits, while zero, easy and hard store difficulty 0, 1 or 2 and start the
    /// cinema; "tutorial" does nothing more.
    /// </summary>
    public virtual void yesbuttonpress(){
        viewcamera.SendMessage("oneshotsound", "click_confirm");
        removeswf("yesnoback");
        removeswf("text_ask" + localwindow);
        removeswf("text_yesbutton");
        removeswf("text_nobutton");

        if(localwindow == "gameclose") Application.Quit();
        if(localwindow == "zerook"){
            Debug.Log("zerook");
            PlayerPrefs.SetInt("difficult", 0);
            cinemastart();
        }
        if(localwindow == "hardok"){
            Debug.Log("hardok");
            PlayerPrefs.SetInt("difficult", 2);
            cinemastart();
        }
        if(localwindow == "easyok"){
            Debug.Log("easyok");
            PlayerPrefs.SetInt("difficult", 1);
            cinemastart();
        }
    }

    /// <summary>
    /// Closes the dialog and leaves the menu beneath it as it was.
    /// </summary>
    public virtual void nobuttonpress(){
        viewcamera.SendMessage("oneshotsound", "click_back");
        removeswf("yesnoback");
        removeswf("text_ask" + localwindow);
        removeswf("text_yesbutton");
        removeswf("text_nobutton");
    }

    /// <summary>
    /// Clears every menu, title and flag clip, then tells the view camera to play the next cinema
    /// and the object tagged "introsmi" to run "skiparrange"; that tagged object must exist or the
    /// lookup throws.
    /// </summary>
    public virtual void cinemastart(){
        removeswf("gametitle");
        removeswf("flags");
        removeswf("flagframe");
        removeswf("company");
        newmenuremove();
        mainmenuremove();
        viewcamera.SendMessage("nextcinema");
        GameObject.FindGameObjectWithTag("introsmi").SendMessage("skiparrange");
    }

    public virtual void loadpress(){
        viewcamera.SendMessage("oneshotsound", "click_confirm");
        mainmenuremove();
        slotinit("load");
    }

    /// <summary>
    /// Like introswfinit, with design-unit positions converted to screen units, but it does not
    /// restart the clip from frame 1.
    /// </summary>
    public virtual void saveswfinit(MovieClip targetswf, string namae){
        targetswf.scaleX = per_x;
        targetswf.scaleY = per_y;
        targetswf.x = targetswf.x * per_x;
        targetswf.y = targetswf.y * per_y;
        targetswf.name = namae;
        stage.addChild(targetswf);
        targetswf.looping = false;

        if(targetswf.name.Substring(0, 4) == "text" || targetswf.name.Substring(targetswf.name.Length - 4, 4) == "text"){
            targetswf.gotoAndStop(PlayerPrefs.GetInt("langnumber"));
        }
    }

    /// <summary>
    /// Does not convert positions: callers give screen coordinates already derived from the
    /// converted slot background.
    /// </summary>
    public virtual void slotswfinit(MovieClip targetswf, string namae){
        targetswf.scaleX = per_x;
        targetswf.scaleY = per_y;

        stage.addChild(targetswf);
        targetswf.looping = false;
        targetswf.name = namae;

        if(targetswf.name.Substring(0, 4) == "text" || targetswf.name.Substring(targetswf.name.Length - 4, 4) == "text"){
            Debug.Log("this is global" + targetswf.name);
            targetswf.gotoAndStop(PlayerPrefs.GetInt("langnumber"));
        }
    }

    /// <summary>
    /// The frame is the digit itself, except that 0 is drawn on frame 10: "7" gives frame 7 and "0"
    /// gives frame 10. A non-digit string makes int.Parse throw.
    /// </summary>
    public virtual void numberinit(MovieClip target, string frame){
        target.gotoAndStop(int.Parse(frame));
        if(int.Parse(frame) == 0) target.gotoAndStop(10);
    }

    /// <summary>
    /// Rebuilds the panel of slot i (1 to 3): background, date and time digits, save count and, for
    /// used slots, a difficulty icon.
    /// </summary>
    public virtual void slotrefresh(int i){
        int count = 0;
        // Clears earlier digits and the icon first, so a repeated refresh does not stack clips.
        for(count = 0; count < 15; count++){
            removeswf("slot" + i.ToString() + "number" + count.ToString());
        }
        removeswf(i.ToString() + "difficulticon");

        slotblood = new MovieClip("Flashs/savenext.swf:" + "slotblood");
        // Places slots at design x 220, 640 and 1060 for i = 1, 2 and 3.
        slotblood.x = -200 + (420) * i;        slotblood.y = 380;
        saveswfinit(slotblood, "slot" + i.ToString() + "blood");

        // 날짜 첫번째
        number = new MovieClip("Flashs/savenext.swf:" + "number");
        // Digits are laid out around the slot background's converted position, with design offsets
        // scaled by per_x and per_y; the date row sits 70 design units above it.
        number.x = stage.getChildByName("slot" + i.ToString() + "blood").x + -100 * per_x;
        number.y = stage.getChildByName("slot" + i.ToString() + "blood").y - 70 * per_y;

        // The date digits are taken from "MM/dd/yyyy" at offsets 0,1,3,4,8,9, giving month, day
        // and the last two year digits.
        string tmp = PlayerPrefs.GetString(i.ToString() + "_date").Substring(0, 1);
        numberinit(number, tmp);

        slotswfinit(number, "slot" + i.ToString() + "number0");

        // 날짜 두번째
        number = new MovieClip("Flashs/savenext.swf:" + "number");
        number.x = stage.getChildByName("slot" + i.ToString() + "blood").x + -70 * per_x;
        number.y = stage.getChildByName("slot" + i.ToString() + "blood").y - 70 * per_y;

        tmp = PlayerPrefs.GetString(i.ToString() + "_date").Substring(1, 1);
        numberinit(number, tmp);

        slotswfinit(number, "slot" + i.ToString() + "number1");

        // 날짜 세번째
        number = new MovieClip("Flashs/savenext.swf:" + "number");
        number.x = stage.getChildByName("slot" + i.ToString() + "blood").x + -20 * per_x;
        number.y = stage.getChildByName("slot" + i.ToString() + "blood").y - 70 * per_y;

        tmp = PlayerPrefs.GetString(i.ToString() + "_date").Substring(3, 1);
        numberinit(number, tmp);

        slotswfinit(number, "slot" + i.ToString() + "number2");

        // 날짜 네번째
        number = new MovieClip("Flashs/savenext.swf:" + "number");
        number.x = stage.getChildByName("slot" + i.ToString() + "blood").x + 10 * per_x;
        number.y = stage.getChildByName("slot" + i.ToString() + "blood").y - 70 * per_y;

        tmp = PlayerPrefs.GetString(i.ToString() + "_date").Substring(4, 1);
        numberinit(number, tmp);

        slotswfinit(number, "slot" + i.ToString() + "number3");

        // 날짜 다섯번째
        number = new MovieClip("Flashs/savenext.swf:" + "number");
        number.x = stage.getChildByName("slot" + i.ToString() + "blood").x + 60 * per_x;
        number.y = stage.getChildByName("slot" + i.ToString() + "blood").y - 70 * per_y;

        tmp = PlayerPrefs.GetString(i.ToString() + "_date").Substring(8, 1);
        numberinit(number, tmp);

        slotswfinit(number, "slot" + i.ToString() + "number4");

        // 날짜 여섯번째
        number = new MovieClip("Flashs/savenext.swf:" + "number");
        number.x = stage.getChildByName("slot" + i.ToString() + "blood").x + 90 * per_x;
        number.y = stage.getChildByName("slot" + i.ToString() + "blood").y - 70 * per_y;

        tmp = PlayerPrefs.GetString(i.ToString() + "_date").Substring(9, 1);
        numberinit(number, tmp);

        slotswfinit(number, "slot" + i.ToString() + "number5");

        // 시간 첫번째
        number = new MovieClip("Flashs/savenext.swf:" + "number");
        // The time row sits 25 design units below the background and uses offsets 0,1,3,4,6,7 of
        // the stored time.
        number.x = stage.getChildByName("slot" + i.ToString() + "blood").x + -100 * per_x;
        number.y = stage.getChildByName("slot" + i.ToString() + "blood").y + 25 * per_y;

        tmp = PlayerPrefs.GetString(i.ToString() + "_time").Substring(0, 1);
        numberinit(number, tmp);

        slotswfinit(number, "slot" + i.ToString() + "number6");

        // 시간 두번째
        number = new MovieClip("Flashs/savenext.swf:" + "number");
        number.x = stage.getChildByName("slot" + i.ToString() + "blood").x + -70 * per_x;
        number.y = stage.getChildByName("slot" + i.ToString() + "blood").y + 25 * per_y;

        tmp = PlayerPrefs.GetString(i.ToString() + "_time").Substring(1, 1);
        numberinit(number, tmp);

        slotswfinit(number, "slot" + i.ToString() + "number7");

        // 시간 세번째
        number = new MovieClip("Flashs/savenext.swf:" + "number");
        number.x = stage.getChildByName("slot" + i.ToString() + "blood").x + -20 * per_x;
        number.y = stage.getChildByName("slot" + i.ToString() + "blood").y + 25 * per_y;

        tmp = PlayerPrefs.GetString(i.ToString() + "_time").Substring(3, 1);
        numberinit(number, tmp);

        slotswfinit(number, "slot" + i.ToString() + "number8");

        // 시간 네번째
        number = new MovieClip("Flashs/savenext.swf:" + "number");
        number.x = stage.getChildByName("slot" + i.ToString() + "blood").x + 10 * per_x;
        number.y = stage.getChildByName("slot" + i.ToString() + "blood").y + 25 * per_y;

        tmp = PlayerPrefs.GetString(i.ToString() + "_time").Substring(4, 1);
        numberinit(number, tmp);

        slotswfinit(number, "slot" + i.ToString() + "number9");

        // 시간 다섯번째
        number = new MovieClip("Flashs/savenext.swf:" + "number");
        number.x = stage.getChildByName("slot" + i.ToString() + "blood").x + 60 * per_x;
        number.y = stage.getChildByName("slot" + i.ToString() + "blood").y + 25 * per_y;

        tmp = PlayerPrefs.GetString(i.ToString() + "_time").Substring(6, 1);
        numberinit(number, tmp);

        slotswfinit(number, "slot" + i.ToString() + "number10");

        // 시간 여섯번째
        number = new MovieClip("Flashs/savenext.swf:" + "number");
        number.x = stage.getChildByName("slot" + i.ToString() + "blood").x + 90 * per_x;
        number.y = stage.getChildByName("slot" + i.ToString() + "blood").y + 25 * per_y;

        tmp = PlayerPrefs.GetString(i.ToString() + "_time").Substring(7, 1);
        numberinit(number, tmp);

        slotswfinit(number, "slot" + i.ToString() + "number11");

        // 저장횟수 십의자리
        number = new MovieClip("Flashs/savenext.swf:" + "number");
        number.x = stage.getChildByName("slot" + i.ToString() + "blood").x + 105 * per_x;
        number.y = stage.getChildByName("slot" + i.ToString() + "blood").y + 125 * per_y;

        // "{0:00}" pads to two characters, so a count of 7 gives "07": tens "0" shows frame 10 and
        // units "7" shows frame 7. A count of 123 gives three characters, of which only "1" and
        // "2" are drawn.
        tmp = string.Format("{0:00}", PlayerPrefs.GetInt(i.ToString() + "_savecount")).Substring(0, 1);
        numberinit(number, tmp);

        slotswfinit(number, "slot" + i.ToString() + "number12");

        // 저장횟수 일의자리
        number = new MovieClip("Flashs/savenext.swf:" + "number");
        number.x = stage.getChildByName("slot" + i.ToString() + "blood").x + 135 * per_x;
        number.y = stage.getChildByName("slot" + i.ToString() + "blood").y + 125 * per_y;

        tmp = string.Format("{0:00}", PlayerPrefs.GetInt(i.ToString() + "_savecount")).Substring(1, 1);
        numberinit(number, tmp);

        slotswfinit(number, "slot" + i.ToString() + "number13");

        // Only slots with saves show the icon; its frame is the slot's difficulty plus 1, so
        // values 0, 1 and 2 use frames 1, 2 and 3.
        if(PlayerPrefs.GetInt(i.ToString() + "_savecount") != 0 && PlayerPrefs.GetInt(i.ToString() + "_savecount") != null){
            difficulticon = new MovieClip("Flashs/savenext.swf:" + "slotdifficult");
            difficulticon.x = stage.getChildByName("slot" + i.ToString() + "blood").x + -110 * per_x;
            difficulticon.y = stage.getChildByName("slot" + i.ToString() + "blood").y + 125 * per_y;
            difficulticon.gotoAndStop(PlayerPrefs.GetInt(i.ToString() + "_difficult") + 1);
            slotswfinit(difficulticon, i.ToString() + "difficulticon");
        }
    }

    /// <summary>
    /// The handler name is "slot" plus the slot number plus process, for example "slot2load". Empty
    /// slots get no listener, so they ignore clicks. The title is only made invisible so slotremove
    /// can restore it.
    /// </summary>
    public virtual void slotinit(string process){
        if(gametitle != null) gametitle.alpha = 0;

        chooseslottext = new MovieClip("Flashs/savenext.swf:" + "choosesaveslottext");
        chooseslottext.x = 640; chooseslottext.y = 120;
        saveswfinit(chooseslottext, "chooseslottext");

        // Reuses the back text clip created by mainmenuarrange and binds it to slotremove.
        text_lastback.x = 1070; text_lastback.y = 650;
        text_lastback.addGameObjectEventListener(MouseEvent.MOUSE_DOWN, gameObject, "slotremove");
        introswfinit(text_lastback, "text_lastback");

        for(int i = 1; i < 4; i++){ // 세번 돌리기
            slotrefresh(i);

            slotwindow = new MovieClip("Flashs/savenext.swf:" + "slotwindow");
            // The window is placed over the background that slotrefresh has just built for this
            // slot.
            slotwindow.x = stage.getChildByName("slot" + i.ToString() + "blood").x;
            slotwindow.y = stage.getChildByName("slot" + i.ToString() + "blood").y;
            if(PlayerPrefs.GetInt(i.ToString() + "_savecount") >= 1) slotwindow.addGameObjectEventListener(MouseEvent.MOUSE_DOWN, gameObject, "slot" + i.ToString() + process);

            slotswfinit(slotwindow, "slot" + i.ToString() + "window");
        }
    }

    /// <summary>
    /// Restores the title and removes every slot clip name, including ones removeswf may not find,
    /// then rebuilds the main menu.
    /// </summary>
    public virtual void slotremove(){
        if(gametitle != null) gametitle.alpha = 1;
        viewcamera.SendMessage("oneshotsound", "click_back");
        removeswf("chooseslottext");
        removeswf("text_lastback");
        for(int i = 1; i < 4; i++){
            removeswf("slot" + i.ToString() + "blood");
            removeswf("slot" + i.ToString() + "text");
            removeswf("slot" + i.ToString() + "window");
            removeswf(i.ToString() + "difficulticon");

            for(int ii = 0; ii < 15; ii++)
                removeswf("slot" + i.ToString() + "number" + ii.ToString());
        }

        mainmenuarrange(); // 다시 메인으로,
    }

    /// <summary>
    /// Records which slot was chosen under "startstate" before leaving the menu.
    /// </summary>
    public virtual void slot1load(){
        PlayerPrefs.SetInt("startstate", 1); // 세이브파일 시작점 알려주는 프리펩
        gogame();
    }
    public virtual void slot2load(){
        PlayerPrefs.SetInt("startstate", 2); // 세이브파일 시작점 알려주는 프리펩
        gogame();
    }
    public virtual void slot3load(){
        PlayerPrefs.SetInt("startstate", 3); // 세이브파일 시작점 알려주는 프리펩
        gogame();
    }

    /// <summary>
    /// Starts a fade clip scaled by the pixel size times 8, and introfinish loads the game scene
    /// when it ends. The slot screen is cleared at once, while the title and flag stay until the
    /// scene changes.
    /// </summary>
    public virtual void gogame(){
        viewcamera.SendMessage("oneshotsound", "click_confirm");
        movebackclip = new MovieClip("Flashs/footcircle.swf:" + "blackin");
        movebackclip.looping = false;
        movebackclip.name = "movebackclip";
        movebackclip.scaleX = ww * 8; movebackclip.scaleY = hh * 8;
        stage.addChild(movebackclip);
        movebackclip.play();
        movebackclip.buttonMode = true;
        movebackclip.addEventListener(CEvent.ENTER_FRAME, introfinishHandler);

        for(int i = 1; i < 4; i++){
            removeswf("slot" + i.ToString() + "blood");
            removeswf("slot" + i.ToString() + "text");
            removeswf("slot" + i.ToString() + "window");
            removeswf(i.ToString() + "difficulticon");

            for(int ii = 0; ii < 15; ii++)
                removeswf("slot" + i.ToString() + "number" + ii.ToString());
        }
        removeswf("chooseslottext");
        removeswf("text_lastback");
    }

    /// <summary>
    /// Once the fade reaches its last two frames it loads scene index 1 and detaches the listener.
    /// </summary>
    public virtual void introfinish(){
        if(movebackclip.currentFrame >= movebackclip.totalFrames - 2){
            Application.LoadLevel(1);
            movebackclip.removeEventListener(CEvent.ENTER_FRAME, introfinishHandler);
        }
    }

    /// <summary>
    /// These adapters turn stage ENTER_FRAME events into calls to the parameterless methods;
    /// removal passes the same handler method, which matches the delegate that was added.
    /// </summary>
    protected void titlefullframeHandler(CEvent e){
        titlefullframe();
    }

    protected void blackoutremoveHandler(CEvent e){
        blackoutremove();
    }

    protected void companyremoveHandler(CEvent e){
        companyremove();
    }

    protected void introfinishHandler(CEvent e){
        introfinish();
    }
}
