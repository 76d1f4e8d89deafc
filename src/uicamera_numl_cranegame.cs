/*
 * Runs a crane-game puzzle drawn on a pumpkin display Stage, scaled from a 1280x800 reference.
 * Start shuffles the five doll frames and records which slot shows frame 1 as the winning doll.
 * puzzleopen builds the scene and routes mouse events to named handlers, which set hookstate;
 * Update reads that state each frame to slide, retract or lift the hook. Pressing the center
 * button plays the drop and calls judge, and a hit on the winning doll leads to successarrange,
 * whose clip closes the puzzle when it nearly ends.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class uicamera_numl_cranegame : MonoBehaviour {

	/// <summary>
	/// per_x and per_y are screen size over the 1280x800 reference, e.g. a 1920x1200 screen gives
	/// 1.5 for both.
	/// </summary>
	private float ww, hh, per_x, per_y;
	private pumpkin.display.Stage stage;

	public pumpkin.display.MovieClip returnbtn, successclip, failclip;

	// sWF ¿ÀºêÁ§Æ®

	public pumpkin.display.MovieClip craneback,cranefront,btn_c,btn_l,btn_r,hook,succlip,unpackbtngr;
	public bool confirmplay=false;
	public string hookstate ;
	public pumpkin.display.MovieClip doll;
	public bool suc;
	/// <summary>
	/// dollterm is the spacing between dolls and jvar the half-width of each doll's hit window,
	/// both in authored units before doubling.
	/// </summary>
	private int dollterm=110;
	private int jvar=25;
	/// <summary>
	/// Holds the frame each doll slot shows; after shuffling, the slot holding frame 1 is the
	/// correct one.
	/// </summary>
	private int[] dolllocate={1,2,3,4,5};
	private int correct;

	public virtual void  Start (){
		// stage comes from a MovieClipOverlayCameraBehaviour on this GameObject, so Start must run
		// before puzzleopen or any removal.
		stage =((MovieClipOverlayCameraBehaviour)GetComponent(typeof(MovieClipOverlayCameraBehaviour))).stage;
		ww=Screen.width;	
		hh=Screen.height;
		per_x=ww/1280;
		per_y=hh/800;
		// Shuffled only here, so the doll order stays the same for this component's lifetime;
		// puzzleremove does not reshuffle.
		shuffle(dolllocate);
	}

	public virtual void puzzleload (int slot){
	}

	public virtual void puzzleswfinit (pumpkin.display.MovieClip targetswf, string namae){
		stage.addChild(targetswf);
		// Authored positions are doubled and then scaled, e.g. the hook's x of 80 becomes 160 on a
		// 1280-wide screen.
		targetswf.x=2*targetswf.x*per_x;
		targetswf.y=2*targetswf.y*per_y;
		targetswf.scaleX=2*per_x;
		targetswf.scaleY=2*per_y;
		targetswf.looping = false;
		targetswf.name=namae;
		targetswf.stop();
		Debug.Log (namae+"  : x,y = "+targetswf.x+"  "+targetswf.y);
	}

	/// <summary>
	/// Unlike puzzleswfinit, this neither moves nor scales the clip, so the caller must place it
	/// first.
	/// </summary>
	public virtual void commoninit (pumpkin.display.MovieClip targetswf, string namae){
		stage.addChild(targetswf);
		targetswf.looping = false;
		targetswf.name=namae;
		targetswf.stop();
		Debug.Log (namae+"  : x,y = "+targetswf.x+"  "+targetswf.y);
	}

	public virtual void puzzleopen (){
		string part="cranegame";
		craneback=new pumpkin.display.MovieClip ("Flashs/numl_"+part+".swf:"+"crane_back");
		craneback.x=0;
		craneback.y=0;
		craneback.looping = false;
		puzzleswfinit(craneback,"craneback");
		
		hook=new pumpkin.display.MovieClip ("Flashs/numl_"+part+".swf:"+"hook");
		hook.x=80;
		hook.y=-122;
		hook.looping = false;
		puzzleswfinit(hook,"hook");

		// Dolls sit at x = 110, 220, … 550 before doubling and are named doll1 to doll5, the names
		// that Update, judge and puzzleremove look up.
		for (int i = 1;i<6;i++) {
			doll=new pumpkin.display.MovieClip ("Flashs/numl_"+part+".swf:"+"doll");
			doll.x=dollterm*i;
			doll.y=288;
			doll.looping = false;
			doll.gotoAndStop(dolllocate[i-1]);	
			puzzleswfinit (doll,"doll"+i);
			}

		cranefront=new pumpkin.display.MovieClip ("Flashs/numl_"+part+".swf:"+"crane_front");
		cranefront.x=0;
		cranefront.y=0;
		cranefront.looping = false;
		puzzleswfinit(cranefront,"cranefront");

		btn_l=new pumpkin.display.MovieClip ("Flashs/numl_"+part+".swf:"+"btn_l");
		btn_l.x=100;
		btn_l.y=357;
		btn_l.looping = false;
		btn_l.addGameObjectEventListener(pumpkin.events.MouseEvent.MOUSE_DOWN,gameObject,"btn_l_press");
		puzzleswfinit(btn_l,"btn_l");

		btn_r=new pumpkin.display.MovieClip ("Flashs/numl_"+part+".swf:"+"btn_r");
		btn_r.x=150;
		btn_r.y=355;
		btn_r.looping = false;
		btn_r.addGameObjectEventListener(pumpkin.events.MouseEvent.MOUSE_DOWN,gameObject,"btn_r_press");
		puzzleswfinit(btn_r,"btn_r");

		btn_c=new pumpkin.display.MovieClip ("Flashs/numl_"+part+".swf:"+"btn_c");
		btn_c.x=287;
		btn_c.y=360;
		btn_c.looping = false;
		btn_c.addGameObjectEventListener(pumpkin.events.MouseEvent.MOUSE_DOWN,gameObject,"btn_c_press");
		btn_c.addGameObjectEventListener(pumpkin.events.MouseEvent.MOUSE_UP,gameObject,"btn_c_release");
		puzzleswfinit(btn_c,"btn_c");
		Debug.Log(correct);
	}

	public virtual void btn_l_press (){
		btn_l.gotoAndStop (2);
		hookstate="l";
		// A release on either side button or on the front layer stops the hook through
		// move_release.
		btn_l.addGameObjectEventListener(pumpkin.events.MouseEvent.MOUSE_UP,gameObject,"move_release");
		btn_r.addGameObjectEventListener(pumpkin.events.MouseEvent.MOUSE_UP,gameObject,"move_release");
		cranefront.addGameObjectEventListener(pumpkin.events.MouseEvent.MOUSE_UP,gameObject,"move_release");

	}


	public virtual void btn_r_press (){
		btn_r.gotoAndStop (2);
		hookstate="r";
		btn_l.addGameObjectEventListener(pumpkin.events.MouseEvent.MOUSE_UP,gameObject,"move_release");
		btn_r.addGameObjectEventListener(pumpkin.events.MouseEvent.MOUSE_UP,gameObject,"move_release");
		cranefront.addGameObjectEventListener(pumpkin.events.MouseEvent.MOUSE_UP,gameObject,"move_release");
	}


	public virtual void move_release (){
		hookstate="s";
		btn_l.gotoAndStop (1);
		btn_r.gotoAndStop (1);
	}

	public virtual void btn_c_press(){
		btn_c.gotoAndStop (2);
		confirmplay=true;
		hookstate="c";
		hook.play();
		judge();
	}

	public virtual void btn_c_release(){
		// While the hook is dropping, releasing the center button leaves hookstate alone, so the
		// drop continues.
		if (hookstate!="c") {
			move_release ();		
		}
	}

	public virtual void Update (){
		if (hookstate!="g"){
		// Side movement is 5*per_x per frame, clamped to between 80*per_x and 1200*per_x.
		if (hookstate=="l" && hook.x>80*per_x) {
			hook.x=hook.x-5*per_x;
		}
		if (hookstate=="r" && hook.x<1200*per_x) {
			hook.x=hook.x+5*per_x;
		}
		if (hookstate=="c" && hook.currentFrame>(hook.totalFrames-1) &&hookstate!="b" ) {
			// suc is already set by the time the drop animation ends, because hookattach sets it
			// before its one-second wait.
			if (suc==false){
				hook.playBackwards();
				hookstate="b";
				}
			else
				hookstate="g";
		}
		if (hookstate=="b" && hook.x>80*per_x) {
			hook.x=hook.x-5*per_x;
			}
		}
		// In the grabbed state, the hook and the winning doll rise together by one unit every
		// frame.
		if (hookstate=="g"){
			hook.y=hook.y-1;
			stage.getChildByName("doll"+correct).y=stage.getChildByName("doll"+correct).y-1;

		}
	}

	public virtual void shuffle(int[] target){
		for (int i = target.Length - 1; i > 0; i--)
		{
			// Fisher–Yates shuffle; each index swaps with a random index at or below it.
			int j = UnityEngine.Random.Range(0, i + 1);
			int temp = target[i]; target[i] = target[j]; target[j] = temp;
		}
		for (int i = 0;i<5;i++){
			if (target[i]==1)
				correct=i+1;
		}
	}
	
	public virtual void judge(){
		Debug.Log("hook x = "+hook.x);
		// Doll i is hit when hook.x lies strictly between (110i−25)·2·per_x and (110i+25)·2·per_x;
		// for doll 2 at per_x 1, that range is 390 to 490. The windows don't overlap, so at most
		// one coroutine starts.
		if (!((1*dollterm-jvar)*per_x*2>=hook.x || hook.x>=(1*dollterm+jvar)*per_x*2)) StartCoroutine_Auto (hookattach (1));
		if (!((2*dollterm-jvar)*per_x*2>=hook.x || hook.x>=(2*dollterm+jvar)*per_x*2)) StartCoroutine_Auto (hookattach (2));
		if (!((3*dollterm-jvar)*per_x*2>=hook.x || hook.x>=(3*dollterm+jvar)*per_x*2)) StartCoroutine_Auto (hookattach (3));
		if (!((4*dollterm-jvar)*per_x*2>=hook.x || hook.x>=(4*dollterm+jvar)*per_x*2)) StartCoroutine_Auto (hookattach (4));
		if (!((5*dollterm-jvar)*per_x*2>=hook.x || hook.x>=(5*dollterm+jvar)*per_x*2)) StartCoroutine_Auto (hookattach (5));
}

	public virtual IEnumerator hookattach(int number){
		Debug.Log("attach is : "+number);
		// A hit on any other doll does nothing here, so suc stays false and Update pulls the hook
		// back.
		if (number==correct){
			suc=true;
			yield return new WaitForSeconds(1);
			successarrange(); 
		}
	}

	public virtual void puzzleremove(){
		hookstate="s";
		suc=false;
		// removeswf skips names not on the stage, so this works whether or not the success clip
		// exists.
		for (int i=1;i<6;i++){				    	
					   removeswf("doll"+i);
					}
      removeswf("craneback");
      removeswf("hook");
      removeswf("cranefront");
      removeswf("btn_l");
      removeswf("btn_r");
      removeswf("btn_c");
      removeswf("successclip");	
	}

	public virtual void successarrange(){
		// These names are removed only if present; removeswf ignores the rest.
		for (int i=0;i<4;i++){												      
		      removeswf("num"+i+"clip");
		      removeswf("up"+i+"btn");
		      removeswf("down"+i+"btn");
			}
      removeswf("unpackbtn");
      removeswf("returnbtn");
		// The parent object receives unlocksuccess before the success clip is shown.
		transform.parent.gameObject.SendMessage ("unlocksuccess");
		GameObject.FindGameObjectWithTag("viewcamera").SendMessage("oneshotsound","good_numl");
		successclip=new pumpkin.display.MovieClip("Flashs/numlcommon.swf:"+"successclip");
		successclip.x=ww/2;
		successclip.y=hh/2;
		successclip.width=successclip.width*per_x;
		successclip.height=successclip.height*per_y;
		successclip.name="successclip";
		// The ENTER_FRAME listener polls successdelete once per frame until the clip nearly ends.
		successclip.addEventListener(pumpkin.events.CEvent.ENTER_FRAME,delegate { successdelete(); });
		commoninit(successclip,"successclip");
		successclip.gotoAndPlay(1);	}

	public virtual void removeswf(string namae){
		if (stage.getChildByName(namae)!=null)
			stage.removeChild(stage.getChildByName(namae));
	}

	public virtual void puzzlesave (){
		}

	public virtual void successdelete (){
		// The clip closes two frames before its end, e.g. at frame 28 of a 30-frame clip.
		if (successclip.currentFrame>=successclip.totalFrames-2){
			removeswf("successclip");
			returnbtnpress();
		}
	}

	public virtual void returnbtnpress (){
		GameObject.FindGameObjectWithTag("viewcamera").SendMessage("oneshotsound","click_back");
		// The game manager receives this puzzle's parent object so it can close it.
		GameObject.FindGameObjectWithTag("gamemanager").SendMessage("puzzleclose",this.transform.parent.gameObject);
	}

	public virtual void Main (){
	}



}
