/*
 * Keeps the path the player is near and turns the move button into a moverequest to the parent
 * manager while playerstate is freeact. Release sends movestoprequest only for a move it started.
 * Entering or leaving a save pillar shows or removes the save button.
 */
using UnityEngine;
using pumpkin.display;
using pumpkin.events;

[System.Serializable]
public class uicamera_footcircle : MonoBehaviour
{
	private float ww;
	private float hh;
	private float per_x;
	private float per_y;
	private Stage stage;

	public GameObject localpath; //가까이 빛나는 패스
	public MovieClip savebtn; //세이브 기둥 안에서 나오는 버튼
	/// <summary>
	/// Set only if the request left playerstate at move, so a refused request is never stopped
	/// later.
	/// </summary>
	private bool movebool; //시작한 이동 중

	public virtual void Start(){
		stage = GetComponent<MovieClipOverlayCameraBehaviour>().stage;
		ww = Screen.width;
		hh = Screen.height;
		per_x = ww/1280;
		// Start must run before savepillarenter, which uses stage and these scales.
		per_y = hh/800;
	}

	public virtual void localpathing(GameObject path){
		localpath = path;
	}

	public virtual void pathfard(GameObject path){
		// Only the current path is dropped, so leaving an older path after nearing a newer one
		// keeps the newer one.
		if(localpath == path) localpath = null;
	}

	public virtual void movesuccessbefore(){ //이동, 불러오기: 빛나던 패스를 버린다
		localpath = null;
	}

	public virtual void movebtnpress(){ //자유로울 때 빛나는 패스로 이동 요청
		if(localpath != null && transform.parent.gameObject.GetComponent<gamemanager>().playerstate == "freeact"){
			transform.parent.gameObject.SendMessage("moverequest", localpath);
			movebool = transform.parent.gameObject.GetComponent<gamemanager>().playerstate == "move";
		}
	}

	public virtual void movebackcliprelease(){
		if(movebool == true){
			movebool = false;
			transform.parent.gameObject.SendMessage("movestoprequest");
		}
	}

	public virtual void movestopassent(){
		movebool = false;
	}

	public virtual void savepillarenter(){ //세이브 버튼
		// Removing first leaves a single savebtn when the pillar is entered again.
		savepillarexit();
		savebtn = new MovieClip("Flashs/footcircle.swf:"+"savebtn");
		savebtn.x = ww - 140*per_x;
		savebtn.y = hh - 140*per_y;
		savebtn.scaleX = per_x;
		savebtn.scaleY = per_y;
		savebtn.name = "savebtn";
		// Presses go to savepointpress on the manager, not to this component.
		savebtn.addGameObjectEventListener(MouseEvent.MOUSE_DOWN, transform.parent.gameObject, "savepointpress");
		stage.addChild(savebtn);
	}

	public virtual void savepillarexit(){
		if(stage.getChildByName("savebtn") != null) stage.removeChild(stage.getChildByName("savebtn"));
	}
}
