/*
 * Moves the view camera toward whatever object targetcamera points at and switches that object,
 * the follow speed and the background audio on game events. In "gameplay" mode Update eases
 * position and rotation toward targetcamera each frame. In "cinema" mode it snaps there and looks
 * at target. Event methods set targetcamera and call speedchange, and most of them start
 * audiofade. audiofade cross-fades oldaudio into a new source and then makes that source oldaudio,
 * so each fade starts from whatever the previous one left playing.
 */
using UnityEngine;
using System.Collections;
using System;
using pumpkin.display;
//
//  view camera object control
//
public partial class viewcameraact : MonoBehaviour 
{
    AudioSource movaudio;
    AudioSource blocaudio;
    AudioSource rainaudio;
    AudioSource tryaudio;
	AudioSource muteaudio;
	public AudioSource oldaudio;
	AudioSource localaudio;
    AudioSource doomaudio;
    AudioSource idleaudio;
    AudioSource struggleaudio;
    AudioClip shocksoundclip;
    AudioClip oneshotsoundclip;
	//	view camera management
	public GameObject targetcamera;		// something on goes into a target viewpoint. calling the shared variable
	float speedorigin = 0;						
	/// <summary>
	/// Interpolation rate per second. At 2 and 60 fps each frame covers about 3.3% (2/60) of the
	/// remaining gap.
	/// </summary>
	float speed = 2;
	Vector4 cameraAngles;	
	Vector3 cameraPos;
	GameObject[] views;
	GameObject idlecamera;
	GameObject indoorcam;
	GameObject outdoorcam;
	GameObject getitemcam;
	/// <summary>
	/// Only "gameplay" and "cinema" move the camera; any other value leaves it still.
	/// </summary>
	string cameramode = "gameplay";
	public GameObject target;
	float randoma; //random sound
	//	screen value ;
	public float ww;
	public float hh;
	//	shake
	public Vector3 originPosition;
	public Quaternion originRotation;
	public float shake_decay;
	public float shake_intensity;
	// cameral 
	public float imgnum = 11212;
	public MovieClip movecircle;
	public GameObject maincamera;
	public Texture2D img; //debug
	public float moveterm;
	
	public virtual void Update () 
	{
		if (targetcamera != null &&  cameramode == "gameplay" )
		{
			cameraPos = targetcamera.transform.position;
			cameraAngles = targetcamera.transform.eulerAngles;	
			// Lerp clamps its factor to 1, so a large speed or frame time snaps straight to the
			// target.
			this.transform.position = Vector3.Lerp( this.transform.position, cameraPos, speed * Time.deltaTime);						
			Quaternion rotation = Quaternion.Euler(cameraAngles);
			this.transform.rotation = Quaternion.Slerp(this.transform.rotation, rotation, speed * Time.deltaTime);
		}else if ( cameramode == "cinema" )
	    {
			// This branch does not check targetcamera or target for null.
			this.transform.position = targetcamera.transform.position;					
			this.transform.LookAt (target.transform.position );
		}
	}
	
	public virtual void speedchange  (float camspeed)
	{
		speed = camspeed;				
	}
	
	//  cross fade audio source
	public virtual IEnumerator audiofade ( AudioSource a2 , float duration)
	{
		// The old source is forced to full volume, so v0 is always 1 and both ramps run linearly
		// between 0 and 1. Example: with duration 1 at 60 fps, t rises about 0.0167 per frame for
		// about 60 frames.
		oldaudio.volume = 1;
		a2.volume = 0;
		float v0 = oldaudio.volume;
		// The old source is only muted, never stopped.
		a2.Play();
		float t = 0;		
		while (t < 1)
		{
			t = Mathf.Clamp01 (t+Time.deltaTime/duration);									
			oldaudio.volume = (1- t);
			a2.volume = t * v0 ;
			yield return null;
			// After t passes 0.9 the volumes jump to their end values. Clamp01 lets t reach
			// exactly 1 and end the loop.
			if (t > 0.9f )
			{
				oldaudio.volume = 0;
				a2.volume = 1;
			}
		}
		// Fades that overlap both write volumes until each one finishes.
		oldaudio = a2;
	}	

	
	public virtual void shocksound () 
	{
		// The integer Range excludes its upper bound, giving 1 to 5. The whole-number float prints
		// without decimals, so this loads "sound/shock1" to "sound/shock5".
		randoma = UnityEngine.Random.Range(1, 6);										
		shocksoundclip = (AudioClip)Resources.Load( "sound/shock" + randoma, typeof(AudioClip));				
		AudioSource.PlayClipAtPoint(shocksoundclip, this.transform.position, 1);				
	}
	
	public virtual void oneshotsound ( string namae  ) 
	{		        
		oneshotsoundclip = (AudioClip)Resources.Load( "sound/" + namae );				
		Debug.Log (namae);
		AudioSource.PlayClipAtPoint(oneshotsoundclip, this.transform.position, 1 );		
	}
	
	//	// shake camera
	public virtual void shake ( float lev  )
	{				
		originPosition = this.transform.position;			
		originRotation = this.transform.rotation;
		// Example: lev 1 gives intensity 0.06 and decay 0.0035. Higher levels shake harder and
		// decay more slowly.
		shake_intensity = 0.03f + ( 0.03f * lev) ;
		shake_decay = 0.004f - (lev * 0.0005f ) ;
	}				
	//	// set unview
	public virtual void unview ( GameObject obj  )
	{	
		// The result includes obj's own Transform, so its renderer is hidden too.
		foreach (Transform child in obj.gameObject.GetComponentsInChildren(typeof(Transform)))
		{        	
			if (child.renderer != null)
			{
				child.renderer.enabled = false;    
			}	          
		}
	}
	
	/// <summary>
	/// //      All unview
	/// </summary>
	public virtual void allunview ( )
	{   
		views = GameObject.FindGameObjectsWithTag("views");	
		for (int i = 0; i < views.Length; i++) 
		{		
			unview(views[i]);
		}	
	}
	
	public virtual void cloudmove ( float joy  )
	{
		// Example: joy 0.5 lowers moveterm by 0.002.
		moveterm -= joy / 250;					
	}
	
	//	try
	public virtual void trystartassent ( GameObject trytarget )
	{		
		// Characters 5 to 8 of the name choose the case. Any name shorter than 9 characters
		// throws, and a name matching no case changes nothing.
		if ( trytarget.name.Substring(5,4) == "view" || trytarget.name.Substring(5,4) == "bloc" || trytarget.name.Substring(5,4) == "numl")
		{			
			targetcamera = trytarget.transform.FindChild ("_spotview").gameObject;
			// "view", "bloc" and "numl" targets fade to the bloc source and approach at speed 1.
			StartCoroutine_Auto (  audiofade(blocaudio, 1) );
			speedchange ( 1.0f );
		}
		if ( trytarget.name.Substring(5,4) == "geti" )
		{			
			targetcamera = getitemcam;
			StartCoroutine_Auto ( audiofade(tryaudio, 1) );
			speedchange ( 1.7f );
		}

		if ( trytarget.name.Substring(5,4) == "usei" )
		{			
			targetcamera = trytarget.transform.FindChild ("_spotview").gameObject;
			StartCoroutine_Auto ( audiofade(tryaudio, 1) );
			speedchange ( 0.7f );								
		}
	}	
	
	public virtual void trystopassent ( )
	{
		targetcamera = idlecamera;
		StartCoroutine_Auto ( audiofade(idleaudio, 1) );					
		speedchange (2f);
	}
	//	 movepath
	public virtual IEnumerator movestartassent ( GameObject targetpath )
	{		
		targetcamera = targetpath.transform.FindChild ("_pathview").gameObject;
		StartCoroutine_Auto ( audiofade(movaudio, 1) );
		speedchange (2.5f);
		// The yield comes first, so i reaches 21 after 22 frames. The fast 2.5 speed lasts about
		// that long before dropping to 1.
		for (int i = 0; i < 30; ++i) 
		{
			yield return null;
			if( i > 20 ) 
			{
				speedchange ( 1f );
				break;
			}		
		}
	}
	
	public virtual void movestopassent (  )
	{
		targetcamera = idlecamera;
		speedchange (2);
		StartCoroutine_Auto ( audiofade(idleaudio, 1) );
	}
	
	public virtual void struggle ( GameObject wraith  )
	{
		// The wraith needs a direct child named "strugglecamera", like the one
		// strugglefigure.Start creates.
		targetcamera =  wraith.transform.FindChild ("strugglecamera").gameObject;					
		speedchange (3.0f); 		 					
		shocksound ();
		StartCoroutine_Auto ( audiofade(struggleaudio, 1) );			
	}
	
	public virtual void struggleoff (  ) 
	{   	
		oneshotsound ( "success_sesc" );					               
		targetcamera = idlecamera;
		speedchange (1);
		StartCoroutine_Auto ( audiofade(idleaudio, 1) );									
	}

	public virtual void activestop ()
	{		
		StartCoroutine_Auto ( audiofade (muteaudio,1));
		// The fade coroutine keeps running, since it belongs to this component, not to the camera.
		gameObject.camera.enabled = false;
	}
	public virtual void activestart ()
	{
		StartCoroutine_Auto ( audiofade(idleaudio, 1) );
		gameObject.camera.enabled = true;
	}
	
	public virtual void distancechange () 
	{
		Debug.Log ("distance change : " + ((at)this.transform.parent.gameObject.GetComponent("at")).localroad.name.Substring(0,7) );

		// Characters 5 to 11 are compared with "outdoor", so localroad's name needs at least 12
		// characters. The log above shows only the first seven.
		if ( ((at)this.transform.parent.gameObject.GetComponent("at")).localroad.name.Substring(5,7) == "outdoor")
		{			
			indoorbool ( false );	
		}else{
			indoorbool ( true );
		}
		// Throws if no object is tagged "ui_screen".
		GameObject.FindGameObjectWithTag("ui_screen").SendMessage("distancechange"); 
		movestopassent ();
	}

	public virtual void useisuccess () 
	{	
		targetcamera = idlecamera;
		speedchange (1);					
	}
	
	public virtual void appearon (  Transform target  )
	{
		shocksound ();									
		transform.LookAt ( target.position );						
	}

	public virtual IEnumerator transon ( Transform target )
	{						
		for (int i = 0; i < 20; i++) 
		{												
			// Both children are looked up again each frame for 20 frames.
			transform.position = target.transform.FindChild ("cam").transform.position;
			transform.LookAt ( target.transform.FindChild ("semihair001").transform.position);						
			yield return null;		
		}																	
	}
	
	public virtual IEnumerator surpon ( Transform target )
	{				
		for (int i = 0; i < 40; i++) 
		{
			// Coroutines resume after Update, so this copy overrides Update's easing for these 40
			// frames.
			transform.position = target.transform.position ;
			transform.rotation = target.transform.rotation;						
			yield return null;		
		}				
	}
	
	public virtual void gameover () 
	{			
		StartCoroutine_Auto ( audiofade(muteaudio, 1) );
		targetcamera = getitemcam;       		
	    // getitemcam becomes the target and is told to aim at the object tagged "playerhead".
	    getitemcam.SendMessage ("targetchange",GameObject.FindGameObjectWithTag("playerhead").transform );		
		oneshotsound ( "gaindeath" );	       			            
		shake (1);
		indoorbool ( true);
	}
	
	public virtual IEnumerator cinemago ( GameObject targetcinema )
	{					
		// The switch to cinema waits one frame.
		yield return null;				
		targetcamera = targetcinema.transform.FindChild ("cam001").gameObject;			
		target = targetcinema.transform.FindChild ("cam001.Target").gameObject;		
		cameramode = "cinema";
	}
	
	public virtual void cinemaend () 
	{				
		targetcamera = idlecamera;		
		// Returns to eased following of idlecamera. The speed keeps its last value.
		cameramode = "gameplay";
	}
}
