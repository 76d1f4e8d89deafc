/*
 * Runs a number-lock puzzle drawn as Flash movie clips on the overlay camera's stage. Start scales
 * the 1280x800 layout to the screen, then picks a start number, a target number and a shuffled set
 * of eight hint values. puzzleopen builds every clip and wires its mouse listeners. Each of the
 * eight number buttons toggles whether its hint value is subtracted, and the try button subtracts
 * all selected values from the start number digit by digit and compares the result with the
 * target. On a match the puzzle clips are cleared, the parent object is told of the unlock, and a
 * success animation plays before the puzzle closes through the game manager. Clips are found again
 * for removal by the name given at creation, so those names tie building and teardown together.
 */
using UnityEngine;
using System;

using pumpkin.events;
using pumpkin.display;
using pumpkin.swf;

[System.Serializable]
public class uicamera_numl_cranepower:MonoBehaviour {

	//매직사이즈
	private float ww;
	private float hh;
	/// <summary>
	/// Scale factors from the 1280x800 design layout to the current screen, set in Start. Every
	/// layout coordinate and most clip scales in puzzleopen are multiplied by them; for example, a
	/// 1920x1200 screen gives 1.5 for both.
	/// </summary>
	private float per_x;
	private float per_y;
	/// <summary>
	/// Stage of the MovieClipOverlayCameraBehaviour on this object; every clip is added to it and
	/// removed from it.
	/// </summary>
	private Stage stage;

	//화면구성
	public MovieClip puzzleback;
	public MovieClip unpackbtn;
	public MovieClip unpackbtngreen;
	public MovieClip returnbtn;

	public  MovieClip successclip;
	public  MovieClip unpackbtngr;

	//숫자버튼들
	public MovieClip num0clip;
	public MovieClip num1clip;
	public MovieClip num2clip;
	public MovieClip num3clip;
	public MovieClip num4clip;
	public MovieClip num5clip;
	public MovieClip num6clip;
	public MovieClip num7clip;

	//각종변수들
	private string hintname;
	/// <summary>
	/// Set to 2 while a guess is being checked and back to 1 once the check ends.
	/// </summary>
	private int unpackonoff;
	/// <summary>
	/// Selection state of the eight number buttons, where 1 means off and 2 means on; the value is
	/// also the frame each button clip stops on.
	/// </summary>
	private int[] localonoff;
	/// <summary>
	/// Tens and ones digits of the start number, parsed from passstring.
	/// </summary>
	private int[] password;
	/// <summary>
	/// Hint values 1 to 8, shuffled in passwordinit. Index i is the value shown by hint i, and it
	/// is subtracted when button i is selected.
	/// </summary>
	private int[] localword;
	/// <summary>
	/// Tens and ones digits of the target number, parsed from unpackstring.
	/// </summary>
	private int[] unpackword;
	/// <summary>
	/// Scratch tens and ones digits of the running result inside unpackbtnpress.
	/// </summary>
	private int[] subword;

	private string passstring;
	private string localstring;
	private string unpackstring;
	public MovieClip pass0word;
	public MovieClip pass1word;
	public MovieClip unpack0word;
	public MovieClip unpack1word;
	public MovieClip hint0num;
	public MovieClip hint1num;
	public MovieClip hint2num;
	public MovieClip hint3num;
	public MovieClip hint4num;
	public MovieClip hint5num;
	public MovieClip hint6num;
	public MovieClip hint7num;

	private int missnumber;

	//초기화
	public uicamera_numl_cranepower() {
		// Starting values before Start runs; hintinit later overwrites password and unpackword.
		unpackonoff = 1;
		localonoff = new int[] {1, 1, 1, 1, 1, 1, 1, 1};
		password = new int[] {1, 1};
		localword = new int[] {1, 2, 3, 4, 5, 6, 7, 8};
		unpackword = new int[] {1, 1};
		subword = new int[2];
		}

	public virtual void  Start() {
		// Needs a MovieClipOverlayCameraBehaviour on the same GameObject to supply the stage.
		stage = ((MovieClipOverlayCameraBehaviour) GetComponent(typeof(MovieClipOverlayCameraBehaviour))).stage;
		ww = Screen.width;
		hh = Screen.height;

		per_x = ww / 1280.0f;
		per_y = hh / 800.0f;
		// The numbers are picked once here, so they stay the same across repeated puzzleopen calls
		// on this component.
		passwordinit();
	}

	//퍼즐로드세이브
	public virtual void puzzleload(int slot) {
	}
	public virtual void puzzlesave(int slot) {
	}

	//Add 및 타깃 불러오기 옵션
	public virtual void puzzleswfinit(MovieClip targetswf) {
		// Adds the clip and halts it, so it shows a still frame until gotoAndStop or gotoAndPlay
		// is called on it.
		stage.addChild(targetswf);
		targetswf.looping = false;
		targetswf.stop();
	}

	//랜덤
	public virtual void shuffle(int[] target) {
		// In-place Fisher-Yates shuffle. Random.Range with int arguments excludes the upper bound,
		// so _unit is 0..i and an element may keep its place.
		for (int i = (target.Length - 1); (i > 0); i--) {
			int _unit = UnityEngine.Random.Range(0, i + 1);
			int _localvar = target[i];
			target[i] = target[_unit];
			target[_unit] = _localvar;
		}
	}

	public virtual void passwordinit() {
		// Random.Range(int, int) excludes the maximum, so this gives 1111 to 9998.
		localstring = ("" + UnityEngine.Random.Range(1111, 9999));
		// Difficulty 0 gives a start of 17 to 19 and a target of 11 or 12. Any other value gives a
		// start of 45 to 59 and a target of 25 to 39. Both are always two-digit numbers, which
		// hintinit relies on when it reads exactly two characters.
		if (UnityEngine.PlayerPrefs.GetInt("difficult") == 0) {
			unpackstring = ("" + UnityEngine.Random.Range(11, 13));
			passstring = ("" + UnityEngine.Random.Range(17, 20));
		}
		else {
			unpackstring = ("" + UnityEngine.Random.Range(25, 40));
			passstring = ("" + UnityEngine.Random.Range(45, 60));
		}
		this.shuffle(localword);
		hintinit();
	}

	public virtual void hintinit() {
		// Splits each two-digit string into its digits, so "52" becomes 5 and 2. unpackbtnpress
		// calls this again to restore password before each attempt.
		password[0] = UnityScript.Lang.UnityBuiltins.parseInt(passstring.Substring(0, 1));
		password[1] = UnityScript.Lang.UnityBuiltins.parseInt(passstring.Substring(1, 1));
		unpackword[0] = UnityScript.Lang.UnityBuiltins.parseInt(unpackstring.Substring(0, 1));
		unpackword[1] = UnityScript.Lang.UnityBuiltins.parseInt(unpackstring.Substring(1, 1));
	}

	public virtual void puzzleopen() {
		string puzzlename = "cranevolt";
		// Clears every button selection, so each opening starts from the untouched start number.
		for (int i = 0; (i < 8); i++) {
			localonoff[i] = 1;
		}

		// Every clip below is placed at design coordinates times per_x and per_y. Each gets a name
		// that removeswf later looks up, so these strings must stay in step with puzzleremove and
		// successarrange.
		puzzleback = new MovieClip("Flashs/numl_" + puzzlename + ".swf:" + "background");
		puzzleback.x = 0;
		puzzleback.y = 0;
		puzzleback.scaleX = per_x;
		puzzleback.scaleY = per_y;
		puzzleback.name = "puzzleback";
		puzzleback.looping = false;
		puzzleswfinit(puzzleback);

		//패스워드판넬
		pass0word = new MovieClip("Flashs/numl_" + puzzlename + ".swf:" + "numberclip");
		pass0word.x = 74.45f * per_x;
		pass0word.y = 411.95f * per_y;
		pass0word.scaleX = per_x;
		pass0word.scaleY = per_y;
		pass0word.name = ("pass" + "0") + "word";
		puzzleswfinit(pass0word);

		pass1word = new MovieClip("Flashs/numl_" + puzzlename + ".swf:" + "numberclip");
		pass1word.x = 105.95f * per_x;
		pass1word.y = 408.95f * per_y;
		pass1word.scaleX = per_x;
		pass1word.scaleY = per_y;
		pass1word.name = ("pass" + "1") + "word";
		puzzleswfinit(pass1word);

		//언패킹판넬
		unpack0word = new MovieClip("Flashs/numl_" + puzzlename + ".swf:" + "numberclip");
		unpack0word.x = 1205.4f * per_x;
		unpack0word.y = 411.95f * per_y;
		unpack0word.scaleX = per_x;
		unpack0word.scaleY = per_y;
		unpack0word.name = ("unpack" + "0") + "word";
		puzzleswfinit(unpack0word);

		unpack1word = new MovieClip("Flashs/numl_" + puzzlename + ".swf:" + "numberclip");
		unpack1word.x = 1228.5f * per_x;
		unpack1word.y = 412.95f * per_y;
		unpack1word.scaleX = per_x;
		unpack1word.scaleY = per_y;
		unpack1word.name = ("unpack" + "1") + "word";
		puzzleswfinit(unpack1word);

		//힌트판넬
		hint0num = new MovieClip("Flashs/numl_" + puzzlename + ".swf:" + "numberclip_small");
		hint0num.x = 403.2f * per_x;
		hint0num.y = 152.9f * per_y;
		hint0num.scaleX = per_x;
		hint0num.scaleY = per_y;
		hint0num.name = ("hint" + "0") + "num";
		puzzleswfinit(hint0num);

		hint1num = new MovieClip("Flashs/numl_" + puzzlename + ".swf:" + "numberclip_small");
		hint1num.x = 557.2f * per_x;
		hint1num.y = 152.9f * per_y;
		hint1num.scaleX = per_x;
		hint1num.scaleY = per_y;
		hint1num.name = ("hint" + "1") + "num";
		puzzleswfinit(hint1num);

		hint2num = new MovieClip("Flashs/numl_" + puzzlename + ".swf:" + "numberclip_small");
		hint2num.x = 718.2f * per_x;
		hint2num.y = 152.9f * per_y;
		hint2num.scaleX = per_x;
		hint2num.scaleY = per_y;
		hint2num.name = ("hint" + "2") + "num";
		puzzleswfinit(hint2num);

		hint3num = new MovieClip("Flashs/numl_" + puzzlename + ".swf:" + "numberclip_small");
		hint3num.x = 882.2f * per_x;
		hint3num.y = 152.9f * per_y;
		hint3num.scaleX = per_x;
		hint3num.scaleY = per_y;
		hint3num.name = ("hint" + "3") + "num";
		puzzleswfinit(hint3num);

		hint4num = new MovieClip("Flashs/numl_" + puzzlename + ".swf:" + "numberclip_small");
		hint4num.x = 403.2f * per_x;
		hint4num.y = 654.9f * per_y;
		hint4num.scaleX = per_x;
		hint4num.scaleY = per_y;
		hint4num.name = ("hint" + "4") + "num";
		puzzleswfinit(hint4num);

		hint5num = new MovieClip("Flashs/numl_" + puzzlename + ".swf:" + "numberclip_small");
		hint5num.x = 557.2f * per_x;
		hint5num.y = 654.9f * per_y;
		hint5num.scaleX = per_x;
		hint5num.scaleY = per_y;
		hint5num.name = ("hint" + "5") + "num";
		puzzleswfinit(hint5num);

		hint6num = new MovieClip("Flashs/numl_" + puzzlename + ".swf:" + "numberclip_small");
		hint6num.x = 718.2f * per_x;
		hint6num.y = 654.9f * per_y;
		hint6num.scaleX = per_x;
		hint6num.scaleY = per_y;
		hint6num.name = ("hint" + "6") + "num";
		puzzleswfinit(hint6num);

		hint7num = new MovieClip("Flashs/numl_" + puzzlename + ".swf:" + "numberclip_small");
		hint7num.x = 882.2f * per_x;
		hint7num.y = 654.9f * per_y;
		hint7num.scaleX = per_x;
		hint7num.scaleY = per_y;
		hint7num.name = ("hint" + "7") + "num";
		puzzleswfinit(hint7num);

		// The digit or hint value itself is the frame each number clip stops on.
		pass0word.gotoAndStop(password[0]);
		pass1word.gotoAndStop(password[1]);
		unpack0word.gotoAndStop(unpackword[0]);
		unpack1word.gotoAndStop(unpackword[1]);
		hint0num.gotoAndStop(localword[0]);
		hint1num.gotoAndStop(localword[1]);
		hint2num.gotoAndStop(localword[2]);
		hint3num.gotoAndStop(localword[3]);
		hint4num.gotoAndStop(localword[4]);
		hint5num.gotoAndStop(localword[5]);
		hint6num.gotoAndStop(localword[6]);
		hint7num.gotoAndStop(localword[7]);

		//숫자버튼들
		num0clip = new MovieClip("Flashs/numl_" + puzzlename + ".swf:" + "onoffclip_reverse");
		num0clip.x = 341.9f * per_x;
		num0clip.y = 153.9f * per_y;
		num0clip.scaleX = per_x;
		num0clip.scaleY = per_y;
		num0clip.addGameObjectEventListener(MouseEvent.MOUSE_UP, this.gameObject, "num0press");
		num0clip.name = ("num" + "0" + "clip");
		puzzleswfinit(num0clip);

		num1clip = new MovieClip("Flashs/numl_" + puzzlename + ".swf:" + "onoffclip_reverse");
		num1clip.x = 492.4f * per_x;
		num1clip.y = 153.9f * per_y;
		num1clip.scaleX = per_x;
		num1clip.scaleY = per_y;
		num1clip.addGameObjectEventListener(MouseEvent.MOUSE_UP, this.gameObject, "num1press");
		num1clip.name = ("num" + "1" + "clip");
		puzzleswfinit(num1clip);

		num2clip = new MovieClip("Flashs/numl_" + puzzlename + ".swf:" + "onoffclip");
		num2clip.x = 657.6f * per_x;
		num2clip.y = 153.9f * per_y;
		num2clip.scaleX = per_x;
		num2clip.scaleY = per_y;
		num2clip.addGameObjectEventListener(MouseEvent.MOUSE_UP, this.gameObject, "num2press");
		num2clip.name = ("num" + "2" + "clip");
		puzzleswfinit(num2clip);

		num3clip = new MovieClip("Flashs/numl_" + puzzlename + ".swf:" + "onoffclip");
		num3clip.x = 822.4f * per_x;
		num3clip.y = 153.9f * per_y;
		num3clip.scaleX = per_x;
		num3clip.scaleY = per_y;
		num3clip.addGameObjectEventListener(MouseEvent.MOUSE_UP, this.gameObject, "num3press");
		num3clip.name = ("num" + "3" + "clip");
		puzzleswfinit(num3clip);

		num4clip = new MovieClip("Flashs/numl_" + puzzlename + ".swf:" + "onoffclip_reverse");
		num4clip.x = 341.9f * per_x;
		num4clip.y = 659.2f * per_y;
		num4clip.scaleX = per_x;
		num4clip.scaleY = per_y;
		num4clip.addGameObjectEventListener(MouseEvent.MOUSE_UP, this.gameObject, "num4press");
		num4clip.name = ("num" + "4" + "clip");
		puzzleswfinit(num4clip);

		num5clip = new MovieClip("Flashs/numl_" + puzzlename + ".swf:" + "onoffclip_reverse");
		num5clip.x = 492.4f * per_x;
		num5clip.y = 659.2f * per_y;
		num5clip.scaleX = per_x;
		num5clip.scaleY = per_y;
		num5clip.addGameObjectEventListener(MouseEvent.MOUSE_UP, this.gameObject, "num5press");
		num5clip.name = ("num" + "5" + "clip");
		puzzleswfinit(num5clip);

		num6clip = new MovieClip("Flashs/numl_" + puzzlename + ".swf:" + "onoffclip");
		num6clip.x = 657.6f * per_x;
		num6clip.y = 657.2f * per_y;
		num6clip.scaleX = per_x;
		num6clip.scaleY = per_y;
		num6clip.addGameObjectEventListener(MouseEvent.MOUSE_UP, this.gameObject, "num6press");
		num6clip.name = ("num" + "6" + "clip");
		puzzleswfinit(num6clip);

		num7clip = new MovieClip("Flashs/numl_" + puzzlename + ".swf:" + "onoffclip");
		num7clip.x = 822.4f * per_x;
		num7clip.y = 657.2f * per_y;
		num7clip.scaleX = per_x;
		num7clip.scaleY = per_y;
		num7clip.addGameObjectEventListener(MouseEvent.MOUSE_UP, this.gameObject, "num7press");
		num7clip.name = ("num" + "7" + "clip");
		puzzleswfinit(num7clip);

		//기능버튼들
		unpackbtn = new MovieClip("Flashs/numl_" + puzzlename + ".swf:" + "tryclip");
		unpackbtn.x = 1120.9f * per_x;
		unpackbtn.y = 409 * per_y;
		unpackbtn.addGameObjectEventListener(MouseEvent.MOUSE_DOWN, this.gameObject, "unpackbtnpress");
		unpackbtn.name = "unpackbtn";

		returnbtn = new MovieClip("Flashs/numlcommon.swf:" + "returnbtn");
		returnbtn.x = 140 * per_x;
		// Anchored 140 scaled pixels above the bottom edge of the real screen height.
		returnbtn.y = hh - 140 * per_y;
		returnbtn.addGameObjectEventListener(MouseEvent.MOUSE_UP, this.gameObject, "returnbtnpress");
		returnbtn.name = "returnbtn";
		// Both function buttons are added after all the other clips, so they come last in the
		// stage's child list.
		puzzleswfinit(unpackbtn);
		puzzleswfinit(returnbtn);
	}

	public virtual void num0press() {
		// Toggles between 1 (off) and 2 (on), shows that state as the button's frame, and plays a
		// random tap sound. The seven other handlers do the same for their own index.
		if (localonoff[0] == 1) localonoff[0] = 2; else localonoff[0] = 1;
		num0clip.gotoAndStop(localonoff[0]);
		randomtak();
	}
	public virtual void num1press() {
		if (localonoff[1] == 1) localonoff[1] = 2; else localonoff[1] = 1;
		num1clip.gotoAndStop(localonoff[1]);
		randomtak();
	}
	public virtual void num2press() {
		if (localonoff[2] == 1) localonoff[2] = 2; else localonoff[2] = 1;
		num2clip.gotoAndStop(localonoff[2]);
		randomtak();
	}
	public virtual void num3press() {
		if (localonoff[3] == 1) localonoff[3] = 2; else localonoff[3] = 1;
		num3clip.gotoAndStop(localonoff[3]);
		randomtak();
	}
	public virtual void num4press() {
		if (localonoff[4] == 1) localonoff[4] = 2; else localonoff[4] = 1;
		num4clip.gotoAndStop(localonoff[4]);
		randomtak();
	}
	public virtual void num5press() {
		if (localonoff[5] == 1) localonoff[5] = 2; else localonoff[5] = 1;
		num5clip.gotoAndStop(localonoff[5]);
		randomtak();
	}
	public virtual void num6press() {
		if (localonoff[6] == 1) localonoff[6] = 2; else localonoff[6] = 1;
		num6clip.gotoAndStop(localonoff[6]);
		randomtak();
	}
	public virtual void num7press() {
		if (localonoff[7] == 1) localonoff[7] = 2; else localonoff[7] = 1;
		num7clip.gotoAndStop(localonoff[7]);
		randomtak();
	}

	public virtual void returnbtnpress() {
		// Plays the back sound, then asks the object tagged gamemanager to close the puzzle,
		// passing this component's parent GameObject. The success animation also ends up here.
		GameObject.FindGameObjectWithTag("viewcamera").SendMessage("oneshotsound", "click_back");
		GameObject.FindGameObjectWithTag("gamemanager").SendMessage("puzzleclose", this.transform.parent.gameObject);
	}

	public virtual void unpackbtnpress() {
		// Reloads password from passstring, so the subtraction always starts from the original
		// start number.
		hintinit();

		subword[0] = password[0];
		subword[1] = password[1];
		// Subtracts each selected hint value from the two-digit number with a borrow. With start
		// 52 and selected values 8 then 7: 2 < 8 gives tens 4 and ones 2+10-8 = 4; then 4 < 7
		// gives tens 3 and ones 4+3 = 7, matching a target of 37. Selecting nothing compares the
		// start number itself.
		for (int i = 0; (i < 8); i++) {
			if (localonoff[i] == 2) if (subword[1] < localword[i]) {
				subword[0] -= 1;
				subword[1] += 10 - localword[i];
			} else subword[1] -= localword[i];
		}
		unpackonoff = 2;
		// Both digits must match. A miss only plays the failure sound and leaves the selections as
		// they are.
		if (subword[0] == unpackword[0] && subword[1] == unpackword[1]) {
			successarrange();
			unpackonoff = 1;
		} else {
			GameObject.FindGameObjectWithTag("viewcamera").SendMessage("oneshotsound", "click_numlfalse");
			unpackonoff = 1;
		}
	}

	/// <summary>
	/// Removes every clip name this component uses. removeswf skips names that are not on the
	/// stage, so this works whether or not the puzzle was solved.
	/// </summary>
	public virtual void puzzleremove() {
		for (int i = 0; (i < 8); i++) {
			removeswf(("num" + i) + "clip");
			removeswf(("hint" + i) + "num");
		}
		removeswf("pass0word");
		removeswf("pass1word");
		removeswf("unpack0word");
		removeswf("unpack1word");
		removeswf("puzzleback");
		removeswf("unpackbtn");
		removeswf("returnbtn");
		removeswf("successclip");
		removeswf("unpackbtngreen");
	}

	public virtual void successarrange() {
		// Clears the interactive clips but keeps the background under the success animation.
		for (int i = 0; (i < 8); i++) {
			removeswf(("num" + i) + "clip");
			removeswf(("hint" + i) + "num");
		}
		removeswf("pass0word");
		removeswf("pass1word");
		removeswf("unpack0word");
		removeswf("unpack1word");
		removeswf("unpackbtn");
		removeswf("returnbtn");

		// Notifies the parent object before the animation starts.
		this.transform.parent.gameObject.SendMessage("unlocksuccess");
		GameObject.FindGameObjectWithTag("viewcamera").SendMessage("oneshotsound", "good_numl");
		
		successclip = new MovieClip("Flashs/numlcommon.swf:" + "successclip");
		successclip.x = ww / 2;
		successclip.y = hh / 2;
		successclip.name = "successclip";
		// Calls successdelete on every frame so it can notice when the animation is near its end.
		successclip.addEventListener(CEvent.ENTER_FRAME, 
			e => this.successdelete());
		puzzleswfinit(successclip);
		successclip.gotoAndPlay(1);
	}
	
	public virtual void successdelete() {
		// Fires two frames before the last one, for example at frame 28 of 30. It then removes the
		// clip and closes the puzzle through returnbtnpress.
		if (successclip.currentFrame >= successclip.totalFrames - 2) {
			removeswf("successclip");
			returnbtnpress();
		}
	}

	public virtual void showhint() {
	}

	public virtual void removeswf(string namae) {
		// Looks the child up by the name given at creation and removes it only when it is found.
		if (stage.getChildByName(namae) != null) stage.removeChild(stage.getChildByName(namae));
	}

	public virtual void randomtak() {
		// Integer Range excludes 7, so the viewcamera object plays one of tak0 to tak6.
		int _i = UnityEngine.Random.Range(0, 7);
		GameObject.FindGameObjectWithTag("viewcamera").SendMessage("oneshotsound", ("tak" + _i));
	}
}
