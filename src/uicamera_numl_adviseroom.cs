/*
 * Runs a four-digit combination-lock puzzle drawn with pumpkin MovieClips on a stage taken from
 * the overlay camera component. Start sizes the screen and calls passwordinit, which rolls the
 * dial start values, picks the answer set and shuffles the hint order; hintinit then loads the
 * hint textures and fixes the password. puzzleopen builds the dials and buttons, whose MOUSE_DOWN
 * listeners call the press methods by name. unpackbtnpress compares localword with password, and
 * on success successarrange plays a clip that ends by closing the puzzle through returnbtnpress.
 * puzzlesave and puzzleload keep pick, the dial digits and the hint order in PlayerPrefs under
 * slot-prefixed keys.
 */
using UnityEngine;
using System.Linq;


[System.Serializable]
public class uicamera_numl_adviseroom : MonoBehaviour
{


	private float ww;
	private float hh;
	/// <summary>
	/// Scale factors relative to a 1280x800 layout; positions and scales written for that size are
	/// multiplied by these, so on a 1920-wide screen per_x is 1.5 and x=467 lands at 700.5.
	/// </summary>
	private float per_x;
	private float per_y;
	private pumpkin.display.Stage stage;
	
	public pumpkin.display.MovieClip puzzleback;
	public pumpkin.display.MovieClip unpackbtn;
	public pumpkin.display.MovieClip unpackbtngreen;
	public pumpkin.display.MovieClip returnbtn;
	public pumpkin.display.MovieClip successclip;
	public pumpkin.display.MovieClip failclip;
	public pumpkin.display.MovieClip unpackbtngr;
	public pumpkin.display.MovieClip num0clip;
	public pumpkin.display.MovieClip num1clip;
	public pumpkin.display.MovieClip num2clip;
	public pumpkin.display.MovieClip num3clip;
	public pumpkin.display.MovieClip up0btn;
	public pumpkin.display.MovieClip up1btn;
	public pumpkin.display.MovieClip up2btn;
	public pumpkin.display.MovieClip up3btn;
	public pumpkin.display.MovieClip down0btn;
	public pumpkin.display.MovieClip down1btn;
	public pumpkin.display.MovieClip down2btn;
	public pumpkin.display.MovieClip down3btn;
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
	private GameObject hintnum10;
	private GameObject hintnum11;
	/// <summary>
	/// Order in which the four hint textures are shown; it is shuffled in passwordinit and saved as
	/// four single digits, so each entry must stay between 0 and 9.
	/// </summary>
	private int[] hintnumber=new int[4]{0,1,2,3};
	/// <summary>
	/// Chooses which fixed answer set hintinit writes into password and which pick-specific hint
	/// textures are loaded.
	/// </summary>
	private int pick;
	private string hintname;
	private int[] password=new int[4]{1,1,1,1};
	/// <summary>
	/// Current dial digits, 0 to 9; they are compared with password in unpackbtnpress.
	/// </summary>
	private int[] localword=new int[4]{1,1,1,1};
	private string localstring;
	private string hintstring;
	/// <summary>
	/// Count of wrong unlock attempts; unpackbtnpress lowers it after each hint so hints come back
	/// after a few more misses.
	/// </summary>
	private int missnumber;
	public pumpkin.display.MovieClip hintclip;
	
	public  virtual void Start()
	{
		
		// Needs a MovieClipOverlayCameraBehaviour on the same GameObject; puzzleopen and removeswf
		// use this stage.
		stage = GetComponent<MovieClipOverlayCameraBehaviour>().stage;
		
		ww = Screen.width;
		hh = Screen.height;
		per_x = ww/1280f;
		per_y = hh/800f;

		// Runs at Start so the hint objects and password are ready before the puzzle opens; a
		// later puzzleload overwrites this state.
		passwordinit ();
	}
	
	
	/// <summary>
	/// Every clip is added to the stage stopped and non-looping, so a clip only moves when a later
	/// gotoAndPlay is called on it.
	/// </summary>
	public  virtual void puzzleswfinit(pumpkin.display.MovieClip targetswf)
	{
		stage.addChild (targetswf);
		targetswf.looping = false;
		targetswf.stop();
	}
	
	
	public virtual void passwordinit()
	{
		// Random.Range with int arguments excludes the upper bound, so this gives 1111 to 9998;
		// each of the four characters becomes one starting dial digit in hintinit, and a digit can
		// be 0, as in 1203.
		localstring=Random.Range(1111,9999).ToString();
		// With difficulty 0 the answer set is always 2; otherwise Random.Range(0,4) picks 0 to 3.
		if(PlayerPrefs.GetInt("difficult")==0)
			pick=2;
		else pick=Random.Range(0,4);
			
		shuffle(hintnumber);
		
		hintinit ();
	}
	public virtual void puzzlesave(int slot)
	{
		PlayerPrefs.SetInt(slot.ToString()+"slotpick_1",pick);
		// The four dial digits are joined into one string such as "3071", which puzzleload splits
		// back one character at a time.
		PlayerPrefs.SetString(slot.ToString()+"slotlocal_1",localword[0].ToString()+localword[1].ToString()+localword[2].ToString()+localword[3].ToString());
		PlayerPrefs.SetString(slot.ToString()+"slothint_1",hintnumber[0].ToString()+hintnumber[1].ToString()+hintnumber[2].ToString()+hintnumber[3].ToString());
	}	
	public virtual void puzzleload(int slot)
	{
		// Missing keys give PlayerPrefs defaults, so this expects puzzlesave to have been called
		// for the same slot.
		pick=PlayerPrefs.GetInt(slot.ToString()+"slotpick_1");
		hintstring=PlayerPrefs.GetString(slot.ToString()+"slothint_1");
		localstring=PlayerPrefs.GetString(slot.ToString()+"slotlocal_1");
		
		for(int i=0;i<4;i++)
		{
			localword[i]=int.Parse(localstring.Substring(i,1));
			hintnumber[i]=int.Parse(hintstring.Substring(i,1));
		}
		// hintinit parses localstring again, which gives the same digits just loaded into
		// localword.
		hintinit ();
	}
	
	
	public virtual void hintinit()
	{
		
		hintname="adviceroom";
		
		// Requires a GameObject tagged "hint_adviceroom" whose children are named "adviceroom0" to
		// "adviceroom7".
		hintgroup = GameObject.FindGameObjectWithTag("hint_"+hintname).gameObject;
		
		hintnum0 = hintgroup.gameObject.transform.FindChild(hintname+"0").gameObject;
		hintnum1 = hintgroup.gameObject.transform.FindChild(hintname+"1").gameObject;
		hintnum2 = hintgroup.gameObject.transform.FindChild(hintname+"2").gameObject;
		hintnum3 = hintgroup.gameObject.transform.FindChild(hintname+"3").gameObject;
		hintnum4 = hintgroup.gameObject.transform.FindChild(hintname+"4").gameObject;
		hintnum5 = hintgroup.gameObject.transform.FindChild(hintname+"5").gameObject;
		hintnum6 = hintgroup.gameObject.transform.FindChild(hintname+"6").gameObject;
		hintnum7 = hintgroup.gameObject.transform.FindChild(hintname+"7").gameObject;

		
		// Each pair of children shows one hint: the even child gets "pixel/adviceroom" plus the
		// hint index, and the odd child gets the pick-specific texture; with pick 2 and
		// hintnumber[0]=3 these are "pixel/adviceroom3" and "pixel/adviceroom2_3".
		hintnum0.renderer.material.mainTexture=Resources.Load("pixel/"+hintname+hintnumber[0]) as Texture;
		hintnum1.renderer.material.mainTexture=Resources.Load("pixel/"+hintname+pick+"_"+hintnumber[0]) as Texture;
		hintnum2.renderer.material.mainTexture=Resources.Load("pixel/"+hintname+hintnumber[1]) as Texture;
		hintnum3.renderer.material.mainTexture=Resources.Load("pixel/"+hintname+pick+"_"+hintnumber[1]) as Texture;
		hintnum4.renderer.material.mainTexture=Resources.Load("pixel/"+hintname+hintnumber[2]) as Texture;
		hintnum5.renderer.material.mainTexture=Resources.Load("pixel/"+hintname+pick+"_"+hintnumber[2]) as Texture;
		hintnum6.renderer.material.mainTexture=Resources.Load("pixel/"+hintname+hintnumber[3]) as Texture;
		hintnum7.renderer.material.mainTexture=Resources.Load("pixel/"+hintname+pick+"_"+hintnumber[3]) as Texture;

		
		
		// The answer is fixed per pick; the shuffled hintnumber only changes which hint texture
		// sits in which slot, not the password.
		if(pick==0)
		{
			password[0]=6;
			password[1]=7;
			password[2]=2;
			password[3]=8;
		}
		else if(pick==1)
		{
			password[0]=1;
			password[1]=5;
			password[2]=3;
			password[3]=9;
		}
		else if(pick==2)
		{
			password[0]=0;
			password[1]=7;
			password[2]=4;
			password[3]=3;	
		}
		else if(pick==3)
		{
			password[0]=3;
			password[1]=8;
			password[2]=6;
			password[3]=2;
		}
		else if(pick==4)
		{
			password[0]=3;
			password[1]=0;
			password[2]=1;
			password[3]=2;
		}
		
		// Dials start from localstring, so after passwordinit they hold the random digits and
		// after puzzleload they hold the saved ones.
		localword[0]=int.Parse(localstring.Substring(0,1));
		localword[1]=int.Parse(localstring.Substring(1,1));
		localword[2]=int.Parse(localstring.Substring(2,1));
		localword[3]=int.Parse(localstring.Substring(3,1));

		
	}
	
	/// <summary>
	/// Looks the clip up by name, so the name set on each clip must match what puzzleremove and
	/// successarrange pass; a name that is not on the stage is skipped.
	/// </summary>
	public virtual void removeswf(string namae)
	{
		
		if(stage.getChildByName(namae)!=null)
			stage.removeChild(stage.getChildByName(namae));
		
	}
	
	/// <summary>
	/// Needs Start to have run first, since the layout uses per_x, per_y, ww and hh and every clip
	/// is added to stage.
	/// </summary>
	public virtual void puzzleopen()
	{
		string puzzlename="adviceroom";
		
		
		puzzleback= new pumpkin.display.MovieClip("Flashs/numl_"+puzzlename+".swf:"+"background");
		puzzleback.x=0;
		puzzleback.y=0;
		puzzleback.scaleX=2*per_x;
		puzzleback.scaleY=2*per_y;
		puzzleback.name="puzzleback";
		puzzleback.looping=false;

		puzzleswfinit(puzzleback);		
		num0clip=new pumpkin.display.MovieClip("Flashs/numl_"+puzzlename+".swf:"+"numberclip");
		num0clip.x=467*per_x;
		num0clip.y=271*per_y;
		num0clip.scaleX=2*per_x;
		num0clip.scaleY=2*per_y;
		num0clip.name="num"+"0"+"clip";
		
		puzzleswfinit(num0clip);

		num1clip=new pumpkin.display.MovieClip("Flashs/numl_"+puzzlename+".swf:"+"numberclip");
		num1clip.x=586*per_x;
		num1clip.y=251*per_y;
		num1clip.scaleX=2*per_x;
		num1clip.scaleY=2*per_y;
		num1clip.name="num"+"1"+"clip";

		puzzleswfinit(num1clip);
		num2clip=new pumpkin.display.MovieClip("Flashs/numl_"+puzzlename+".swf:"+"numberclip");
		num2clip.x=697*per_x;
		num2clip.y=231*per_y;
		num2clip.scaleX=2*per_x;
		num2clip.scaleY=2*per_y;
		num2clip.name="num"+"2"+"clip";

		puzzleswfinit(num2clip);
		num3clip=new pumpkin.display.MovieClip("Flashs/numl_"+puzzlename+".swf:"+"numberclip");
		num3clip.x=801*per_x;
		num3clip.y=215*per_y;
		num3clip.scaleX=2*per_x;
		num3clip.scaleY=2*per_y;
		num3clip.name="num"+"3"+"clip";

		puzzleswfinit(num3clip);
		
		// The listener is registered by method name, so the string "up0btnpress" must stay equal
		// to the handler below; the same holds for every up, down, return and unpack button.
		up0btn=new pumpkin.display.MovieClip("Flashs/numl_"+puzzlename+".swf:"+"btn_up");
		up0btn.x=510*per_x;
		up0btn.y=316*per_y;
		up0btn.scaleX=0.4f*per_x;
		up0btn.scaleY=0.4f*per_y;		

		up0btn.addGameObjectEventListener(pumpkin.events.MouseEvent.MOUSE_DOWN, this.gameObject,"up"+"0"+"btnpress");
		up0btn.name="up"+"0"+"btn";
		puzzleswfinit(up0btn);

		up1btn=new pumpkin.display.MovieClip("Flashs/numl_"+puzzlename+".swf:"+"btn_up");
		up1btn.x=631*per_x;
		up1btn.y=293*per_y;
		up1btn.scaleX=0.4f*per_x;
		up1btn.scaleY=0.4f*per_y;
		

		up1btn.addGameObjectEventListener(pumpkin.events.MouseEvent.MOUSE_DOWN, this.gameObject,"up"+"1"+"btnpress");
		up1btn.name="up"+"1"+"btn";

		puzzleswfinit(up1btn);
		
		up2btn=new pumpkin.display.MovieClip("Flashs/numl_"+puzzlename+".swf:"+"btn_up");
		up2btn.x=743*per_x;
		up2btn.y=275*per_y;
		up2btn.scaleX=0.4f*per_x;
		up2btn.scaleY=0.4f*per_y;
		

		up2btn.addGameObjectEventListener(pumpkin.events.MouseEvent.MOUSE_DOWN, this.gameObject,"up"+"2"+"btnpress");
		up2btn.name="up"+"2"+"btn";

		puzzleswfinit(up2btn);
		
		up3btn=new pumpkin.display.MovieClip("Flashs/numl_"+puzzlename+".swf:"+"btn_up");
		up3btn.x=845*per_x;
		up3btn.y=259*per_y;
		up3btn.scaleX=0.4f*per_x;
		up3btn.scaleY=0.4f*per_y;

		

		up3btn.addGameObjectEventListener(pumpkin.events.MouseEvent.MOUSE_DOWN, this.gameObject,"up"+"3"+"btnpress");
		up3btn.name="up"+"3"+"btn";


		puzzleswfinit(up3btn);
		
		down0btn=new pumpkin.display.MovieClip("Flashs/numl_"+puzzlename+".swf:"+"btn_down");
		down0btn.x=514*per_x;
		down0btn.y=468*per_y;
		down0btn.scaleX=2*per_x;
		down0btn.scaleY=2*per_y;
		

		down0btn.addGameObjectEventListener(pumpkin.events.MouseEvent.MOUSE_DOWN, this.gameObject,"down"+"0"+"btnpress");
		down0btn.name="down"+"0"+"btn";

		puzzleswfinit(down0btn);
		
		down1btn=new pumpkin.display.MovieClip("Flashs/numl_"+puzzlename+".swf:"+"btn_down");
		down1btn.x=632*per_x;
		down1btn.y=450*per_y;
		down1btn.scaleX=2*per_x;
		down1btn.scaleY=2*per_y;
		

		down1btn.addGameObjectEventListener(pumpkin.events.MouseEvent.MOUSE_DOWN, this.gameObject,"down"+"1"+"btnpress");
		down1btn.name="down"+"1"+"btn";

		puzzleswfinit(down1btn);
		
		down2btn=new pumpkin.display.MovieClip("Flashs/numl_"+puzzlename+".swf:"+"btn_down");
		down2btn.x=742*per_x;
		down2btn.y=426*per_y;
		down2btn.scaleX=2*per_x;
		down2btn.scaleY=2*per_y;
		

		down2btn.addGameObjectEventListener(pumpkin.events.MouseEvent.MOUSE_DOWN, this.gameObject,"down"+"2"+"btnpress");
		down2btn.name="down"+"2"+"btn";

		puzzleswfinit(down2btn);
		
		down3btn=new pumpkin.display.MovieClip("Flashs/numl_"+puzzlename+".swf:"+"btn_down");
		down3btn.x=848*per_x;
		down3btn.y=410*per_y;
		down3btn.scaleX=2*per_x;
		down3btn.scaleY=2*per_y;
		

		down3btn.addGameObjectEventListener(pumpkin.events.MouseEvent.MOUSE_DOWN, this.gameObject,"down"+"3"+"btnpress");
		down3btn.name="down"+"3"+"btn";

		puzzleswfinit(down3btn);

		// Frames 1 to 9 show digits 1 to 9 and frame 10 shows 0, so a zero digit is moved to frame
		// 10 after the first call.
		num0clip.gotoAndStop(localword[0]);
		num1clip.gotoAndStop(localword[1]);
		num2clip.gotoAndStop(localword[2]);
		num3clip.gotoAndStop(localword[3]);
		
		if(localword[0]==0)
			num0clip.gotoAndStop(10);
		
		if(localword[1]==0)
			num1clip.gotoAndStop(10);

		if(localword[2]==0)
			num2clip.gotoAndStop(10);

		if(localword[3]==0)
			num3clip.gotoAndStop(10);

		
		returnbtn=new pumpkin.display.MovieClip("Flashs/"+"numlcommon.swf:"+"returnbtn");
		returnbtn.x=140*per_x;
		// Subtracting from hh keeps the button 140 layout units above the bottom edge at any
		// screen height.
		returnbtn.y=hh-140*per_y;
		returnbtn.addGameObjectEventListener(pumpkin.events.MouseEvent.MOUSE_UP,this.gameObject,"returnbtnpress");
		returnbtn.name="returnbtn";
		puzzleswfinit(returnbtn);
		
		
		unpackbtn=new pumpkin.display.MovieClip("Flashs/"+"numlcommon.swf:"+"unpackbtn");
		unpackbtn.x=ww-140*per_x;
		unpackbtn.y=hh-140*per_y;
		unpackbtn.addGameObjectEventListener(pumpkin.events.MouseEvent.MOUSE_DOWN,this.gameObject,"unpackbtnpress");
		unpackbtn.name="unpackbtn";
		puzzleswfinit(unpackbtn);

		unpackbtngr=new pumpkin.display.MovieClip("Flashs/"+"numlcommon.swf:"+"unpackbtngreen");
		unpackbtngr.x=ww-140*per_x;
		unpackbtngr.y=hh-140*per_y;
		unpackbtngr.name="unpackbtngr";
		puzzleswfinit(unpackbtngr);
		// The green unlock overlay rests on its last frame until a miss replays it from frame 1.
		unpackbtngr.gotoAndStop(unpackbtngr.totalFrames);
		
	}
	
	public  virtual void randomtak()
	{
		int soundnumber=Random.Range(0,7);
		// Plays one of seven click sounds, "tak0" to "tak6", through the camera tagged
		// "viewcamera".
		GameObject.FindGameObjectWithTag("viewcamera").SendMessage("oneshotsound","tak"+soundnumber);
	}

	
	/// <summary>
	/// Fisher-Yates shuffle in place: j is drawn from 0..i because the int Random.Range excludes
	/// its upper bound, so every slot can swap with any earlier one.
	/// </summary>
	public  virtual void shuffle(int[] target)
	{
		for(int i=target.Length- 1;i> 0;i--)
		{
			int j=Random.Range(0,i+1);
			
			int t=target[i];
			target[i]=target[j];
			target[j]=t;
			
		}
	}
	
	public  virtual void up0btnpress()
	{
		// The dial counts up 0..9 and wraps 9 to 0, which is then shown on frame 10.
		if(localword[0]==9)
			localword[0]=0;
		else localword[0]+=1;
		
		if(localword[0]==0)
			num0clip.gotoAndStop(10);
		else num0clip.gotoAndStop(localword[0]);
		// Frame 2 starts the button's press animation; the clip was stopped when added.
		up0btn.gotoAndPlay(2);
		randomtak();
	}
	
	public  virtual void up1btnpress()
	{
		if(localword[1]==9)
			localword[1]=0;
		else localword[1]+=1;
		
		if(localword[1]==0)
			num1clip.gotoAndStop(10);
		else num1clip.gotoAndStop(localword[1]);
		up1btn.gotoAndPlay(2);
		randomtak();
	}
	public  virtual void up2btnpress()
	{
		if(localword[2]==9)
			localword[2]=0;
		else localword[2]+=1;
		
		if(localword[2]==0)
			num2clip.gotoAndStop(10);
		else num2clip.gotoAndStop(localword[2]);
		up2btn.gotoAndPlay(2);
		randomtak();
	}
	public  virtual void up3btnpress()
	{
		if(localword[3]==9)
			localword[3]=0;
		else localword[3]+=1;
		
		if(localword[3]==0)
			num3clip.gotoAndStop(10);
		else num3clip.gotoAndStop(localword[3]);
		
		
		up3btn.gotoAndPlay(2);
		randomtak();
	}
	public  virtual void down0btnpress()
	{
		// Counting down, 1 goes to 0 on frame 10 and 0 wraps to 9 on frame 9; other digits drop by
		// one and use the frame of the same number.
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
		else
		{
			localword[0]-=1;
			num0clip.gotoAndStop(localword[0]);
		}
		down0btn.gotoAndPlay(2);
		randomtak();
	}
	
	public  virtual void down1btnpress()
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
		else
		{
			localword[1]-=1;
			
			num1clip.gotoAndStop(localword[1]);
		}
		down1btn.gotoAndPlay(2);
		randomtak();
	}
	
	public  virtual void down2btnpress()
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
		else
		{
			localword[2]-=1;
			
			num2clip.gotoAndStop(localword[2]);
		}
		down2btn.gotoAndPlay(2);
		randomtak();
	}
	
	public  virtual void down3btnpress()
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
		else
		{
			localword[3]-=1;
			num3clip.gotoAndStop(localword[3]);
		}
		
		down3btn.gotoAndPlay(2);
		randomtak();
	}
	
	public  virtual void returnbtnpress()
	{
		GameObject.FindGameObjectWithTag("viewcamera").SendMessage("oneshotsound","click_back");
		// Passes the parent GameObject to the game manager's puzzleclose, so this component must
		// sit under a parent.
		GameObject.FindGameObjectWithTag("gamemanager").SendMessage("puzzleclose",this.transform.parent.gameObject);
		
		
	}
	
	public  virtual void unpackbtnpress()
	{
		// SequenceEqual checks all four digits in order, so the dials must match the password
		// position by position.
		if(password.SequenceEqual(localword))
			successarrange();
		else
		{
			missnumber+=1;
			// With difficulty 0 the seventh miss shows a hint and the count drops to 5, so the
			// next hint comes two misses later; with difficulty 1 the twelfth miss shows one and
			// the count drops to 7, so another comes five misses later.
			if(missnumber>6+PlayerPrefs.GetInt("difficult")*5)
			{
				missnumber-=2+PlayerPrefs.GetInt("difficult")*3;
				showhint ();
			}
				
				
			unpackbtngr.gotoAndPlay(1);
			GameObject.FindGameObjectWithTag("viewcamera").SendMessage("oneshotsound","click_numlfalse");
		}
	}
	
	public  virtual void showhint()
	{
		GameObject.FindGameObjectWithTag("viewcamera").SendMessage("oneshotsound","good_combine");
		
		hintclip=new pumpkin.display.MovieClip("Flashs/"+"numlcommon.swf:"+"hintclip");
		hintclip.gotoAndStop(2);
		hintclip.x=ww/2;
		hintclip.y=hh/2;
		hintclip.scaleX=per_x*2;
		hintclip.scaleY=per_y*2.2f;
		hintclip.name="hintclip";
		hintclip.addGameObjectEventListener(pumpkin.events.MouseEvent.MOUSE_DOWN, this.gameObject,"hintpress");
		// hintdelete removes 0.02 per frame, so starting from 3 the clip stays for 146 frames
		// before dropping below 0.1 and being removed.
		hintclip.alpha=3;
		stage.addChild(hintclip);
	}
	
	public  virtual void hintpress()
	{
		// The listener is removed so a second tap cannot add a second fade handler to the same
		// clip.
		hintclip.removeGameObjectEventListener(pumpkin.events.MouseEvent.MOUSE_DOWN, this.gameObject,"hintpress");
		hintclip.addEventListener(pumpkin.events.CEvent.ENTER_FRAME,(e)=>hintdelete());
		GameObject.FindGameObjectWithTag("viewcamera").SendMessage("oneshotsound","click_back");
	}
	public  virtual void hintdelete()
	{
		hintclip.alpha-=0.02f;
		if(hintclip.alpha<0.1f)
		   removeswf("hintclip");
	}
	
	/// <summary>
	/// Removes every clip puzzleopen and successarrange may have added; hintclip is not in this
	/// list.
	/// </summary>
	public  virtual void puzzleremove()
	{
		
		for(int i=0;i<4;i++)
		{
			removeswf("num"+i.ToString()+"clip");
			removeswf("up"+i.ToString()+"btn");
			removeswf("down"+i.ToString()+"btn");
			
		}
		
		removeswf("puzzleback");
		removeswf("unpackbtn");
		removeswf("returnbtn");
		removeswf("successclip");
		removeswf("unpackbtngr");
	}
	
	/// <summary>
	/// Dials and buttons are removed so no more input reaches the handlers, while puzzleback and
	/// unpackbtngr stay behind the success clip.
	/// </summary>
	public  virtual void successarrange()
	{
		for(int i=0;i<4;i++)
		{
			removeswf("num"+i.ToString()+"clip");
			removeswf("up"+i.ToString()+"btn");
			removeswf("down"+i.ToString()+"btn");
			
		}
		removeswf("unpackbtn");
		removeswf("returnbtn");
		
		// The parent GameObject receives "unlocksuccess" through SendMessage.
		this.transform.parent.gameObject.SendMessage("unlocksuccess");
		unpackbtngr.gotoAndStop(unpackbtngr.totalFrames);
		GameObject.FindGameObjectWithTag("viewcamera").SendMessage("oneshotsound","good_numl");
		successclip= new pumpkin.display.MovieClip("Flashs/"+"numlcommon.swf:"+"successclip");
		successclip.x=ww/2;
		successclip.y=hh/2;
		successclip.name="successclip";
		// The per-frame handler watches the clip's playback and closes the puzzle once it nears
		// its end.
		successclip.addEventListener(pumpkin.events.CEvent.ENTER_FRAME,(e)=>successdelete());
		puzzleswfinit(successclip);
		successclip.gotoAndPlay(1);
	}
	public  virtual void successdelete()
	{
		
		// Acts once currentFrame reaches totalFrames-2; removing the clip here ends the frame
		// handler's calls, and returnbtnpress then closes the puzzle.
		if(successclip.currentFrame>=successclip.totalFrames-2)
		{			  
			removeswf("successclip");
			returnbtnpress();
		}
		
	}
	
	public  virtual void Main()
	{
		
	}
}
