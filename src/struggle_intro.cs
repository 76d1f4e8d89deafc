/*
 * Shows a tutorial card for a swipe-matching minigame on a Flash overlay stage. Arrow boxes spawn
 * at the right, slide left each frame, and must be matched by a swipe in their direction before
 * they cross a left dead zone. Start caches the stage, screen scale factors and effect clips, then
 * waits two frames before finding and hiding the swipe pad. tutoappear freezes time and shows the
 * card; pressing it starts arrowgo, which picks random directions and spawns boxes at intervals.
 * Update moves boxes and passes escaped ones to arrowdamage, while swipe removes the front box;
 * boxes are found on the stage by the name "orderbox" plus their index.
 */
using pumpkin.display;
using pumpkin.events;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



	[System.Serializable]
	public class struggle_intro : MonoBehaviour
	{
		
		float ww;
		float hh;
		float wwbar;
		float hhbar;
		
		/// <summary>
		/// Scale factors against a 1280x800 layout; on a 1920x1200 screen both are 1.5, so boxwidth
		/// becomes 112.5.
		/// </summary>
		float per_x;
		float per_y;
		
		float box_x;
		float box_y;
		float boxwidth;
		float boxgap;
		
		/// <summary>
		/// boxarray holds this run's direction names by box index; actarray holds the eight clip
		/// names they are drawn from. Both are created only in Main, so Main must run before
		/// arrowgo or swipe index them.
		/// </summary>
		UnityScript.Lang.Array boxarray;
		UnityScript.Lang.Array actarray;
		
		/// <summary>
		/// visiblenum counts spawned boxes and unvisiblenum is the index of the front box still in
		/// play; Update only moves indices from unvisiblenum up to visiblenum.
		/// </summary>
		float visiblenum;
		float unvisiblenum;
		
		float arrowspeed;
		
		float myhp;
		
		/// <summary>
		/// locallevel is how many boxes a run spawns; leftdeadzone is the x position a box must not
		/// pass.
		/// </summary>
		float locallevel;
		float leftdeadzone;
		
		
		public GameObject swipepad;
		Stage stage;
		
		public MovieClip L_Left;
		public MovieClip L_Up;
		public MovieClip L_Right;
		public MovieClip L_Down;
		
		public MovieClip R_Left;
		public MovieClip R_Up;
		public MovieClip R_Right;
		public MovieClip R_Down;
		
		public MovieClip clearclip;
		public MovieClip badclip;
		public MovieClip orderbox;
		public MovieClip failclip;
		public MovieClip tutoclip;
		public MovieClip tutotext;
		public MovieClip gameovertext;
		public MovieClip blackout;
		
		public AudioClip boxsound;
		public AudioClip badsound;
		public AudioClip sucesssound;
		public AudioClip clearsound;
		
		public GameObject figurestage;
		
		public MovieClip blackin;
		
		//Creents values when object is loaded
		public virtual  IEnumerator Start() 
		{
			
			//Sounds Loading
			badsound = Resources.Load("Sound/arrowbad", typeof(AudioClip)) as AudioClip;
			
			
			//FlashCamera - Cache
			stage = (GetComponent(typeof(MovieClipOverlayCameraBehaviour)) as MovieClipOverlayCameraBehaviour).stage;
			
			// clearclip stays on the stage, parked on its last frame until a correct swipe replays
			// it from frame 1.
			clearclip = new MovieClip("Flashs/struggle_arrow.swf:clearclip");
			clearclip.looping = false;
			stage.addChild(clearclip);
			clearclip.currentFrame = clearclip.totalFrames;
			
			// These two clips are only built here; badclip joins the stage in arrowgo and failclip
			// in arrowdamage.
			badclip = new MovieClip("Flashs/struggle_arrow.swf:badbox");
			failclip = new MovieClip("Flashs/struggle_arrow.swf:failclip");
			
			//deadzong
			leftdeadzone = 140f;
			
			//Gets the Resolution of Current device
			ww = Screen.width;
			hh = Screen.height;
			wwbar = ww / 100f;
			hhbar = hh / 100f;
			
			this.per_x = ww / 1280f;
			this.per_y = hh / 800f;
			
			boxwidth = 75 * per_x;
			boxgap = 3 * per_x;
			
			//BadboxInit
			badclip.x = leftdeadzone;
			// All boxes share this row, 160 layout units above the bottom edge.
			box_y = hh - 160 * per_y;
			badclip.y = box_y;
			badclip.gotoAndStop(badclip.totalFrames);
			badclip.looping = false;
			
			
			

			
			//BugFix
			yield return null;
			yield return null;
			
			swipepad = GameObject.FindGameObjectWithTag("swipepad").gameObject;
			swipepad.SetActive(false);
			
		}
		/// <summary>
		/// Centres a clip at double scale and names it so removeswf can find it later.
		/// </summary>
		public virtual  void tutoswfinit(MovieClip targetswf, string namae) 
		{
			targetswf.scaleX = per_x * 2;
			targetswf.scaleY = per_y * 2;
			targetswf.x = ww * 0.5f;
			targetswf.y = hh * 0.5f;
			targetswf.name = namae;
			targetswf.looping = false;
			
			stage.addChild(targetswf);
		}
		
		public virtual  void tutoappear() 
		{
			
			// Near-zero time scale makes Time.deltaTime tiny, so Update barely moves boxes and
			// WaitForSeconds waits stretch while the card is shown.
			Time.timeScale = 0.000001f;
			
			tutoclip = new MovieClip("Flashs/savenext.swf:tutoclip");
			tutoclip.gotoAndStop(1);
			
			// A mouse press on the card calls tutopress on this object by name.
			tutoclip.addGameObjectEventListener(MouseEvent.MOUSE_DOWN, gameObject, "tutopress");
			tutoswfinit(tutoclip, "tutoclip");
			
			tutotext = new MovieClip("Flashs/savenext.swf:tuto1text");
			tutotext.gotoAndStop(PlayerPrefs.GetInt("langnumber"));
			
			tutoswfinit(tutotext, "tutotext");
		}
		
		/// <summary>
		/// Removes both cards, restores normal time and begins a new run; each press starts its own
		/// arrowgo.
		/// </summary>
		public virtual  void tutopress() 
		{
			removeswf("tutotext");
			removeswf("tutoclip");
			
			Time.timeScale = 1f;
			
			StartCoroutine(arrowgo());
			
			
		}
		
		
		/// <summary>
		/// per_x is used for both axes so boxes keep their aspect ratio.
		/// </summary>
		public virtual  void arrowswfinit(MovieClip flashobj) 
		{
			flashobj.scaleX = per_x;
			flashobj.scaleY = per_x;
			stage.addChild(flashobj);
		}
		
		/// <summary>
		/// Does nothing when no child has that name, so callers can sweep over names that may not
		/// exist.
		/// </summary>
		public virtual  void removeswf(string namae) 
		{
			if (stage.getChildByName(namae) != null)
			{
				stage.removeChild(stage.getChildByName(namae));
			}
			
		}
		
		public virtual  IEnumerator arrowgo() 
		{
			
			figurestage.SetActive(true);
			swipepad.SetActive(true);
			
			locallevel = 3;
			stage.addChild(badclip);
			
			visiblenum = 0;
			unvisiblenum = 0;
			
			// With difficult 2, locallevel 3 and per_x 1: 4 + 3 + 0.75 = 7.75.
			arrowspeed = (4 + PlayerPrefs.GetInt("difficult") * 1.5f + locallevel * 0.25f) * per_x;
			
			myhp = 1000;
			hpinit(myhp);
			
			
			for (int i = 0; i < locallevel; i++)
			{
				// The integer Range excludes its upper bound, so picks are 0 to 7, covering all
				// eight directions.
				int ran = UnityEngine.Random.Range(0, 8);
				boxarray[i] = actarray[ran];
			}
			
			swipepad.SetActive(true);
			
			
			for (int i = 0; i < locallevel; ++i)
			{
				
				boxborn(i);
				// With difficult 2 the gap is 1.22 - 3 * (0.03 + 0.024) = 1.058 seconds between
				// spawns.
				yield return new WaitForSeconds(1.22f - (locallevel * (0.03f + PlayerPrefs.GetInt("difficult") * 0.012f)));
				
			}
			
		}
		
		public virtual  void boxborn(float numbers) 
		{
			
			boxsound = Resources.Load("Sound/boxappear", typeof(AudioClip)) as AudioClip;
			AudioSource.PlayClipAtPoint(boxsound, transform.position, 0.5f);
			
			
			// The direction name picks the clip symbol, so it must match a symbol in
			// struggle_arrow.swf.
			orderbox = new MovieClip("Flashs/struggle_arrow.swf:" + boxarray[(int)numbers]);
			
			
			// With ww 1280 and per_x 1, box 0 starts at 1180, box 1 at 1180 - 15 + 75 + 3 = 1243,
			// and box 2 at 1306.
			box_x = ww - 100 - (numbers * 15) + (boxwidth * numbers) + (boxgap * numbers);
			
			orderbox.x = box_x;
			orderbox.y = box_y;
			
			// The float index converts to text like "1", matching the names Update and swipe
			// build.
			orderbox.name = "orderbox" + numbers;
			
			
			orderbox.looping = false;
			arrowswfinit(orderbox);
			
			visiblenum += 1;
			
			
			
		}
		
		// Update is called once per frame
		public virtual  void Update() 
		{
			
			// Movement is multiplied by deltaTime * 40, so at 40 fps a box moves arrowspeed per
			// frame and the per-second speed stays the same at other frame rates.
			for(float b = unvisiblenum; b < visiblenum; b += 1){
				
				if(stage.getChildByName("orderbox" + b) != null){
					stage.getChildByName("orderbox" + b).x = stage.getChildByName("orderbox" + b).x - arrowspeed * (Time.deltaTime * 40);
					
					if(stage.getChildByName("orderbox" + b).x < leftdeadzone){
						stage.removeChild(stage.getChildByName("orderbox" + b));
						arrowdamage();
					}
				}
				
			}
			
		}
		
		public virtual  void arrowdamage() 
		{
			
			// From 1000 HP at 30 per hit, this branch is reached only after 34 hits. It sends
			// gameover to the parent, removes boxes and hides the pad.
			if(myhp < 10){
				
				transform.parent.SendMessage("gameover");
				
				for (int i = 0; i < 40; i += 1)
				{
					
					if(stage.getChildByName("orderbox" + i) != null){
						removeswf("orderbox" + i);
					}
					
					
				}
				
				
				
				
				
				swipepad.SetActive(false);
				
				arrowclear();
				
				
			}
			else{
				
				// Advancing the front index keeps Update and swipe from addressing the escaped
				// box.
				unvisiblenum += 1;
				
				badclip.currentFrame = 1;
				badclip.play();
				
				
				failclip.x = 156 * per_x;
				failclip.y = hh - 140 * per_y;
				failclip.looping = false;
				// failclip plays from frame 2; the ENTER_FRAME listener removes it near its end.
				failclip.gotoAndPlay(2);
				failclip.addEventListener(CEvent.ENTER_FRAME, impactdeleteHandler);
				failclip.name = "failclip";
				
				myhp -= 30;
				hpinit(myhp);
				
				arrowswfinit(failclip);
				
				AudioSource.PlayClipAtPoint(badsound, transform.position, 1f);
				
				if(unvisiblenum == locallevel){
					arrowclear();
					
					
				}
				arrowclear();
				
				// Reopening the card after a hit means the next press restarts the run from
				// arrowgo.
				tutoappear();
				
			}
			
			
		}
		
		
		public virtual  void swipe(string finger) 
		{

			// Only the front box can be cleared; a swipe in any other direction changes nothing.
			string ordername = boxarray[(int)unvisiblenum].ToString();
			
			if(finger == ordername && stage.getChildByName("orderbox" + unvisiblenum) != null){
				
				clearclip.gotoAndPlay(1);
				clearclip.x = stage.getChildByName("orderbox" + unvisiblenum).x;
				clearclip.y = stage.getChildByName("orderbox" + unvisiblenum).y;
				
				stage.removeChild(stage.getChildByName("orderbox" + unvisiblenum));
				
				unvisiblenum += 1;
				

				
				sucesssound = Resources.Load("Sound/arrowsucess", typeof(AudioClip)) as AudioClip;
				AudioSource.PlayClipAtPoint(sucesssound, transform.position, 1f);
				
				// Once three boxes are cleared, the view camera is told to move to the next
				// cinema.
				if(unvisiblenum >= 3){
					
					strugglesuccess();
					
				}
				
				if(unvisiblenum == locallevel){
					arrowclear();
					
				}
				
			}

		}
		
		/// <summary>
		/// Hides the pad and removes boxes by name from orderbox0 through orderbox39.
		/// </summary>
		public virtual  void arrowclear() 
		{
			
			swipepad.SetActive(false);
			
			for (int i = 0; i < 40; i += 1)
			{
				
				removeswf("orderbox" + i);
				
			}
		}
		
		public virtual  void impactdelete() 
		{
			
			// Removes the clip once it is within two frames of its end, then drops the listener so
			// this check stops.
			if(failclip.currentFrame >= failclip.totalFrames - 2){
				removeswf("failclip");
				failclip.removeEventListener(CEvent.ENTER_FRAME, impactdeleteHandler);
			}
			
			
		}
		
		protected void impactdeleteHandler(CEvent e) 
		{
			impactdelete();
		}
		
		public virtual  void hpinit(float num) 
		{
			//Do not need.
		}
		
		/// <summary>
		/// Disables the struggle_arrow component, clears boxes and shows a blackout with game-over
		/// text. Its two waits use scaled time, totalling 12 seconds at normal speed, and then it
		/// loads scene 0.
		/// </summary>
		public virtual  IEnumerator gameover() 
		{
			gameObject.SendMessage("OnDisable");
			(GetComponent(typeof(struggle_arrow)) as struggle_arrow).enabled = false;
			swipepad.SetActive(false);
			
			for (int i = 0; i < 40; i += 1)
			{
				removeswf("orderbox" + i);
			}
			
			gameObject.SendMessage("repeatclear");
			
			blackout = new MovieClip("Flashs/fade.swf:blackin");
			blackout.x = ww * 0.5f;
			blackout.y = hh * 0.5f;
			blackout.scaleX = 4 * per_x;
			blackout.scaleY = 4 * per_y;
			blackout.looping = false;
			
			
			stage.addChild(blackout);
			
			
			gameovertext = new MovieClip("Flashs/fade.swf:gameovertext");
			gameovertext.x = ww * 0.5f;
			gameovertext.y = hh * 0.5f;
			gameovertext.scaleX = per_x;
			gameovertext.scaleY = per_y;
			gameovertext.looping = false;
			
			stage.addChild(gameovertext);
			
			yield return new WaitForSeconds(5);
			
			blackout = new MovieClip("Flashs/fade.swf:blackin");
			blackout.x = ww * 0.5f;
			blackout.y = hh * 0.5f;
			blackout.scaleX = 4 * per_x;
			blackout.scaleY = 4 * per_y;
			blackout.looping = false;
			
			
			stage.addChild(blackout);
			
			yield return new WaitForSeconds(7);
			
			Application.LoadLevel(0);
			
			
			
		}
		
		public virtual  void strugglesuccess() 
		{
			
			GameObject.FindGameObjectWithTag("viewcamera").SendMessage("nextcinema");
		}
		
		/// <summary>
		/// Plays a blackout fade over the stage and tells the view camera to play its last scene.
		/// </summary>
		public virtual  void fadein() 
		{
			
			blackin = new MovieClip("Flashs/fade.swf:blackin");
			blackin.name = "blackin";
			blackin.looping = false;
			blackin.x = ww * 0.5f;
			blackin.y = hh * 0.5f;
			blackin.scaleX = 4 * per_x;
			blackin.scaleY = 4 * per_y;
			
			stage.addChild(blackin);
			
			
			blackin.gotoAndPlay(1);
			
			
			GameObject.FindGameObjectWithTag("viewcamera").SendMessage("lastscene");
			
			
		}
		
		public virtual  void Main() 
		{
			//ArrayInit
			boxarray = new UnityScript.Lang.Array(new string[] {string.Empty, string.Empty});
			actarray = new UnityScript.Lang.Array(new string[] {"L_Left", "L_Up", "L_Right", "L_Down", "R_Left", "R_Up", "R_Right", "R_Down"});
		}
		
	}
