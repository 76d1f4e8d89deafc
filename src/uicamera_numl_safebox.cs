/*
 * Runs a four-digit number-lock puzzle drawn with SWF movie clips on the overlay camera's stage.
 * Start takes the stage, works out scale factors against a 1280x800 layout and picks a code of
 * four distinct digits, which puzzlesave and puzzleload can keep per slot in PlayerPrefs.
 * puzzleopen must run after Start, because it needs the stage, the scale factors and the code. It
 * lays out the dial, puts a marker clip over the button of each code digit, and wires the buttons
 * to press, unpackbtnpress and returnbtnpress. Typed digits collect in localword until the unpack
 * button compares them with password, which either resets the entry or calls successarrange; that
 * method tells the parent object and finally closes the puzzle through the game manager.
 */
using UnityEngine;
using System;
using pumpkin.display;
using pumpkin.events;
using pumpkin.swf;

[Serializable]
public class uicamera_numl_safebox : MonoBehaviour {
	/// <summary>
	/// Screen size in pixels, captured in Start; used to anchor the corner buttons and to centre
	/// the success clip.
	/// </summary>
	private float ww, hh;
	/// <summary>
	/// Ratio of screen width to the 1280 design width; every layout x and scale is multiplied by
	/// it, e.g. a 1920-wide screen gives 1.5, so x 407.6 becomes 611.4.
	/// </summary>
	private float per_x;
	private float per_y;
	/// <summary>
	/// Display list that every clip is added to and later removed from by name; it stays null until
	/// Start runs.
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
	public MovieClip up4btn;
	public MovieClip up5btn;
	public MovieClip up6btn;
	public MovieClip up7btn;
	public MovieClip up8btn;
	public MovieClip up9btn;
	public MovieClip jimoon0;
	public MovieClip jimoon1;
	public MovieClip jimoon2;
	public MovieClip jimoon3;
	private string hintname;
	private GameObject hintgroup;
	private GameObject hintnum0;
	private GameObject hintnum1;
	private GameObject hintnum2;
	private GameObject hintnum3;
	/// <summary>
	/// Four distinct digits set by passwordinit, or read back by puzzleload.
	/// </summary>
	private int[] password = new int[4];							//숫자금고 시스템정답
	/// <summary>
	/// Digits typed so far, filled left to right by press, with null meaning not yet entered; they
	/// are stored as boxed ints and compared with password through object Equals.
	/// </summary>
	private object[] localword = new object[4];						//숫자금고 정답배열
	private string passstring;
	/// <summary>
	/// Shuffled in place by passwordinit, whose code is its first four entries, so the code never
	/// repeats a digit.
	/// </summary>
	private int[] hintnumber = new int[]{0,1,2,3,4,5,6,7,8,9};
	private int missnumber; //패스워드의 오답숫자
	public MovieClip hintclip;

	public virtual void Start () {

		// Needs a MovieClipOverlayCameraBehaviour on the same GameObject.
		this.stage = GetComponent<MovieClipOverlayCameraBehaviour> ().stage;
		ww = Screen.width;
		hh = Screen.height;
		per_x = ww / 1280;											//버튼 만드는 가로기준 가로해상도
		per_y = hh / 800;											//버튼 만드는 세로기준 세로해상도
		// The code is generated here, so a later puzzleload replaces it.
		passwordinit ();

	}

// 잠금해제 보상 저장, 로드
	public virtual void puzzlesave(int slot){ // 퍼즐 저장 시
		// The key is the slot number followed by "slotpass_5", e.g. slot 2 gives "2slotpass_5".
		// The digits are stored as one string, e.g. {3,0,7,1} becomes "3071".
		PlayerPrefs.SetString (slot + "slotpass_5", password[0] +""+ password[1] + "" + password [2] + "" + password [3]);
	}
	public virtual void puzzleload(int slot){ // 퍼즐에 필요한 정보 넣기
		passstring=PlayerPrefs.GetString (slot + "slotpass_5");
		// Each of the first four characters is parsed on its own; a string shorter than four makes
		// Substring throw, and a non-digit makes int.Parse throw.
		for (int i = 0; i < 4; i++)
			password [i] = int.Parse (passstring.Substring (i, 1));	
		// Clears any partial entry so it isn't checked against the newly loaded code.
		localword = new object[4]; //로컬값 초기화
	}

	public virtual void removeswf(string namae){
		// The lookup is by name, and names not on the stage are skipped, so the removal routines
		// can list clips that were never made or are already gone.
		if (stage.getChildByName (namae) != null)
			stage.removeChild (stage.getChildByName (namae));
	}
	public virtual void randomtak(){ //누를 시 타이핑 효과음 발생
		// The integer Range excludes its maximum, so a is 0 to 6 and picks one of seven sounds
		// from tak0 to tak6.
		int a=UnityEngine.Random.Range (0, 7);
		GameObject.FindGameObjectWithTag ("viewcamera").SendMessage ("oneshotsound", "tak" + a);		
	}
	/// <summary>
	/// Adds the clip and stops it on its current frame with looping off; callers set any other
	/// frame before this (number windows) or after it (unpackbtngr).
	/// </summary>
	public virtual void puzzleswfinit(MovieClip targetswf){ // 무비클립 생성 후 멈추기
		stage.addChild (targetswf);
		targetswf.looping = false;
		targetswf.stop ();
	}
	public virtual void shuffle(int[] target){
		// Fisher–Yates from the end: each position i swaps with a random index from 0 to i
		// inclusive, hence i + 1 as the exclusive bound.
		for(int i=target.Length -1; i>0; --i)
		{
		    int r = UnityEngine.Random.Range(0, i + 1);
		    int tmp = target[i];
		    target[i] = target[r];
		    target[r] = tmp;
		}	    	
	}	
	public virtual void passwordinit(){
		shuffle (hintnumber);
		// E.g. a shuffle starting {7,2,9,0,…} gives the code 7, 2, 9, 0.
		password[0] = hintnumber [0];
		password [1] = hintnumber [1];
		password [2] = hintnumber [2];
		password [3] = hintnumber [3];
		
	}

	public virtual void hintinit(){

	}
	public virtual void puzzleopen(){
// 배경
		string puzzlename = "safebox";
		// Background at the top-left corner, scaled by twice the screen factors like the windows
		// and markers.
		puzzleback = new MovieClip("Flashs/numl_"+puzzlename+".swf:background");
		puzzleback.x=1;
		puzzleback.y=1;
		puzzleback.scaleX=2*per_x;
		puzzleback.scaleY=2*per_y;
		puzzleback.name = "puzzleback";
		puzzleback.looping = false;
		puzzleswfinit (puzzleback);
	
// 숫자 판넬 세팅
		num0clip = new MovieClip("Flashs/numl_"+puzzlename+".swf:numberclip");
		// Four windows in one row at design y 239.7; numNclip shows localword[N]. They start on
		// frame 0, the frame unpackbtnpress also resets them to.
		num0clip.x=407.6f * per_x;
		num0clip.y=239.7f * per_y;
		num0clip.scaleX=2*per_x;
		num0clip.scaleY=2*per_y;
		num0clip.name = "num" + "0" + "clip";
		num0clip.gotoAndStop (0);
		puzzleswfinit (num0clip);

		num1clip = new MovieClip("Flashs/numl_"+puzzlename+".swf:numberclip");
		num1clip.x=531.9f * per_x;
		num1clip.y=239.7f * per_y;
		num1clip.scaleX=2*per_x;
		num1clip.scaleY=2*per_y;
		num1clip.name = "num" + "1" + "clip";
		num1clip.gotoAndStop (0);
		puzzleswfinit (num1clip);

		num2clip = new MovieClip("Flashs/numl_"+puzzlename+".swf:numberclip");
		num2clip.x=656.2f * per_x;
		num2clip.y=239.7f * per_y;
		num2clip.scaleX=2*per_x;
		num2clip.scaleY=2*per_y;
		num2clip.name = "num" + "2" + "clip";
		num2clip.gotoAndStop (0);
		puzzleswfinit (num2clip);

		num3clip = new MovieClip("Flashs/numl_"+puzzlename+".swf:numberclip");
		num3clip.x=792.2f * per_x;
		num3clip.y=239.7f * per_y;
		num3clip.scaleX=2*per_x;
		num3clip.scaleY=2*per_y;
		num3clip.gotoAndStop (0);
		num3clip.name = "num" + "3" + "clip";
		puzzleswfinit (num3clip);

// 짐벌 시스템 세팅
		jimoon0 = new MovieClip("Flashs/numl_"+puzzlename+".swf:jimoon");
		// Each branch puts the marker at the same design point as that digit's button, e.g. digit
		// 4 gives (761.2, 464.9), the point of up4btn. Digits 0 to 9 each match one branch.
		if(password[0]==0){
		jimoon0.x=885.2f * per_x;
		jimoon0.y=566.9f * per_y;}
		if(password[0]==1){
		jimoon0.x=380.6f * per_x;
		jimoon0.y=462.9f * per_y;}
		if(password[0]==2){
		jimoon0.x=508.9f * per_x;
		jimoon0.y=464.9f * per_y;}
		if(password[0]==3){
		jimoon0.x=635.2f * per_x;
		jimoon0.y=464.9f * per_y;}			
		if(password[0]==4){
		jimoon0.x=761.2f * per_x;
		jimoon0.y=464.9f * per_y;}
		if(password[0]==5){
		jimoon0.x=881.2f * per_x;
		jimoon0.y=464.9f * per_y;}
		if(password[0]==6){
		jimoon0.x=384.6f * per_x;
		jimoon0.y=562.9f * per_y;}
		if(password[0]==7){
		jimoon0.x=512.9f * per_x;
		jimoon0.y=566.9f * per_y;}
		if(password[0]==8){
		jimoon0.x=635.2f * per_x;
		jimoon0.y=562.9f * per_y;}
		if(password[0]==9){
		jimoon0.x=763.2f * per_x;
		jimoon0.y=564.9f * per_y;}	
		jimoon0.scaleX=2*per_x;
		jimoon0.scaleY=2*per_y;
		jimoon0.name = "jimoon" + 0;	
		// The markers are added to the stage before the buttons.
		puzzleswfinit (jimoon0);
			
		// Same position table, keyed by the second code digit; the next two markers repeat it for
		// the third and fourth.
		jimoon1 = new MovieClip("Flashs/numl_"+puzzlename+".swf:jimoon");
		if(password[1]==0){
		jimoon1.x=885.2f * per_x;
		jimoon1.y=566.9f * per_y;}
		if(password[1]==1){
		jimoon1.x=380.6f * per_x;
		jimoon1.y=462.9f * per_y;}
		if(password[1]==2){
		jimoon1.x=508.9f * per_x;
		jimoon1.y=464.9f * per_y;}
		if(password[1]==3){
		jimoon1.x=635.2f * per_x;
		jimoon1.y=464.9f * per_y;}			
		if(password[1]==4){
		jimoon1.x=761.2f * per_x;
		jimoon1.y=464.9f * per_y;}
		if(password[1]==5){
		jimoon1.x=881.2f * per_x;
		jimoon1.y=464.9f * per_y;}
		if(password[1]==6){
		jimoon1.x=384.6f * per_x;
		jimoon1.y=562.9f * per_y;}
		if(password[1]==7){
		jimoon1.x=512.9f * per_x;
		jimoon1.y=566.9f * per_y;}
		if(password[1]==8){
		jimoon1.x=635.2f * per_x;
		jimoon1.y=562.9f * per_y;}
		if(password[1]==9){
		jimoon1.x=763.2f * per_x;
		jimoon1.y=564.9f * per_y;}	
		jimoon1.scaleX=2*per_x;
		jimoon1.scaleY=2*per_y;
		jimoon1.name = "jimoon" + 1;	
		puzzleswfinit (jimoon1);
		
		jimoon2 = new MovieClip("Flashs/numl_"+puzzlename+".swf:jimoon");
		if(password[2]==0){
		jimoon2.x=885.2f * per_x;
		jimoon2.y=566.9f * per_y;}
		if(password[2]==1){
		jimoon2.x=380.6f * per_x;
		jimoon2.y=462.9f * per_y;}
		if(password[2]==2){
		jimoon2.x=508.9f * per_x;
		jimoon2.y=464.9f * per_y;}
		if(password[2]==3){
		jimoon2.x=635.2f * per_x;
		jimoon2.y=464.9f * per_y;}			
		if(password[2]==4){
		jimoon2.x=761.2f * per_x;
		jimoon2.y=464.9f * per_y;}
		if(password[2]==5){
		jimoon2.x=881.2f * per_x;
		jimoon2.y=464.9f * per_y;}
		if(password[2]==6){
		jimoon2.x=384.6f * per_x;
		jimoon2.y=562.9f * per_y;}
		if(password[2]==7){
		jimoon2.x=512.9f * per_x;
		jimoon2.y=566.9f * per_y;}
		if(password[2]==8){
		jimoon2.x=635.2f * per_x;
		jimoon2.y=562.9f * per_y;}
		if(password[2]==9){
		jimoon2.x=763.2f * per_x;
		jimoon2.y=564.9f * per_y;}	
		jimoon2.scaleX=2*per_x;
		jimoon2.scaleY=2*per_y;
		jimoon2.name = "jimoon" + 2;	
		puzzleswfinit (jimoon2);

		jimoon3 = new MovieClip("Flashs/numl_"+puzzlename+".swf:jimoon");
		if(password[3]==0){
		jimoon3.x=885.2f * per_x;
		jimoon3.y=566.9f * per_y;}
		if(password[3]==1){
		jimoon3.x=380.6f * per_x;
		jimoon3.y=462.9f * per_y;}
		if(password[3]==2){
		jimoon3.x=508.9f * per_x;
		jimoon3.y=464.9f * per_y;}
		if(password[3]==3){
		jimoon3.x=635.2f * per_x;
		jimoon3.y=464.9f * per_y;}			
		if(password[3]==4){
		jimoon3.x=761.2f * per_x;
		jimoon3.y=464.9f * per_y;}
		if(password[3]==5){
		jimoon3.x=881.2f * per_x;
		jimoon3.y=464.9f * per_y;}
		if(password[3]==6){
		jimoon3.x=384.6f * per_x;
		jimoon3.y=562.9f * per_y;}
		if(password[3]==7){
		jimoon3.x=512.9f * per_x;
		jimoon3.y=566.9f * per_y;}
		if(password[3]==8){
		jimoon3.x=635.2f * per_x;
		jimoon3.y=562.9f * per_y;}
		if(password[3]==9){
		jimoon3.x=763.2f * per_x;
		jimoon3.y=564.9f * per_y;}	
		jimoon3.scaleX=2*per_x;
		jimoon3.scaleY=2*per_y;
		jimoon3.name = "jimoon" + 3;	
		puzzleswfinit (jimoon3);

// 숫자 조작패널 세팅
		up1btn = new MovieClip("Flashs/numl_"+puzzlename+".swf:btn_up");
		// Buttons 1 to 5 sit on an upper row near y 464 and buttons 6 to 9 and 0 on a lower row
		// near y 564, each scaled 0.4 times the screen factors.
		up1btn.x=380.6f * per_x;
		up1btn.y=462.9f * per_y;
		up1btn.scaleX=0.4f * per_x;
		up1btn.scaleY=0.4f * per_y;
		// The handler is found by method name on this GameObject, so renaming num1press breaks the
		// link without a compile error.
		up1btn.addGameObjectEventListener (MouseEvent.MOUSE_DOWN, gameObject, "num1press");
		up1btn.name = "up" + 1 + "btn";
		puzzleswfinit (up1btn);
		
		up2btn = new MovieClip("Flashs/numl_"+puzzlename+".swf:btn_up");
		up2btn.x=508.9f * per_x;
		up2btn.y=464.9f * per_y;
		up2btn.scaleX=0.4f * per_x;
		up2btn.scaleY=0.4f * per_y;
		up2btn.addGameObjectEventListener (MouseEvent.MOUSE_DOWN, gameObject, "num2press");
		up2btn.name = "up" + 2 + "btn";
		puzzleswfinit (up2btn);
		
		up3btn = new MovieClip("Flashs/numl_"+puzzlename+".swf:btn_up");
		up3btn.x=635.2f * per_x;
		up3btn.y=464.9f * per_y;
		up3btn.scaleX=0.4f * per_x;
		up3btn.scaleY=0.4f * per_y;
		up3btn.addGameObjectEventListener (MouseEvent.MOUSE_DOWN, gameObject, "num3press");
		up3btn.name = "up" + 3 + "btn";
		puzzleswfinit (up3btn);

		up4btn = new MovieClip("Flashs/numl_"+puzzlename+".swf:btn_up");
		up4btn.x=761.2f * per_x;
		up4btn.y=464.9f * per_y;
		up4btn.scaleX=0.4f * per_x;
		up4btn.scaleY=0.4f * per_y;
		up4btn.addGameObjectEventListener (MouseEvent.MOUSE_DOWN, gameObject, "num4press");
		up4btn.name = "up" + 4 + "btn";	
		puzzleswfinit (up4btn);
		
		up5btn = new MovieClip("Flashs/numl_"+puzzlename+".swf:btn_up");
		up5btn.x=881.2f * per_x;
		up5btn.y=464.9f * per_y;
		up5btn.scaleX=0.4f * per_x;
		up5btn.scaleY=0.4f * per_y;
		up5btn.addGameObjectEventListener (MouseEvent.MOUSE_DOWN, gameObject, "num5press");
		up5btn.name = "up" + 5 + "btn";
		puzzleswfinit (up5btn);
		
		up6btn = new MovieClip("Flashs/numl_"+puzzlename+".swf:btn_up");
		up6btn.x=384.6f * per_x;
		up6btn.y=562.9f * per_y;
		up6btn.scaleX=0.4f * per_x;
		up6btn.scaleY=0.4f * per_y;
		up6btn.addGameObjectEventListener (MouseEvent.MOUSE_DOWN, gameObject, "num6press");
		up6btn.name = "up" + 6 + "btn";
		puzzleswfinit (up6btn);
		
		up7btn = new MovieClip("Flashs/numl_"+puzzlename+".swf:btn_up");
		up7btn.x=512.9f * per_x;
		up7btn.y=566.9f * per_y;
		up7btn.scaleX=0.4f * per_x;
		up7btn.scaleY=0.4f * per_y;
		up7btn.addGameObjectEventListener (MouseEvent.MOUSE_DOWN, gameObject, "num7press");
		up7btn.name = "up" + 7 + "btn";
		puzzleswfinit (up7btn);
		
		up8btn = new MovieClip("Flashs/numl_"+puzzlename+".swf:btn_up");
		up8btn.x=635.2f  * per_x;
		up8btn.y=562.9f * per_y;
		up8btn.scaleX=0.4f * per_x;
		up8btn.scaleY=0.4f * per_y;
		up8btn.addGameObjectEventListener (MouseEvent.MOUSE_DOWN, gameObject, "num8press");
		up8btn.name = "up" + 8 + "btn";
		puzzleswfinit (up8btn);
		
		up9btn = new MovieClip("Flashs/numl_"+puzzlename+".swf:btn_up");
		up9btn.x=763.2f  * per_x;
		up9btn.y=564.9f * per_y;
		up9btn.scaleX=0.4f * per_x;
		up9btn.scaleY=0.4f * per_y;
		up9btn.addGameObjectEventListener (MouseEvent.MOUSE_DOWN, gameObject, "num9press");
		up9btn.name = "up" + 9 + "btn";
		puzzleswfinit (up9btn);

		up0btn = new MovieClip("Flashs/numl_"+puzzlename+".swf:btn_up");
		up0btn.x=885.2f * per_x;
		up0btn.y=566.9f * per_y;
		up0btn.scaleX=0.4f * per_x;
		up0btn.scaleY=0.4f * per_y;
		up0btn.addGameObjectEventListener (MouseEvent.MOUSE_DOWN, gameObject, "num0press");
		up0btn.name = "up" + 0 + "btn";
		puzzleswfinit (up0btn);

// 퍼즐 해제,뒤로가기 버튼 생성
		returnbtn = new MovieClip("Flashs/numlcommon.swf:returnbtn");
		returnbtn.x=140*per_x;
		// Bottom-left corner, 140 design units in from each edge. This button fires on mouse up,
		// the others on mouse down.
		returnbtn.y = hh - 140*per_y;
		returnbtn.addGameObjectEventListener (MouseEvent.MOUSE_UP, gameObject, "returnbtnpress");
		returnbtn.name = "returnbtn";
		puzzleswfinit (returnbtn);
	
		unpackbtn = new MovieClip("Flashs/numlcommon.swf:unpackbtn");
		unpackbtn.x=ww- 140*per_x;
		unpackbtn.y=hh -  140*per_y;
		// Bottom-right corner, mirroring the return button.
		unpackbtn.addGameObjectEventListener (MouseEvent.MOUSE_DOWN, gameObject, "unpackbtnpress");
		unpackbtn.name = "unpackbtn";
		puzzleswfinit (unpackbtn);

		// Drawn at the unpack button's spot with no listener and parked on its last frame; a wrong
		// code replays it from frame 1, and success returns it to the last frame.
		unpackbtngr = new MovieClip("Flashs/numlcommon.swf:unpackbtngreen");
		unpackbtngr.x=ww-  140*per_x;
		unpackbtngr.y=hh-  140*per_y;
		unpackbtngr.name = "unpackbtngr";
		puzzleswfinit (unpackbtngr);
		unpackbtngr.gotoAndStop (unpackbtngr.totalFrames);

	}


	/// <summary>
	/// One parameterless method per button, since each listener is bound by name; each forwards its
	/// digit to press.
	/// </summary>
	public virtual void num1press(){press (1);}
	public virtual void num2press(){press (2);}
	public virtual void num3press(){press (3);}
	public virtual void num4press(){press (4);}
	public virtual void num5press(){press (5);}
	public virtual void num6press(){press (6);}
	public virtual void num7press(){press (7);}
	public virtual void num8press(){press (8);}
	public virtual void num9press(){press (9);}
	public virtual void num0press(){press (0);}

	public virtual void press(int number){
		// The conditions fill only the first null slot, and slot k only once slots 0 to k-1 are
		// set. The window frame is digit + 1, e.g. 3 shows frame 4, while 0 goes to frame 1 and
		// then straight to frame 11. A fifth press stores nothing.
		if (localword [0] == null) {
			localword [0] = number;
			num0clip.gotoAndStop((number)+1);
			if((int)localword [0] == 0)num0clip.gotoAndStop(11);
		}
		else if (localword [0] != null && localword [1] == null) {
			localword [1] = number;
			num1clip.gotoAndStop((number+1));
			if((int)localword [1] == 0)num1clip.gotoAndStop(11);
		} 
		else if (localword [0] != null && localword [1] != null && localword [2] == null) {
			localword [2] = number;
			num2clip.gotoAndStop((number+1));
			if((int)localword [2] == 0)num2clip.gotoAndStop(11);
		} 
		else if (localword [0] != null && localword [1] != null && localword [2] != null && localword [3] == null) {
			localword [3] = number;
			num3clip.gotoAndStop((number+1));
			if((int)localword [3] == 0)num3clip.gotoAndStop(11);
		} 
		// The tap sound plays on every press, even when all four slots are already full.
		randomtak ();
		
	}
	public virtual void returnbtnpress(){
		// Clears the entry, then asks the object tagged gamemanager to run puzzleclose with this
		// object's parent.
		localword = new object[4];
		GameObject.FindGameObjectWithTag ("viewcamera").SendMessage ("oneshotsound", "click_back");
		GameObject.FindGameObjectWithTag ("gamemanager").SendMessage ("puzzleclose", this.transform.parent.gameObject); 
	}

	public virtual void unpackbtnpress(){
		// Static object.Equals compares the boxed ints by value, and a null slot never matches, so
		// an unfinished entry fails. Order counts: code 3071 typed as 3701 fails.
		if (Equals (password [0], localword [0]) && Equals (password [1], localword [1]) && Equals (password [2], localword [2]) && Equals (password [3], localword [3]))
			successarrange ();
		else {
			// Wrong code: clears all slots, blanks the windows, replays the green button from
			// frame 1 and plays the fail sound.
			for (int i = 0; i < 4; i++)
				localword [i] = null;
			num0clip.gotoAndStop (0); num1clip.gotoAndStop (0); num2clip.gotoAndStop (0); num3clip.gotoAndStop (0);
			unpackbtngr.gotoAndPlay(1);
			GameObject.FindGameObjectWithTag ("viewcamera").SendMessage ("oneshotsound", "click_numfalse");
		}
	}

	public virtual void showhint(){
		GameObject.FindGameObjectWithTag ("viewcamera").SendMessage ("oneshotsound", "good_combine");
		
	}
	public virtual void hintpress(){
		
	}

	public virtual void hintdelete(){	
		
	}
	public virtual void puzzleremove(){
		// Removes every clip puzzleopen or successarrange may have added, including the
		// background, success clip and green button.
		for(int i=0;i<4;i++){
			removeswf ("num" + i + "clip");
			removeswf ("jimoon" + i);
		}
		for(int i=0;i<10;i++)
			removeswf ("up" + i + "btn");	
		removeswf ("puzzleback");	

		removeswf ("unpackbtn");
		removeswf ("returnbtn");
		removeswf ("successclip");
		removeswf ("unpackbtngr");
	}
	/// <summary>
	/// Removes only the input clips, so the background and green button stay on screen under the
	/// success animation.
	/// </summary>
	public virtual void successarrange(){
		for(int i=0;i<4;i++){
			removeswf ("num" + i + "clip");
			removeswf ("jimoon" + i);
		}	
		for(int i=0;i<10;i++)
			removeswf ("up" + i + "btn");	
		removeswf ("unpackbtn");
		removeswf ("returnbtn");
		// Tells the parent object the lock is open before the success animation starts.
		this.transform.parent.gameObject.SendMessage ("unlocksuccess");
		unpackbtngr.gotoAndStop (unpackbtngr.totalFrames);
		GameObject.FindGameObjectWithTag ("viewcamera").SendMessage ("oneshotsound", "good_numl");
		successclip = new MovieClip("Flashs/numlcommon.swf:successclip");
		successclip.x = ww/2;
		successclip.y=hh/2;
		successclip.name = "successclip";
		// Calls successdelete on every frame the clip advances.
		successclip.addEventListener (CEvent.ENTER_FRAME, e => successdelete ());
		puzzleswfinit (successclip);
		successclip.gotoAndPlay (1);	
	}
	public virtual void successdelete(){
		// Ends two frames short of the last, e.g. a 40-frame clip closes at frame 38. It then
		// removes the clip and reuses returnbtnpress to clear input, play the back sound and close
		// the puzzle.
		if (successclip.currentFrame >= successclip.totalFrames - 2) {
			removeswf ("successclip");
			returnbtnpress ();
		}
	}
}
