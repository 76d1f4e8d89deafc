/*
 * Runs a four-digit combination lock puzzle drawn as Flash movie clips on a stage owned by a
 * MovieClipOverlayCameraBehaviour on the same object. Start scales everything against a 1280x800
 * layout and sets up a random starting dial and a shuffled digit list. hintinit then shows the
 * first four shuffled digits on tagged scene objects and sets the answer to a fixed reordering of
 * them. puzzleopen must run after Start; it builds the dials and buttons, whose press handlers
 * change localword. unpackbtnpress checks localword against password, shows hint popups after
 * repeated misses, and on a match tells the parent object and closes the puzzle through the game
 * manager.
 */
using UnityEngine;
using pumpkin.display;
using pumpkin.events;
using System;

[System.Serializable]
public class uicamera_numl_bossroom : MonoBehaviour {

	 /// <summary>
	 /// Screen width in pixels as read in Start; used for right-edge and centre positions.
	 /// </summary>
	 private float ww;

	 /// <summary>
	 /// Screen height in pixels as read in Start; used for bottom-edge and centre positions.
	 /// </summary>
	 private float hh;

	 /// <summary>
	 /// Horizontal scale from the 1280-wide layout to the screen: on a 1920-wide screen it is 1.5,
	 /// so a clip placed at 359 lands at 538.5.
	 /// </summary>
	 private float per_x;

	 /// <summary>
	 /// Vertical scale from the 800-high layout to the screen.
	 /// </summary>
	 private float per_y;

	 /// <summary>
	 /// Display list that every clip here is added to and later removed from by name.
	 /// </summary>
	 private Stage stage;

	 public MovieClip puzzleback;

	 public MovieClip unpackbtn;

	 public MovieClip unpackbtngreen;

	 public MovieClip returnbtn;

	 public MovieClip successclip;

	 public MovieClip failclip;

	 public MovieClip unpackbtngr;

	 public MovieClip num0clip;

	 public MovieClip num1clip;

	 public MovieClip num2clip;

	 public MovieClip num3clip;

	 public MovieClip up0btn;

	 public MovieClip up1btn;

	 public MovieClip up2btn;

	 public MovieClip up3btn;

	 public MovieClip down0btn;

	 public MovieClip down1btn;

	 public MovieClip down2btn;

	 public MovieClip down3btn;

	 /// <summary>
	 /// Set to "bossroom" in hintinit; it forms the hint tag, the child names and the texture
	 /// paths.
	 /// </summary>
	 private string hintname;

	 private GameObject hintgroup;

	 private GameObject hintnum0;

	 private GameObject hintnum1;

	 private GameObject hintnum2;

	 private GameObject hintnum3;

	 /// <summary>
	 /// Answer digits, always rebuilt by hintinit from hintnumber rather than read back from a
	 /// save.
	 /// </summary>
	 private int[] password;

	 /// <summary>
	 /// Digit currently shown on each of the four dials, each 0 to 9.
	 /// </summary>
	 private int[] localword;

	 /// <summary>
	 /// Starts as 0 to 9 in order; after a shuffle its first four entries are the hint digits, so
	 /// they are always distinct.
	 /// </summary>
	 private int[] hintnumber;

	 private string localstring;

	 private string hintstring;

	 /// <summary>
	 /// Wrong guesses counted toward the next hint; starts at 0 for each instance and is not saved.
	 /// </summary>
	 private int missnumber;

	 public MovieClip hintclip;

	/// <summary>
	/// Defaults before Start runs; passwordinit then replaces password and localword and shuffles
	/// hintnumber.
	/// </summary>
	public uicamera_numl_bossroom() {
		password = new int[] {1, 1, 1, 1};
		localword = new int[] {1, 1, 1, 1};
		hintnumber = new int[] {0, 1, 2, 3, 4, 5, 6, 7, 8, 9};
	}
	public virtual void  Start (  )
	{
		// Needs a MovieClipOverlayCameraBehaviour on this object; its stage hosts every clip
		// below.
		stage = ((MovieClipOverlayCameraBehaviour)GetComponent(typeof(MovieClipOverlayCameraBehaviour))).stage;
		ww = Screen.width;
		hh = Screen.height;
		per_x = ww / 1280f;
		per_y = hh / 800f;
		// A new random puzzle is set up on every Start; a later puzzleload replaces the hint
		// digits and dial state.
		passwordinit();
	}
	/// <summary>
	/// Removes the child with the given name; a missing name does nothing, so the teardown methods
	/// work whether or not a clip was ever created.
	/// </summary>
	public virtual void  removeswf ( string namae  )
	{
		if (stage.getChildByName(namae) != null)
		{
			stage.removeChild(stage.getChildByName(namae));
		}
	}
	public virtual void  randomtak (  )
	{
		// Integer Range excludes the upper bound, so this picks one of seven click sounds, tak0 to
		// tak6.
		int num = UnityEngine.Random.Range(0, 7);
		GameObject.FindGameObjectWithTag("viewcamera").SendMessage("oneshotsound", "tak" + num);
	}
	/// <summary>
	/// Writes three four-character digit strings under keys prefixed by the slot number. The answer
	/// is written too, but puzzleload does not read it, because hintinit derives it from the hint
	/// digits.
	/// </summary>
	public virtual void  puzzlesave ( int slot  )
	{
		PlayerPrefs.SetString(slot.ToString() + "slotpass_2", "" + password[0] + password[1] + password[2] + password[3]);
		PlayerPrefs.SetString(slot.ToString() + "slotlocal_2", "" + localword[0] + localword[1] + localword[2] + localword[3]);
		PlayerPrefs.SetString(slot.ToString() + "slothint_2", "" + hintnumber[0] + hintnumber[1] + hintnumber[2] + hintnumber[3]);
	}
	/// <summary>
	/// Needs at least four digit characters under the hint key; a missing key reads as an empty
	/// string and Substring then throws. The dial string is kept whole for hintinit to parse.
	/// </summary>
	public virtual void  puzzleload ( int slot  )
	{
		hintstring = PlayerPrefs.GetString(slot.ToString() + "slothint_2");
		localstring = PlayerPrefs.GetString(slot.ToString() + "slotlocal_2");
		for (int i = 0; i < 4; i++)
		{
			// Only the first four hint digits are restored; the rest of hintnumber keeps its last
			// shuffled order, which hintinit never reads.
			hintnumber[i] = System.Int32.Parse(hintstring.Substring(i, 1));
		}
		hintinit();
	}
	/// <summary>
	/// Every clip added here starts stopped and non-looping, so callers choose frames explicitly.
	/// </summary>
	public virtual void  puzzleswfinit ( MovieClip targetswf  )
	{
		stage.addChild(targetswf);
		targetswf.looping = false;
		targetswf.stop();
	}
	public virtual void  shuffle ( int[] target  )
	{
		// Fisher-Yates shuffle in place: each position from the end swaps with a random index at
		// or below it (Range's upper bound is exclusive, hence i + 1), giving every ordering equal
		// odds.
		for (int i = target.Length - 1; i > 0; i--)
		{
			int num = UnityEngine.Random.Range(0, i + 1);
			int num2 = target[i];
			target[i] = target[num];
			target[num] = num2;
		}
	}
	public virtual void  passwordinit (  )
	{
		// Range excludes 9999, so the start value is 1111 to 9998; inner digits can still be 0, as
		// in 1205.
		localstring = UnityEngine.Random.Range(1111, 9999).ToString();
		shuffle(hintnumber);
		hintinit();
	}
	/// <summary>
	/// Looks up the tagged hint group and its four children on every call, so they must exist in
	/// the scene. It textures them with the first four hint digits, parses localstring into the
	/// dials and derives the answer.
	/// </summary>
	public virtual void  hintinit (  )
	{
		hintname = "bossroom";
		hintgroup = GameObject.FindGameObjectWithTag("hint_" + hintname).gameObject;
		hintnum0 = hintgroup.gameObject.transform.FindChild(hintname + "0").gameObject;
		hintnum1 = hintgroup.gameObject.transform.FindChild(hintname + "1").gameObject;
		hintnum2 = hintgroup.gameObject.transform.FindChild(hintname + "2").gameObject;
		hintnum3 = hintgroup.gameObject.transform.FindChild(hintname + "3").gameObject;
		hintnum0.renderer.material.mainTexture = Resources.Load("pixel/" + hintname + hintnumber[0], typeof(Texture)) as Texture;
		hintnum1.renderer.material.mainTexture = Resources.Load("pixel/" + hintname + hintnumber[1], typeof(Texture)) as Texture;
		hintnum2.renderer.material.mainTexture = Resources.Load("pixel/" + hintname + hintnumber[2], typeof(Texture)) as Texture;
		hintnum3.renderer.material.mainTexture = Resources.Load("pixel/" + hintname + hintnumber[3], typeof(Texture)) as Texture;
		localword[0] = System.Int32.Parse(localstring.Substring(0, 1));
		localword[1] = System.Int32.Parse(localstring.Substring(1, 1));
		localword[2] = System.Int32.Parse(localstring.Substring(2, 1));
		localword[3] = System.Int32.Parse(localstring.Substring(3, 1));
		// The answer is the hint digits taken in the order 2, 0, 3, 1: hints 7 3 0 5 give the code
		// 0 7 5 3.
		password[0] = hintnumber[2];
		password[1] = hintnumber[0];
		password[2] = hintnumber[3];
		password[3] = hintnumber[1];
	}
	/// <summary>
	/// Builds the lock UI at layout positions scaled by per_x and per_y. Each clip is named so
	/// removeswf can find it later. Each button's handler is bound by a method-name string, so
	/// renaming a press method needs the matching string changed too.
	/// </summary>
	public virtual void  puzzleopen (  )
	{
		string puzzlename = "bossroom";
		puzzleback = new MovieClip("Flashs/numl_" + puzzlename + ".swf:" + "background");
		puzzleback.x = 0f;
		puzzleback.y = 0f;
		puzzleback.scaleX = 2f * per_x;
		puzzleback.scaleY = 2f * per_y;
		puzzleback.name = "puzzleback";
		puzzleback.looping = false;
		puzzleswfinit(puzzleback);
		num0clip = new MovieClip("Flashs/numl_" + puzzlename + ".swf:" + "numberclip");
		num0clip.x = 359f * per_x;
		num0clip.y = 301f * per_y;
		num0clip.scaleX = 2f * per_x;
		num0clip.scaleY = 2f * per_y;
		num0clip.name = "num" + "0" + "clip";
		puzzleswfinit(num0clip);
		num1clip = new MovieClip("Flashs/numl_" + puzzlename + ".swf:" + "numberclip");
		num1clip.x = 477f * per_x;
		num1clip.y = 311f * per_y;
		num1clip.scaleX = 2f * per_x;
		num1clip.scaleY = 2f * per_y;
		num1clip.name = "num" + "1" + "clip";
		puzzleswfinit(num1clip);
		num2clip = new MovieClip("Flashs/numl_" + puzzlename + ".swf:" + "numberclip");
		num2clip.x = 600f * per_x;
		num2clip.y = 315.4f * per_y;
		num2clip.scaleX = 2f * per_x;
		num2clip.scaleY = 2f * per_y;
		num2clip.name = "num" + "2" + "clip";
		puzzleswfinit(num2clip);
		num3clip = new MovieClip("Flashs/numl_" + puzzlename + ".swf:" + "numberclip");
		num3clip.x = 727.4f * per_x;
		num3clip.y = 324.4f * per_y;
		num3clip.scaleX = 2f * per_x;
		num3clip.scaleY = 2f * per_y;
		num3clip.name = "num" + "3" + "clip";
		puzzleswfinit(num3clip);
		up0btn = new MovieClip("Flashs/numl_" + puzzlename + ".swf:" + "btn_up");
		up0btn.x = 398f * per_x;
		up0btn.y = 330.9f * per_y;
		up0btn.scaleX = 0.4f * per_x;
		up0btn.scaleY = 0.4f * per_y;
		up0btn.addGameObjectEventListener(MouseEvent.MOUSE_DOWN, gameObject, "up" + "0" + "btnpress");
		up0btn.name = "up" + "0" + "btn";
		puzzleswfinit(up0btn);
		up1btn = new MovieClip("Flashs/numl_" + puzzlename + ".swf:" + "btn_up");
		up1btn.x = 517.9f * per_x;
		up1btn.y = 336.9f * per_y;
		up1btn.scaleX = 0.4f * per_x;
		up1btn.scaleY = 0.4f * per_y;
		up1btn.addGameObjectEventListener(MouseEvent.MOUSE_DOWN, gameObject, "up" + "1" + "btnpress");
		up1btn.name = "up" + "1" + "btn";
		puzzleswfinit(up1btn);
		up2btn = new MovieClip("Flashs/numl_" + puzzlename + ".swf:" + "btn_up");
		up2btn.x = 639.9f * per_x;
		up2btn.y = 344.9f * per_y;
		up2btn.scaleX = 0.4f * per_x;
		up2btn.scaleY = 0.4f * per_y;
		up2btn.addGameObjectEventListener(MouseEvent.MOUSE_DOWN, gameObject, "up" + "2" + "btnpress");
		up2btn.name = "up" + "2" + "btn";
		puzzleswfinit(up2btn);
		up3btn = new MovieClip("Flashs/numl_" + puzzlename + ".swf:" + "btn_up");
		up3btn.x = 763.9f * per_x;
		up3btn.y = 352.9f * per_y;
		up3btn.scaleX = 0.4f * per_x;
		up3btn.scaleY = 0.4f * per_y;
		up3btn.addGameObjectEventListener(MouseEvent.MOUSE_DOWN, gameObject, "up" + "3" + "btnpress");
		up3btn.name = "up" + "3" + "btn";
		puzzleswfinit(up3btn);
		down0btn = new MovieClip("Flashs/numl_" + puzzlename + ".swf:" + "btn_down");
		down0btn.x = 395.9f * per_x;
		down0btn.y = 480.9f * per_y;
		down0btn.scaleX = 2f * per_x;
		down0btn.scaleY = 2f * per_y;
		down0btn.addGameObjectEventListener(MouseEvent.MOUSE_DOWN, gameObject, "down" + "0" + "btnpress");
		down0btn.name = "down" + "0" + "btn";
		puzzleswfinit(down0btn);
		down1btn = new MovieClip("Flashs/numl_" + puzzlename + ".swf:" + "btn_down");
		down1btn.x = 517.9f * per_x;
		down1btn.y = 492.9f * per_y;
		down1btn.scaleX = 2f * per_x;
		down1btn.scaleY = 2f * per_y;
		down1btn.addGameObjectEventListener(MouseEvent.MOUSE_DOWN, gameObject, "down" + "1" + "btnpress");
		down1btn.name = "down" + "1" + "btn";
		puzzleswfinit(down1btn);
		down2btn = new MovieClip("Flashs/numl_" + puzzlename + ".swf:" + "btn_down");
		down2btn.x = 639.9f * per_x;
		down2btn.y = 494.9f * per_y;
		down2btn.scaleX = 2f * per_x;
		down2btn.scaleY = 2f * per_y;
		down2btn.addGameObjectEventListener(MouseEvent.MOUSE_DOWN, gameObject, "down" + "2" + "btnpress");
		down2btn.name = "down" + "2" + "btn";
		puzzleswfinit(down2btn);
		down3btn = new MovieClip("Flashs/numl_" + puzzlename + ".swf:" + "btn_down");
		down3btn.x = 763.9f * per_x;
		down3btn.y = 502.9f * per_y;
		down3btn.scaleX = 2f * per_x;
		down3btn.scaleY = 2f * per_y;
		down3btn.addGameObjectEventListener(MouseEvent.MOUSE_DOWN, gameObject, "down" + "3" + "btnpress");
		down3btn.name = "down" + "3" + "btn";
		puzzleswfinit(down3btn);
		// Dial frames 1 to 9 show digits 1 to 9 and frame 10 shows 0, so a 0 digit is remapped
		// below.
		num0clip.gotoAndStop(localword[0]);
		num1clip.gotoAndStop(localword[1]);
		num2clip.gotoAndStop(localword[2]);
		num3clip.gotoAndStop(localword[3]);
		if (localword[0] == 0)
		{
			num0clip.gotoAndStop(10);
		}
		if (localword[1] == 0)
		{
			num1clip.gotoAndStop(10);
		}
		if (localword[2] == 0)
		{
			num2clip.gotoAndStop(10);
		}
		if (localword[3] == 0)
		{
			num3clip.gotoAndStop(10);
		}
		returnbtn = new MovieClip("Flashs/numlcommon.swf:" + "returnbtn");
		returnbtn.x = 140 * per_x;
		returnbtn.y = hh - 140 * per_y;
		// The return button fires on MOUSE_UP while the other buttons use MOUSE_DOWN.
		returnbtn.addGameObjectEventListener(MouseEvent.MOUSE_UP, gameObject, "returnbtnpress");
		returnbtn.name = "returnbtn";
		puzzleswfinit(returnbtn);
		unpackbtn = new MovieClip("Flashs/numlcommon.swf:" + "unpackbtn");
		unpackbtn.x = ww - 140 * per_x;
		unpackbtn.y = hh - 140 * per_y;
		unpackbtn.addGameObjectEventListener(MouseEvent.MOUSE_DOWN, gameObject, "unpackbtnpress");
		unpackbtn.name = "unpackbtn";
		puzzleswfinit(unpackbtn);
		// Overlay placed over the unpack button and parked on its last frame; a wrong guess
		// replays it from frame 1.
		unpackbtngr = new MovieClip("Flashs/numlcommon.swf:" + "unpackbtngreen");
		unpackbtngr.x = ww - 140 * per_x;
		unpackbtngr.y = hh - 140 * per_y;
		unpackbtngr.name = "unpackbtngr";
		puzzleswfinit(unpackbtngr);
		unpackbtngr.gotoAndStop(unpackbtngr.totalFrames);
	}
	/// <summary>
	/// Steps dial 0 up, wrapping 9 to 0, and shows the frame for the new digit (10 for 0). It then
	/// plays the button from frame 2 and a click sound; the other three up handlers do the same for
	/// their dials.
	/// </summary>
	public virtual void  up0btnpress (  )
	{
		if (localword[0] == 9)
		{
			localword[0] = 0;
		}
		else
		{
			localword[0] = localword[0] + 1;
		}
		num0clip.gotoAndStop(localword[0] == 0 ? 10 : localword[0]);
		up0btn.gotoAndPlay(2);
		randomtak();
	}
	public virtual void  up1btnpress (  )
	{
		if (localword[1] == 9)
		{
			localword[1] = 0;
		}
		else
		{
			localword[1] = localword[1] + 1;
		}
		num1clip.gotoAndStop(localword[1] == 0 ? 10 : localword[1]);
		up1btn.gotoAndPlay(2);
		randomtak();
	}
	public virtual void  up2btnpress (  )
	{
		if (localword[2] == 9)
		{
			localword[2] = 0;
		}
		else
		{
			localword[2] = localword[2] + 1;
		}
		num2clip.gotoAndStop(localword[2] == 0 ? 10 : localword[2]);
		up2btn.gotoAndPlay(2);
		randomtak();
	}
	public virtual void  up3btnpress (  )
	{
		if (localword[3] == 9)
		{
			localword[3] = 0;
		}
		else
		{
			localword[3] = localword[3] + 1;
		}
		num3clip.gotoAndStop(localword[3] == 0 ? 10 : localword[3]);
		up3btn.gotoAndPlay(2);
		randomtak();
	}
	/// <summary>
	/// Steps dial 0 down using the same frame mapping: 1 goes to 0 on frame 10, 0 wraps to 9, and 5
	/// goes to 4. The other down handlers match it.
	/// </summary>
	public virtual void  down0btnpress (  )
	{
		if (localword[0] == 1)
		{
			localword[0] = 0;
			num0clip.gotoAndStop(10);
		}
		else
		{
			if (localword[0] == 0)
			{
				localword[0] = 9;
				num0clip.gotoAndStop(9);
			}
			else
			{
				localword[0] = localword[0] - 1;
				num0clip.gotoAndStop(localword[0]);
			}
		}
		down0btn.gotoAndPlay(2);
		randomtak();
	}
	public virtual void  down1btnpress (  )
	{
		if (localword[1] == 1)
		{
			localword[1] = 0;
			num1clip.gotoAndStop(10);
		}
		else
		{
			if (localword[1] == 0)
			{
				localword[1] = 9;
				num1clip.gotoAndStop(9);
			}
			else
			{
				localword[1] = localword[1] - 1;
				num1clip.gotoAndStop(localword[1]);
			}
		}
		down1btn.gotoAndPlay(2);
		randomtak();
	}
	public virtual void  down2btnpress (  )
	{
		if (localword[2] == 1)
		{
			localword[2] = 0;
			num2clip.gotoAndStop(10);
		}
		else
		{
			if (localword[2] == 0)
			{
				localword[2] = 9;
				num2clip.gotoAndStop(9);
			}
			else
			{
				localword[2] = localword[2] - 1;
				num2clip.gotoAndStop(localword[2]);
			}
		}
		down2btn.gotoAndPlay(2);
		randomtak();
	}
	public virtual void  down3btnpress (  )
	{
		if (localword[3] == 1)
		{
			localword[3] = 0;
			num3clip.gotoAndStop(10);
		}
		else
		{
			if (localword[3] == 0)
			{
				localword[3] = 9;
				num3clip.gotoAndStop(9);
			}
			else
			{
				localword[3] = localword[3] - 1;
				num3clip.gotoAndStop(localword[3]);
			}
		}
		down3btn.gotoAndPlay(2);
		randomtak();
	}
	/// <summary>
	/// Also the exit path after success; the game manager receives this puzzle's parent object to
	/// close.
	/// </summary>
	public virtual void  returnbtnpress (  )
	{
		GameObject.FindGameObjectWithTag("viewcamera").SendMessage("oneshotsound", "click_back");
		GameObject.FindGameObjectWithTag("gamemanager").SendMessage("puzzleclose", transform.parent.gameObject);
	}
	public virtual void  unpackbtnpress (  )
	{
		// A guess counts only when all four dials match the answer digit for digit.
		if (password[0] == localword[0] && password[1] == localword[1] && password[2] == localword[2] && password[3] == localword[3])
		{
			successarrange();
		}
		else
		{
			missnumber++;
			// With difficult 0 (GetInt's default when the key is unset), the seventh miss shows a
			// hint and drops the count to 5, so a hint follows every second miss after that. With
			// difficult 1 the first hint comes at miss 12, then one every fifth miss.
			if (missnumber > 6 + PlayerPrefs.GetInt("difficult") * 5)
			{
				missnumber -= 2 + PlayerPrefs.GetInt("difficult") * 3;
				showhint();
			}
			unpackbtngr.gotoAndPlay(1);
			GameObject.FindGameObjectWithTag("viewcamera").SendMessage("oneshotsound", "click_numlfalse");
		}
	}
	/// <summary>
	/// Centres a tappable hint popup, added straight to the stage rather than through
	/// puzzleswfinit. Alpha starts at 3 to set how long the later fade runs.
	/// </summary>
	public virtual void  showhint (  )
	{
		GameObject.FindGameObjectWithTag("viewcamera").SendMessage("oneshotsound", "good_combine");
		hintclip = new MovieClip("Flashs/numlcommon.swf:" + "hintclip");
		hintclip.gotoAndStop(1);
		hintclip.x = ww / 2;
		hintclip.y = hh / 2;
		hintclip.scaleX = per_x * 2f;
		hintclip.scaleY = per_y * 2.2f;
		hintclip.name = "hintclip";
		hintclip.addGameObjectEventListener(MouseEvent.MOUSE_DOWN, gameObject, "hintpress");
		hintclip.alpha = 3f;
		stage.addChild(hintclip);
	}
	/// <summary>
	/// Unbinds the tap so the fade starts only once, then fades the popup each frame.
	/// </summary>
	public virtual void  hintpress (  )
	{
		hintclip.removeGameObjectEventListener(MouseEvent.MOUSE_DOWN, gameObject, "hintpress");
		hintclip.addEventListener(CEvent.ENTER_FRAME, e => hintdelete());
		GameObject.FindGameObjectWithTag("viewcamera").SendMessage("oneshotsound", "click_back");
	}
	/// <summary>
	/// Drops alpha by 0.02 per frame; from 3 it goes below 0.1 after about 146 frames, and
	/// removeswf then takes the clip off the stage.
	/// </summary>
	public virtual void  hintdelete (  )
	{
		hintclip.alpha -= 0.02f;
		if (!(hintclip.alpha >= 0.1f))
			removeswf("hintclip");
	}
	/// <summary>
	/// removeswf skips names not on the stage, so this also works after successarrange has already
	/// removed some clips.
	/// </summary>
	public virtual void  puzzleremove (  )
	{
		for (int i = 0; i < 4; i++)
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
	/// <summary>
	/// Clears the dials and buttons but leaves the background and the overlay, which is parked on
	/// its last frame. It tells the parent object the lock opened and starts the success animation,
	/// whose frame listener finishes the flow.
	/// </summary>
	public virtual void  successarrange (  )
	{
		for (int i = 0; i < 4; i++)
		{
			removeswf("num" + i + "clip");
			removeswf("up" + i + "btn");
			removeswf("down" + i + "btn");
		}
		removeswf("unpackbtn");
		removeswf("returnbtn");
		transform.parent.gameObject.SendMessage("unlocksuccess");
		unpackbtngr.gotoAndStop(unpackbtngr.totalFrames);
		GameObject.FindGameObjectWithTag("viewcamera").SendMessage("oneshotsound", "good_numl");
		successclip = new MovieClip("Flashs/numlcommon.swf:" + "successclip");
		successclip.x = ww / 2;
		successclip.y = hh / 2;
		successclip.name = "successclip";
		successclip.addEventListener(CEvent.ENTER_FRAME, e => successdelete());
		puzzleswfinit(successclip);
		successclip.gotoAndPlay(1);
	}
	/// <summary>
	/// Runs on each frame of the success clip; once within two frames of the end (frame 28 of 30)
	/// it removes the clip and leaves through returnbtnpress.
	/// </summary>
	public virtual void  successdelete (  )
	{
		if (successclip.currentFrame >= successclip.totalFrames - 2)
		{
			removeswf("successclip");
			returnbtnpress();
		}
	}
}
