/*
 * Runs a five-dial combination-lock puzzle drawn as SWF movie clips on the overlay camera's stage.
 * Start computes screen scale factors and calls passwordinit, which picks random starting dial
 * digits and shuffles the digits 0–9; hintinit then paints those ten digits onto scene objects and
 * takes the first five as the answer, and puzzleload can later replace both from a save slot.
 * puzzleopen reads per_x, per_y and localword to build the clips and wires mouse events to handler
 * methods by name. The up and down handlers step the digits in localword, and unpackbtnpress
 * compares them with password, leading to successarrange or, after enough misses, to showhint.
 * Results reach other objects only through SendMessage.
 */
using UnityEngine;
using pumpkin.events;
using pumpkin.display;
using pumpkin.swf;
 
[System.Serializable]
public class uicamera_numl_playroom : MonoBehaviour
{
	/// <summary>
	/// Screen size in pixels, read once in Start.
	/// </summary>
	private float ww;
	private float hh;
	/// <summary>
	/// Ratios of the screen to a 1280×800 reference layout; every position and scale in puzzleopen
	/// is given in reference units and multiplied by these, e.g. on a 1920×1200 screen both are
	/// 1.5, so x 334.9 lands at about 502.
	/// </summary>
	private float per_x;
	private float per_y;
	/// <summary>
	/// All clips are added to and removed from this stage, and removeswf finds them by their name.
	/// </summary>
	private Stage stage;
 
	public MovieClip puzzleback;
	public MovieClip unpackbtn;
	public MovieClip unpackbtngreen;
	public MovieClip returnbtn;
	public MovieClip successclip;
	
	public MovieClip failclip;
	public MovieClip unpackbtngr;
	
	/// <summary>
	/// Dial clips: frames 1–9 show digits 1–9 and frame 10 shows 0.
	/// </summary>
	public MovieClip num0clip;
	public MovieClip num1clip;
	public MovieClip num2clip;
	public MovieClip num3clip;
	public MovieClip num4clip;
	
	public MovieClip up0btn;
	public MovieClip up1btn;
	public MovieClip up2btn;
	public MovieClip up3btn;
	public MovieClip up4btn;
	 
	public MovieClip down0btn;
	public MovieClip down1btn;
	public MovieClip down2btn;
	public MovieClip down3btn;
	public MovieClip down4btn;
	
	public MovieClip hintclip;
	
	
	/// <summary>
	/// Prefix shared by the hint group's tag, its child names and the hint texture paths.
	/// </summary>
	private string hintname;
	
	private GameObject hintgroup;
	private GameObject hintnum0;
	private GameObject hintnum1;
	private GameObject hintnum2;
	private GameObject hintnum3;
	private GameObject hintnum4;
	private GameObject hintnum5;
	private GameObject hintnum6;
	private GameObject hintnum7;
	private GameObject hintnum8;
	private GameObject hintnum9;
		 
	
	/// <summary>
	/// Target digits, copied from hintnumber[0..4] in hintinit; because hintnumber is a
	/// permutation, the five are distinct.
	/// </summary>
	private int[] password=new int[]
	{1,1,1,1,1};
	
	/// <summary>
	/// Current dial digits, each kept in 0–9 by the up and down handlers.
	/// </summary>
	private int[] localword=new int[]
	{1,1,1,1,1};
	
	/// <summary>
	/// Five-character digit text that hintinit parses into localword; set by passwordinit or
	/// puzzleload.
	/// </summary>
	private string localstring;
	/// <summary>
	/// A permutation of 0–9 after shuffle; entry i selects the texture for hint object i.
	/// </summary>
	private int[] hintnumber=new int[]
	{0,1,2,3,4,5,6,7,8,9};
	private string hintstring;
	
	/// <summary>
	/// Count of wrong tries, lowered each time a hint is shown; puzzlesave does not store it.
	/// </summary>
	private int missnumber;
	
	public void Start()
	{
		
		// The stage belongs to the MovieClipOverlayCameraBehaviour on this same GameObject.
		stage=(GetComponent("MovieClipOverlayCameraBehaviour") as MovieClipOverlayCameraBehaviour).stage;
			ww=Screen.width;
			hh=Screen.height;
			per_x=ww/1280;
			per_y=hh/800;
		
		// Every Start makes a fresh puzzle; a later puzzleload overwrites localword, hintnumber
		// and password.
		passwordinit();
		
	}
	
	 
	public void puzzlesave(int slot)
	{
	// Stores the dials as five characters, e.g. dials 3,0,7,1,9 give "30719", under the slot
	// number followed by "slotlocal_4", such as "2slotlocal_4" for slot 2.
	PlayerPrefs.SetString(slot.ToString()+"slotlocal_4",
	localword[0].ToString()
	+localword[1].ToString()
	+localword[2].ToString()
	+localword[3].ToString()
	+localword[4].ToString()
	);
	
	// Stores the whole permutation as ten characters so hintinit can rebuild both the hint
	// textures and the password from it.
	PlayerPrefs.SetString(slot.ToString()+"slothint_4",
	hintnumber[0].ToString()
	+hintnumber[1].ToString()
	+hintnumber[2].ToString()
	+hintnumber[3].ToString()
	+hintnumber[4].ToString()
	+hintnumber[5].ToString()
	+hintnumber[6].ToString()
	+hintnumber[7].ToString()
	+hintnumber[8].ToString()
	+hintnumber[9].ToString()
	);
	}
	
	public void puzzleload(int slot)
	{
	// localstring is parsed later by hintinit; both strings must have been written by puzzlesave
	// for the same slot, because Substring and int.Parse expect exactly five and ten digits.
	localstring=PlayerPrefs.GetString(slot.ToString()+"slotlocal_4");
	hintstring=PlayerPrefs.GetString(slot.ToString()+"slothint_4");
		for(int i=0;i<10;i++)
		{hintnumber[i]=int.Parse(hintstring.Substring(i,1));}
	
	// Existing dial clips are not redrawn here; their frames are set from localword when
	// puzzleopen runs.
	hintinit();
	}
	
	public void removeswf(string namae)
	{
		
		// Names not on the stage are skipped, which lets puzzleremove and successarrange list
		// every clip whether or not it exists.
		if(stage.getChildByName(namae) !=null)
		stage.removeChild(stage.getChildByName(namae));
	}
	
	public void randomtak()
	{
	// The integer Random.Range excludes its upper bound, so t is 0–6 and one of seven sounds
	// "tak0" to "tak6" plays.
	int t=Random.Range(0,7);
	GameObject.FindGameObjectWithTag("viewcamera").SendMessage("oneshotsound","tak"+t);
	}
	 
	public void puzzleswfinit(MovieClip targetswf)
	{
		// The clip is stopped on its current frame; callers that need a particular frame call
		// gotoAndStop or gotoAndPlay afterwards.
		stage.addChild(targetswf);
		targetswf.looping=false;
		targetswf.stop();
	}
	
	 
	
	
	public void shuffle(int[] target)
	{
	 
		int i;
		int k;
		int t;
			
		// Fisher–Yates: from the last index down to 1, swap with a random k in [0, i], written i+1
		// because the upper bound is exclusive, so every ordering is equally likely; e.g. for ten
		// entries the first step picks k from 0–9. Arrays of length 0 or 1 are left unchanged.
		for(i=target.Length-1 ; i>0 ; i--)
		{
		k=Random.Range(0,i+1);
		t=target[i];
		target[i]=target[k];
		target[k]=t;
			 
		}
		}
	public void passwordinit()
	{
			 
		// Gives 11111–99998, always five digits; later digits may be 0, e.g. 40503, which is a
		// valid dial position.
		localstring=Random.Range(11111,99999).ToString();
		// Shuffles the field in place, so each call reorders the previous order and the result
		// stays a permutation of 0–9.
		shuffle(hintnumber);
		hintinit();
	}
	
	public void hintinit()
	{
		// Each character becomes one dial digit.
		localword[0]=int.Parse(localstring.Substring(0,1));
		localword[1]=int.Parse(localstring.Substring(1,1));
		localword[2]=int.Parse(localstring.Substring(2,1));
		localword[3]=int.Parse(localstring.Substring(3,1));
		localword[4]=int.Parse(localstring.Substring(4,1));
	 
		hintname="maze";
		// Needs a GameObject tagged "hint_maze" whose children are named maze0 to maze9.
		hintgroup=GameObject.FindGameObjectWithTag("hint_"+hintname).gameObject;
		
		hintnum0=hintgroup.gameObject.transform.FindChild(hintname+"0").gameObject;
		hintnum1=hintgroup.gameObject.transform.FindChild(hintname+"1").gameObject;
		hintnum2=hintgroup.gameObject.transform.FindChild(hintname+"2").gameObject;
		hintnum3=hintgroup.gameObject.transform.FindChild(hintname+"3").gameObject;
		hintnum4=hintgroup.gameObject.transform.FindChild(hintname+"4").gameObject;
		hintnum5=hintgroup.gameObject.transform.FindChild(hintname+"5").gameObject;
		hintnum6=hintgroup.gameObject.transform.FindChild(hintname+"6").gameObject;
		hintnum7=hintgroup.gameObject.transform.FindChild(hintname+"7").gameObject;
		hintnum8=hintgroup.gameObject.transform.FindChild(hintname+"8").gameObject;
		hintnum9=hintgroup.gameObject.transform.FindChild(hintname+"9").gameObject;
		// Hint object i shows texture "pixel/maze" plus hintnumber[i], e.g. hintnumber[0]=7 loads
		// "pixel/maze7".
		hintnum0.renderer.material.mainTexture=(Texture)Resources.Load("pixel/"+hintname+hintnumber[0],typeof(Texture));
		hintnum1.renderer.material.mainTexture=(Texture)Resources.Load("pixel/"+hintname+hintnumber[1],typeof(Texture));
		hintnum2.renderer.material.mainTexture=(Texture)Resources.Load("pixel/"+hintname+hintnumber[2],typeof(Texture));
		hintnum3.renderer.material.mainTexture=(Texture)Resources.Load("pixel/"+hintname+hintnumber[3],typeof(Texture));
		hintnum4.renderer.material.mainTexture=(Texture)Resources.Load("pixel/"+hintname+hintnumber[4],typeof(Texture));
		hintnum5.renderer.material.mainTexture=(Texture)Resources.Load("pixel/"+hintname+hintnumber[5],typeof(Texture));
		hintnum6.renderer.material.mainTexture=(Texture)Resources.Load("pixel/"+hintname+hintnumber[6],typeof(Texture));
		hintnum7.renderer.material.mainTexture=(Texture)Resources.Load("pixel/"+hintname+hintnumber[7],typeof(Texture));
		hintnum8.renderer.material.mainTexture=(Texture)Resources.Load("pixel/"+hintname+hintnumber[8],typeof(Texture));
		hintnum9.renderer.material.mainTexture=(Texture)Resources.Load("pixel/"+hintname+hintnumber[9],typeof(Texture));
		
		
		// The answer is the first five shuffled digits in order, read off hint objects maze0 to
		// maze4; e.g. hintnumber starting 7,2,9,0,4 means the dials must show 7 2 9 0 4.
		password[0]=hintnumber[0];
		password[1]=hintnumber[1];
		password[2]=hintnumber[2];
		password[3]=hintnumber[3];
		password[4]=hintnumber[4];
		
	} 
	
	public void puzzleopen()
	{
		 
		string puzzlename="playroom";
		
			puzzleback=new MovieClip("Flashs/numl_"+puzzlename+".swf:background");
 
			puzzleback.x=0;
			puzzleback.y=0;
			puzzleback.scaleX=2*per_x;
			puzzleback.scaleY=2*per_y;
			puzzleback.name="puzzleback";
			puzzleback.looping=false;
			puzzleswfinit(puzzleback);
			
		
		
		 
		
		// All five dials use the same symbol; the name "num"+i+"clip" is what removeswf later
		// looks for.
		num0clip=new MovieClip("Flashs/numl_"+puzzlename+".swf:numberclip");
 
			num0clip.x=334.9f*per_x;
			num0clip.y=190.4f*per_y;
			num0clip.scaleX=2*per_x;
			num0clip.scaleY=2*per_y;
			num0clip.name="num"+0+"clip";
			puzzleswfinit(num0clip);
			
		num1clip=new MovieClip("Flashs/numl_"+puzzlename+".swf:numberclip");
 
			num1clip.x=425.9f*per_x;
			num1clip.y=212.4f*per_y;
			num1clip.scaleX=2*per_x;
			num1clip.scaleY=2*per_y;
			num1clip.name="num"+1+"clip";
			puzzleswfinit(num1clip);
		
		num2clip=new MovieClip("Flashs/numl_"+puzzlename+".swf:numberclip");
 
			num2clip.x= 526.9f*per_x;
			num2clip.y=237.4f*per_y;
			num2clip.scaleX=2*per_x;
			num2clip.scaleY=2*per_y;
			num2clip.name="num"+2+"clip";
			puzzleswfinit(num2clip);
			
		num3clip=new MovieClip("Flashs/numl_"+puzzlename+".swf:numberclip");
 
			num3clip.x=626.9f*per_x;
			num3clip.y=266.0f*per_y;
			num3clip.scaleX=2*per_x;
			
			num3clip.scaleY=2*per_y;
			num3clip.name="num"+3+"clip";
			puzzleswfinit(num3clip);
		
		num4clip=new MovieClip("Flashs/numl_"+puzzlename+".swf:numberclip");
 
			num4clip.x= 723.9f*per_x;
			num4clip.y=293.4f*per_y;
			num4clip.scaleX=2*per_x;
			num4clip.scaleY=2*per_y;
			num4clip.name="num"+4+"clip";
			puzzleswfinit(num4clip);
		
	 
		
		up0btn=new MovieClip("Flashs/numl_"+puzzlename+".swf:btn_up");
 
			up0btn.x=465*per_x;
			up0btn.y=229.9f*per_y;
			up0btn.scaleX=0.4f*per_x;
			up0btn.scaleY=0.4f*per_y;
			// The handler is named by string, so a method "up0btnpress" must exist on this
			// GameObject; renaming either side breaks the link.
			up0btn.addGameObjectEventListener
			(MouseEvent.MOUSE_DOWN, gameObject, "up"+0+"btnpress");
			up0btn.name="up"+0+"btn";
			puzzleswfinit(up0btn);
			
		up1btn=new MovieClip("Flashs/numl_"+puzzlename+".swf:btn_up");
 
			up1btn.x=563*per_x;
			up1btn.y=249.9f*per_y;
			up1btn.scaleX=0.4f*per_x;
			up1btn.scaleY=0.4f*per_y;
			up1btn.addGameObjectEventListener
			(MouseEvent.MOUSE_DOWN, gameObject, "up"+1+"btnpress");
			up1btn.name="up"+1+"btn";
			puzzleswfinit(up1btn);
		
		up2btn=new MovieClip("Flashs/numl_"+puzzlename+".swf:btn_up");
 
			up2btn.x=661*per_x;
			up2btn.y=275.9f*per_y;
			up2btn.scaleX=0.4f*per_x;
			up2btn.scaleY=0.4f*per_y;
			up2btn.addGameObjectEventListener
			(MouseEvent.MOUSE_DOWN, gameObject, "up"+2+"btnpress");
			up2btn.name="up"+2+"btn";
			puzzleswfinit(up2btn);
			
		up3btn=new MovieClip("Flashs/numl_"+puzzlename+".swf:btn_up");
 
			up3btn.x=759*per_x;
			up3btn.y=309.9f*per_y;
			up3btn.scaleX=0.4f*per_x;
			up3btn.scaleY=0.4f*per_y;
			up3btn.addGameObjectEventListener
			(MouseEvent.MOUSE_DOWN, gameObject, "up"+3+"btnpress");
			up3btn.name="up"+3+"btn";
			puzzleswfinit(up3btn);
		
		up4btn=new MovieClip("Flashs/numl_"+puzzlename+".swf:btn_up");
 
			up4btn.x=857*per_x;
			up4btn.y=333.9f*per_y;
			up4btn.scaleX=0.4f*per_x;
			up4btn.scaleY=0.4f*per_y;
			up4btn.addGameObjectEventListener
			(MouseEvent.MOUSE_DOWN, gameObject, "up"+4+"btnpress");
			up4btn.name="up"+4+"btn";
			puzzleswfinit(up4btn);
		
		
	 
		
		down0btn=new MovieClip("Flashs/numl_"+puzzlename+".swf:btn_down");
 
			down0btn.x=389*per_x;
			down0btn.y=489.9f*per_y;
			down0btn.scaleX=2*per_x;
			down0btn.scaleY=6*per_y;
			down0btn.addGameObjectEventListener
			(MouseEvent.MOUSE_DOWN, gameObject, "down"+0+"btnpress");
			down0btn.name="down"+0+"btn";
			puzzleswfinit(down0btn);
			
		down1btn=new MovieClip("Flashs/numl_"+puzzlename+".swf:btn_down");
 
			down1btn.x=485*per_x;
			down1btn.y=507.8f*per_y;
			down1btn.scaleX=2*per_x;
			down1btn.scaleY=6*per_y;
			down1btn.addGameObjectEventListener
			(MouseEvent.MOUSE_DOWN, gameObject, "down"+1+"btnpress");
			down1btn.name="down"+1+"btn";
			puzzleswfinit(down1btn);
		
		down2btn=new MovieClip("Flashs/numl_"+puzzlename+".swf:btn_down");
 
			down2btn.x=583*per_x;
			down2btn.y=531.8f*per_y;
			down2btn.scaleX=2*per_x;
			down2btn.scaleY=6*per_y;
			down2btn.addGameObjectEventListener
			(MouseEvent.MOUSE_DOWN, gameObject, "down"+2+"btnpress");
			down2btn.name="down"+2+"btn";
			puzzleswfinit(down2btn);
			
		down3btn=new MovieClip("Flashs/numl_"+puzzlename+".swf:btn_down");
 
			down3btn.x=685*per_x;
			down3btn.y=565.9f*per_y;
			down3btn.scaleX=2*per_x;
			down3btn.scaleY=6*per_y;
			down3btn.addGameObjectEventListener
			(MouseEvent.MOUSE_DOWN, gameObject, "down"+3+"btnpress");
			down3btn.name="down"+3+"btn";
			puzzleswfinit(down3btn);
		
		down4btn=new MovieClip("Flashs/numl_"+puzzlename+".swf:btn_down");
 
			down4btn.x=779*per_x;
			down4btn.y=597.9f*per_y;
			down4btn.scaleX=2*per_x;
			down4btn.scaleY=6*per_y;
			down4btn.addGameObjectEventListener
			(MouseEvent.MOUSE_DOWN, gameObject, "down"+4+"btnpress");
			down4btn.name="down"+4+"btn";
			puzzleswfinit(down4btn);
			
	 
			
			
			
			// For digits 1–9 the frame number equals the digit.
			num0clip.gotoAndStop(localword[0]);
			num1clip.gotoAndStop(localword[1]);
			num2clip.gotoAndStop(localword[2]);
			num3clip.gotoAndStop(localword[3]);
			num4clip.gotoAndStop(localword[4]);
			
			// Digit 0 is drawn by frame 10, replacing the frame set just above.
			if(localword[0]==0)num0clip.gotoAndStop(10);
			if(localword[1]==0)num1clip.gotoAndStop(10);
			if(localword[2]==0)num2clip.gotoAndStop(10);
			if(localword[3]==0)num3clip.gotoAndStop(10);
			if(localword[4]==0)num4clip.gotoAndStop(10);
			
		
		
		
		// Unlike the other buttons, this one reacts on MOUSE_UP.
		returnbtn=new MovieClip("Flashs/numlcommon.swf:"+"returnbtn");
 
			returnbtn.x=140*per_x;
			// Sits 140 reference units in from the bottom-left corner; unpackbtn mirrors it at
			// bottom-right.
			returnbtn.y=hh-140*per_y;
			returnbtn.addGameObjectEventListener
			(MouseEvent.MOUSE_UP, gameObject, "returnbtnpress");
			returnbtn.name="returnbtn";
			puzzleswfinit(returnbtn);
		
		unpackbtn=new MovieClip("Flashs/numlcommon.swf:"+"unpackbtn");
 
			unpackbtn.x=ww-140*per_x;
			unpackbtn.y=hh-140*per_y;
			unpackbtn.addGameObjectEventListener
			(MouseEvent.MOUSE_DOWN, gameObject, "unpackbtnpress");
			unpackbtn.name="unpackbtn";
			puzzleswfinit(unpackbtn);
			
		// Overlay placed exactly on unpackbtn with no listener; parked on its last frame until a
		// wrong answer replays it from frame 1.
		unpackbtngr=new MovieClip("Flashs/numlcommon.swf:"+"unpackbtngreen");
		unpackbtngr.x=ww-140*per_x;
			unpackbtngr.y=hh-140*per_y;
			unpackbtngr.name="unpackbtngr";
			puzzleswfinit(unpackbtngr);
			unpackbtngr.gotoAndStop(unpackbtngr.totalFrames);
		
	}
	
	public void up0btnpress()
	{
		
		// Steps up with wrap 9→0, e.g. 4 becomes 5 on frame 5 and 9 becomes 0 on frame 10.
		if(localword[0]==9)localword[0]=0;
		else localword[0]+=1;
		num0clip.gotoAndStop(localword[0]==0?10:localword[0]);
		// Replays the button's press animation from frame 2.
		up0btn.gotoAndPlay(2);
 
			randomtak();
	}
	public void up1btnpress()
	{
		if(localword[1]==9)localword[1]=0;
		else localword[1]+=1;
		num1clip.gotoAndStop(localword[1]==0?10:localword[1]);
		up1btn.gotoAndPlay(2);
 
			randomtak();
	}
	public void up2btnpress()
	{
	 
		if(localword[2]==9)localword[2]=0;
		else localword[2]+=1;
		num2clip.gotoAndStop(localword[2]==0?10:localword[2]);
		up2btn.gotoAndPlay(2);
 
			randomtak();
	}
	public void up3btnpress()
	{
		
		if(localword[3]==9)localword[3]=0;
		else localword[3]+=1;
		num3clip.gotoAndStop(localword[3]==0?10:localword[3]);
		up3btn.gotoAndPlay(2);
 
			randomtak();
	}
	public void up4btnpress()
	{
 
		if(localword[4]==9)localword[4]=0;
		else localword[4]+=1;
		num4clip.gotoAndStop(localword[4]==0?10:localword[4]);
		up4btn.gotoAndPlay(2);
 
			randomtak();
	}
	
	public void down0btnpress()
	{
		// Steps down with wrap 1→0→9, e.g. 1 becomes 0 on frame 10, 0 becomes 9, 5 becomes 4.
		if(localword[0]==1)
		{
		localword[0]=0;
		num0clip.gotoAndStop(10);
		}
		else if(localword[0]==0)
		{
		localword[0]=9;
		num0clip.gotoAndStop(9);
		}
		else{
		localword[0]-=1;
		num0clip.gotoAndStop(localword[0]);
		}
		down0btn.gotoAndPlay(2);
 
			randomtak();
	}
	
		public void down1btnpress()
		{
		if(localword[1]==1)
		{
		localword[1]=0;
		num1clip.gotoAndStop(10);
		}
		else if(localword[1]==0)
		{
		localword[1]=9;
		num1clip.gotoAndStop(9);
		}
		else{
		localword[1]-=1;
		num1clip.gotoAndStop(localword[1]);
		}
		down1btn.gotoAndPlay(2);
 
			randomtak();
		}
	public void down2btnpress()
		{
		if(localword[2]==1)
		{
		localword[2]=0;
		num2clip.gotoAndStop(10);
		}
		else if(localword[2]==0)
		{
		localword[2]=9;
		num2clip.gotoAndStop(9);
		}
		else{
		localword[2]-=1;
		num2clip.gotoAndStop(localword[2]);
		}
		down2btn.gotoAndPlay(2);
 
			randomtak();
		}
	public void down3btnpress()
	{
		if(localword[3]==1)
		{
		localword[3]=0;
		num3clip.gotoAndStop(10);
		}
		else if(localword[3]==0)
		{
		localword[3]=9;
		num3clip.gotoAndStop(9);
		}
		else{
		localword[3]-=1;
		num3clip.gotoAndStop(localword[3]);
		}
		down3btn.gotoAndPlay(2);
 
			randomtak();
	}
	public void down4btnpress()
	{
		
		if(localword[4]==1)
		{
		localword[4]=0;
		num4clip.gotoAndStop(10);
		}
		else if(localword[4]==0)
		{
		localword[4]=9;
		num4clip.gotoAndStop(9);
		}
		else{
		localword[4]-=1;
		num4clip.gotoAndStop(localword[4]);
		}
		down4btn.gotoAndPlay(2);
 
			randomtak();
	}
	
	
	
	
	public void returnbtnpress()
		{
			GameObject.FindGameObjectWithTag("viewcamera").SendMessage("oneshotsound","click_back");
			
			// Hands the parent GameObject to the game manager's puzzleclose, so this object needs
			// a parent; successdelete also ends here.
			GameObject.FindGameObjectWithTag("gamemanager").SendMessage("puzzleclose",transform.parent.gameObject);
		}
	
	public void unpackbtnpress()
	{	 
		// All five positions must match in order.
		if(password[0]==localword[0]
		&&password[1]==localword[1]
		&&password[2]==localword[2]
		&&password[3]==localword[3]
		&&password[4]==localword[4])
		
		successarrange();
		else
		{
			// With difficult at 0 a hint comes on the 7th miss, the count falls to 5, and every 2
			// further misses give another; with difficult 1 the first comes on the 12th and then
			// every 5.
			missnumber+=1;
		if(missnumber>6+PlayerPrefs.GetInt("difficult")*5)
		{
		missnumber-=(2+PlayerPrefs.GetInt("difficult")*3);
		showhint();
		}
		// Replays the green overlay from its first frame.
		unpackbtngr.gotoAndPlay(1);
		
		GameObject.FindGameObjectWithTag("viewcamera").SendMessage("oneshotsound","click_numlfalse");
		}
		}
		
	public void showhint()
	{
		GameObject.FindGameObjectWithTag("viewcamera").SendMessage("oneshotsound","good_combine");
		 
			
			// Each call creates a new clip named "hintclip", which removeswf and hintdelete refer
			// to.
			hintclip=new MovieClip("Flashs/numlcommon.swf:"+"hintclip");
			hintclip.gotoAndStop(4);
			hintclip.x=ww/2;
			hintclip.y=hh/2;
			hintclip.scaleX=per_x*2;
			hintclip.scaleY=per_y*2.2f;
			hintclip.name="hintclip";
			hintclip.addGameObjectEventListener
			(MouseEvent.MOUSE_DOWN, gameObject, "hintpress");
			// Starting at 3, the 0.02-per-frame fade in hintdelete needs (3−0.1)/0.02 ≈ 145 frames
			// to fall below 0.1.
			hintclip.alpha=3;
			stage.addChild(hintclip);
		
	}
	public void hintpress()
	{
		// Removing the press listener first keeps further presses during the fade from adding more
		// ENTER_FRAME listeners.
		hintclip.removeGameObjectEventListener(MouseEvent.MOUSE_DOWN,gameObject,"hintpress");
		// hintdelete then runs on every frame of the clip.
		hintclip.addEventListener(CEvent.ENTER_FRAME,e=>hintdelete());
		GameObject.FindGameObjectWithTag("viewcamera").SendMessage("oneshotsound","click_back");
		 
	}
	
	
	public void hintdelete()
	{
		  
	hintclip.alpha-=0.02f;
		
			if(hintclip.alpha<0.1f){removeswf("hintclip");}
	}
	
	public void puzzleremove()
	{
		// Removes by name every clip puzzleopen and successarrange can create; missing ones are
		// skipped.
		for(int i=0;i<5;i++)
{
removeswf("num"+i+"clip");
removeswf("up"+i+"btn");
removeswf("down"+i+"btn");
}

	removeswf("puzzleback");
	removeswf("unpackbtn");
	removeswf("returnbtn");
	removeswf("successclip");
	removeswf("unpackbtngr");
		
	}
	
	public void successarrange()
	{
		 
		// Removing the dials and buttons stops further input; puzzleback and unpackbtngr stay on
		// the stage.
		for(int i=0;i<5;i++)
		{
			removeswf("num"+i+"clip");
			removeswf("up"+i+"btn");
			removeswf("down"+i+"btn");
		}
		
		removeswf("unpackbtn");
		removeswf("returnbtn");
		
		// Tells the parent object the lock was opened.
		transform.parent.gameObject.SendMessage("unlocksuccess");
		unpackbtngr.gotoAndStop(unpackbtngr.totalFrames);
		
		 
			GameObject.FindGameObjectWithTag("viewcamera").SendMessage("oneshotsound","good_numl");
			successclip=new MovieClip("Flashs/numlcommon.swf:"+"successclip");
			successclip.x=ww/2;
			successclip.y=hh/2;
			successclip.name="successclip";
			successclip.addEventListener(CEvent.ENTER_FRAME,e=>successdelete());
			puzzleswfinit(successclip);
			
			// puzzleswfinit stopped the clip, so it is restarted from frame 1.
			successclip.gotoAndPlay(1);
			 
	}
	public void successdelete()
	{
		// Two frames before the end, the clip is removed and the puzzle closes through
		// returnbtnpress, which also plays "click_back".
		if(successclip.currentFrame>=successclip.totalFrames-2)
		{
		removeswf("successclip");
		returnbtnpress();
		}
	}
 
}
