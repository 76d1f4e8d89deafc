/*
 * Shows one line of the hero's speech as a Flash clip on this object's overlay stage. The clip is
 * centred near the bottom and scaled from a 1280×800 layout. Every public show method goes through
 * smiarrange, which first removes the line already shown. Start must run before any of them,
 * because it fetches the stage and the screen size.
 */
using UnityEngine;
using pumpkin.display;

//스미: 주인공의 한 줄 대사(선택한 언어의 프레임)
[System.Serializable]
public class uicamera_smi : MonoBehaviour
{
	private float ww;
	private float hh;
	private float per_x;
	private float per_y;
	private Stage stage;

	public MovieClip smiclip;

	public virtual void Start(){
		stage = GetComponent<MovieClipOverlayCameraBehaviour>().stage;
		ww = Screen.width;
		hh = Screen.height;
		per_x = ww/1280;
		per_y = hh/800;
	}

	public virtual void smiarrange(string namae){ //그 이름의 대사를 띄운다
		thishide();
		smiclip = new MovieClip("Flashs/smi.swf:"+namae);
		smiclip.x = ww/2;
		// The same scaling applies to the offset: at 1920×1200, per_y is 1.5, so the line sits at
		// y = 1200 − 150 = 1050.
		smiclip.y = hh - 100*per_y;
		smiclip.scaleX = per_x;
		smiclip.scaleY = per_y;
		smiclip.name = "smi";
		smiclip.gotoAndStop(PlayerPrefs.GetInt("langnumber"));
		stage.addChild(smiclip);
	}

	public virtual void oneshotsmi(string namae){
		smiarrange(namae);
	}

	public virtual void trysuccessassent(string spotname){
		smiarrange(spotname);
	}

	public virtual void itemdetailsmi(string itemname){
		smiarrange(itemname);
	}

	public virtual void thishide(){
		if(stage.getChildByName("smi") != null) stage.removeChild(stage.getChildByName("smi"));
	}

	public virtual void trystopassent(){
		thishide();
	}
}
