/*
 * Plays the player model's animations and sounds in response to messages, covering footsteps,
 * voice, spot interactions, path moves, struggles and cinematics. Start caches the object tagged
 * gamemanager. Later methods read its playerstate and myhp and send it messages such as walk, run,
 * rest and escapeassent. Many methods take an AnimationClip from another object's Animation
 * component, register it under a fixed state name and cross-fade to it. Each call therefore
 * replaces whatever clip that name held before. Footsteps also send askspot to the parent object.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class Playeranim : MonoBehaviour {
	private AudioClip walksoundclip;
	private AudioClip huesoundclip;
	private GameObject semicharacter;
	private float progress;
	private Quaternion rotateorigin;
	private GameObject manager;
	private bool trybool;
	private AnimationClip struggleclip;
	private AnimationClip useiclip;
	private AnimationClip escapeclip;
	/// <summary>
	/// Set by struggle and read by struggleoff for its escape clip, so struggle has to run first.
	/// </summary>
	private GameObject localwraith;
	private float hp;
	/// <summary>
	/// Set by senddirection. It is appended to "struggle_" and "escape_" to pick which of the
	/// wraith's clips to borrow.
	/// </summary>
	private string direction;
	public virtual void Start() {
		manager=GameObject.FindGameObjectWithTag("gamemanager");
		(animation).AddClip((animation.GetClip("idle")),"usei");
		(animation).AddClip((animation.GetClip("idle")),"struggle");
		(animation).AddClip((animation.GetClip("idle")),"escape");
		// The idle copies registered above give "usei", "struggle" and "escape" existing states,
		// so lookups such as animation["struggle"] below resolve before any borrowed clip is
		// added.
		animation["idle"].wrapMode=WrapMode.Loop;
		animation["walk"].wrapMode=WrapMode.Loop;
		animation["run"].wrapMode=WrapMode.Loop;
		animation["struggle"].wrapMode=WrapMode.Loop;
		animation["view"].wrapMode=WrapMode.Once;
		((transform.FindChild("Bip001").FindChild("Bip001 Pelvis").FindChild("Bip001 Spine").FindChild("Bip001 Spine1").FindChild("Bip001 Neck").FindChild("Bip001 Head")).gameObject).tag="playerhead";
	}
	
	public virtual void walksound() {
		// Footsteps only happen while playerstate is "freeact". Otherwise the sound, the askspot
		// and walk messages and the position reset are all skipped.
		if(((gamemanager)manager.GetComponent(typeof(gamemanager))).playerstate=="freeact"){
			// Integer Random.Range excludes its maximum, so tempint is 1 to 5 and the clip loaded
			// is sound/foot_01 through sound/foot_05.
			var tempint=Random.Range(1,6);
			walksoundclip=(AudioClip)Resources.Load("sound/foot_0"+tempint,typeof(AudioClip));
			AudioSource.PlayClipAtPoint(walksoundclip,transform.position,0.4f);
			(gameObject.transform.parent.gameObject).SendMessage("askspot");
			manager.SendMessage("walk");
			// Zeroing the local position puts the model back on its parent's origin.
			// trystopassent, movestopassent and struggleoff do the same after moving it.
			transform.localPosition=new Vector3(0,0,0);
		}
	}
	
	public virtual void awake() {
	}
	
	public virtual void runsound() {
		// This uses the same gate as walksound, at twice the volume and without the local position
		// reset.
		if(((gamemanager)manager.GetComponent(typeof(gamemanager))).playerstate=="freeact"){
			manager.SendMessage("run");
			var tempint=Random.Range(1,6);
			walksoundclip=(AudioClip)Resources.Load("sound/foot_0"+tempint,typeof(AudioClip));
			AudioSource.PlayClipAtPoint(walksoundclip,transform.position,0.8f);
			(gameObject.transform.parent.gameObject).SendMessage("askspot");
		}
	}
	
	public virtual void rest() {
		manager.SendMessage("rest");
	}
	
	public virtual void hue() {
		hp=((gamemanager)manager.GetComponent(typeof(gamemanager))).myhp;
		var tempint=Random.Range(1,5);
		huesoundclip=(AudioClip)Resources.Load("sound/vo_hue"+tempint,typeof(AudioClip));
		// Volume falls as myhp rises. At hp 20 it is 0.45-0.1=0.35, and at hp 90 it is 0. The line
		// above picks vo_hue1 to vo_hue4.
		AudioSource.PlayClipAtPoint(huesoundclip,transform.position,0.45f-0.005f*hp);
		transform.localPosition=new Vector3(0,0,0);
		Debug.Log("player hue...");
	}
	
	public virtual void trystartassent(GameObject spot) {
		rotateorigin=transform.localRotation;
		// Characters 5 to 8 of the spot name choose the action, so "spot_geti_screw" yields
		// "geti". A name shorter than 9 characters makes Substring throw.
		if(spot.name.Substring(5,4)=="geti")
		{
			(animation).Rewind("tryitem");
			//z축만 계산.
			var tempvec=transform.position;
			// The player is placed 0.13 past the spot along z before turning toward it.
			tempvec.z=spot.transform.position.z+0.13f;
			transform.position=tempvec;
			
			// Looking at a point at the player's own height keeps the turn horizontal.
			transform.LookAt(new Vector3(spot.transform.position.x,transform.position.y,spot.transform.position.z));
			animation.CrossFade("tryitem");
		}
		else 
		{
			// View, bloc and numl spots are faced through their child "_spottarget" rather than
			// through the spot itself.
			if(spot.name.Substring(5,4)=="view"||spot.name.Substring(5,4)=="bloc"||spot.name.Substring(5,4)=="numl") transform.LookAt(new Vector3((spot.transform.FindChild("_spottarget")).transform.position.x,transform.position.y,(spot.transform.FindChild("_spottarget")).transform.position.z));
			if(spot.name.Substring(5,4)=="usei")
			{
				// A usei spot supplies its own usei clip, which replaces the idle placeholder. The
				// player then takes the spot's exact position and rotation.
				useiclip=((Animation)spot.GetComponent(typeof(Animation))).animation.GetClip("usei");
				(animation).AddClip((useiclip),"usei");
				transform.position=spot.transform.position;
				transform.rotation=spot.transform.rotation;
				spot.SendMessage("unblocktry");
			}
			(animation).Rewind(spot.name.Substring(5,4));
			// The four-letter code doubles as the animation state name, so every code reaching
			// this line needs a matching state on this object.
			animation.CrossFade(spot.name.Substring(5,4));
		}
	}
	
	public virtual void trystopassent() {
		transform.localPosition=new Vector3(0,0,0);
		animation.CrossFade("idle");
		SendMessage("walksound");
		// eulerAngles.y lies in 0 to 360. A value strictly between 0 and 180 (for example 45)
		// turns the player to 90, and anything else (0, 200) turns it to 270.
		if(!(transform.eulerAngles.y<=0)&&!(transform.eulerAngles.y>=180)) transform.eulerAngles=new Vector3(0,90,0);
		else transform.eulerAngles=new Vector3(0,270,0);

	}
	
	public virtual void trysuccess() {
		manager.SendMessage("trysucess");
		animation.CrossFade("gain_idle");
	}
	
	public virtual void movestartassent(GameObject targetpath) {
		// The target path's "path" clip becomes the "movingclip" state, and the player jumps to
		// the path object's pose.
		var pathclip=((Animation)targetpath.GetComponent(typeof(Animation))).animation.GetClip("path");
		(animation).AddClip((pathclip),"movingclip");
		animation.CrossFade("movingclip");
		transform.position=targetpath.transform.position;
		transform.rotation=targetpath.transform.rotation;
	}
	
	public virtual void movestopassent() {
		transform.localPosition=new Vector3(0,0,0);
		animation.CrossFade("idle",0.5f);
		SendMessage("walksound");
		transform.eulerAngles=new Vector3(0,180,0);
	}
	
	public virtual void struggle(GameObject targetwraith) {
		// The clip name is "struggle_" plus direction, so senddirection must have set direction
		// beforehand.
		var strugclip=((Animation)targetwraith.GetComponent(typeof(Animation))).animation.GetClip("struggle_"+direction);
		(animation).AddClip((strugclip),"struggle");
		animation["struggle"].wrapMode=WrapMode.Loop;
		// Resetting time restarts the loop from the first frame, since the same state name is
		// reused for every wraith.
		animation["struggle"].time=0;
		animation.CrossFade("struggle",0.2f);
		localwraith=targetwraith;
	}
	
	public virtual IEnumerator struggleoff() {
		 gameObject.transform.localPosition=new Vector3(0,0,0);
		var tempclip=((Animation)localwraith.GetComponent(typeof(Animation))).animation.GetClip("escape_"+direction);
		(animation).AddClip((tempclip),"escape_"+direction);
		animation.CrossFade("escape_"+direction,0.3f);
		// The loop exits at i=8, after nine 0.1 s waits (about 0.9 s), by calling escapeend. The
		// bound of 70 is never reached.
		for(var i=0;i<70;i++)
		{	
			yield return new WaitForSeconds(0.1f);
			if(i>7)
			{
				escapeend();
				break;
			}
		}
		transform.localPosition=new Vector3(0,0,0);
	}
	
	public virtual void idleinit() {
		(animation).CrossFade("idle",3);
	}
	
	public virtual void escapeend() {
		manager.SendMessage("escapeassent");
	}
	
	public virtual void jackevade() {
		(animation).Rewind("jackevade");
		animation.CrossFade("jackevade",0.1f);
		
		var tempint=Random.Range(1,5);
		huesoundclip=(AudioClip)Resources.Load("sound/vo_huk"+tempint,typeof(AudioClip));
		AudioSource.PlayClipAtPoint(huesoundclip,transform.position,1);
	}
	
	public virtual void rotateforce(Transform target) {
		// Turning toward the target is suppressed while playerstate is "arrow" or "repeat".
		if(((gamemanager)manager.GetComponent(typeof(gamemanager))).playerstate!="arrow"&&((gamemanager)manager.GetComponent(typeof(gamemanager))).playerstate!="repeat")
		{
			var temptarget=new Vector3(target.position.x,transform.position.y,target.position.z);
			transform.LookAt(temptarget);
		}
	}
	
	public virtual IEnumerator cinemago(GameObject targetcinema) {
		var cineclip=((Animation)targetcinema.GetComponent(typeof(Animation))).animation.GetClip("cinema");
		(animation).AddClip((cineclip),"cinema");
		animation["cinema"].wrapMode=WrapMode.Once;
		animation["cinema"].time=0;
		animation.CrossFade("cinema",0.2f);
		transform.rotation=targetcinema.transform.rotation;
		// The parent and then the model are moved onto the cinema object's positions one frame
		// after the clip starts.
		yield return null;
		(transform.parent).transform.position=targetcinema.transform.parent.transform.position;
		(transform).transform.position=targetcinema.transform.position;
	}
	
	public virtual void cinemaend() {
		animation.CrossFade("idle",3);
	}
	
	public virtual void senddirection(string takedir) {
		direction=takedir;
	}
	
	public virtual void Main () {
	}
}
