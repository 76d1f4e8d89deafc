/*
 * Shows a three-slot panel that saves to or loads from PlayerPrefs keys prefixed with the slot
 * number, chosen by pannelmode. Both directions broadcast statesave or stateload with the slot to
 * every road, to sourceready and to ui_item's children, then send it to the player spot. Loading
 * then drops the near spot and path, repositions the player and refreshes the items. Start loads
 * the slot stored in startstate half a second after the scene begins.
 */
using UnityEngine;
using System;
using System.Collections;
using pumpkin.display;
using pumpkin.events;

//세이브 메뉴: 세이브 기둥에서는 슬롯에 저장, escape에서는 슬롯을 불러온다
[System.Serializable]
public class uicamera_save : MonoBehaviour
{
	private float ww;
	private float hh;
	private float per_x;
	private float per_y;
	private Stage stage;

	public string pannelmode; //point : 저장, escape : 불러오기
	public MovieClip saveback;
	public MovieClip slotwindow;
	public MovieClip returnbtn;

	/// <summary>
	/// Start is an IEnumerator, so it runs as a coroutine and the wait delays only the load.
	/// </summary>
	public virtual IEnumerator Start(){
		stage = GetComponent<MovieClipOverlayCameraBehaviour>().stage;
		ww = Screen.width;
		hh = Screen.height;
		per_x = ww/1280;
		per_y = hh/800;

		yield return new WaitForSeconds(0.5f); //스팟들이 자리 잡은 뒤
		if(PlayerPrefs.GetInt("startstate") != 0){ //타이틀에서 고른 슬롯
			loadgo(PlayerPrefs.GetInt("startstate"));
			// Cleared after use so the chosen slot is loaded once.
			PlayerPrefs.SetInt("startstate", 0);
		}
	}

	public virtual void pannelopen(string mode){
		pannelmode = mode;
		allmenuremove();

		saveback = new MovieClip("Flashs/save.swf:"+"yesnoback");
		saveback.x = ww/2;
		saveback.y = hh/2;
		saveback.scaleX = 2*per_x;
		saveback.scaleY = 2*per_y;
		saveback.name = "saveback";
		stage.addChild(saveback);

		for(int i = 1; i < 4; i++){
			// Copied on each pass so each listener keeps its own slot; capturing i would give 4 to
			// every one.
			int slot = i;
			slotwindow = new MovieClip("Flashs/savenext.swf:"+"slotwindow");
			// Slots 1, 2 and 3 sit at layout x 220, 640 and 1060 on the 1280 width.
			slotwindow.x = (-200 + 420*i)*per_x;
			slotwindow.y = 380*per_y;
			slotwindow.scaleX = per_x;
			slotwindow.scaleY = per_y;
			slotwindow.name = "slot"+i.ToString()+"window";
			slotwindow.addEventListener(MouseEvent.MOUSE_DOWN, (CEvent e) => slotpress(slot));
			stage.addChild(slotwindow);
		}

		returnbtn = new MovieClip("Flashs/numlcommon.swf:"+"returnbtn");
		returnbtn.x = 140*per_x;
		returnbtn.y = hh - 140*per_y;
		returnbtn.name = "returnbtn";
		returnbtn.addGameObjectEventListener(MouseEvent.MOUSE_DOWN, gameObject, "gamereturnpress");
		stage.addChild(returnbtn);
	}

	public virtual void slotpress(int slot){
		if(pannelmode == "point"){
			savego(slot);
			gamereturnpress();
		}
		else if(PlayerPrefs.GetInt(slot.ToString()+"_savecount") >= 1){
			loadgo(slot);
			gamereturnpress();
		}
	}

	public virtual void savego(int slot){ //슬롯 정보와 모든 상태 저장
		string s = slot.ToString();
		// savecount counts saves to this slot, and any value of 1 or more marks it as loadable.
		PlayerPrefs.SetInt(s+"_savecount", PlayerPrefs.GetInt(s+"_savecount")+1);
		PlayerPrefs.SetString(s+"_date", DateTime.Now.ToString("MM/dd/yyyy"));
		PlayerPrefs.SetString(s+"_time", DateTime.Now.ToString("hh:mm:ss"));
		PlayerPrefs.SetInt(s+"_difficult", PlayerPrefs.GetInt("difficult"));
		PlayerPrefs.SetFloat(s+"_workprocess", transform.parent.gameObject.GetComponent<gamemanager>().workprocess);
		statemessage("statesave", slot);
		GameObject.FindGameObjectWithTag("viewcamera").SendMessage("oneshotsound", "click_confirm");
	}

	public virtual void loadgo(int slot){ //슬롯의 상태를 되돌린다
		string s = slot.ToString();
		// Difficulty and workprocess are restored before stateload is sent.
		PlayerPrefs.SetInt("difficult", PlayerPrefs.GetInt(s+"_difficult"));
		transform.parent.gameObject.GetComponent<gamemanager>().workprocess = PlayerPrefs.GetFloat(s+"_workprocess");
		statemessage("stateload", slot);
		// The near spot and path belong to the old position, so they are dropped before the player
		// spot looks again.
		transform.parent.FindChild("ui_hand").SendMessage("movesuccessbefore");
		transform.parent.FindChild("ui_foot").SendMessage("movesuccessbefore");
		GameObject.FindGameObjectWithTag("playerspot").SendMessage("setpointself"); //불러온 자리에서 다시 찾는다
		transform.parent.FindChild("ui_item").SendMessage("armedfresh");
		GameObject.FindGameObjectWithTag("viewcamera").SendMessage("distancechange");
	}

	public virtual void statemessage(string message, int slot){ //길 위의 스팟과 아이템, 조합 대기, 아이템 슬롯, 그 뒤 플레이어(돌아온 아이템까지 목록에)
		float floatslot = slot;
		GameObject[] roads = GameObject.FindGameObjectsWithTag("road");
		for(int i = 0; i < roads.Length; i++){
			// DontRequireReceiver lets objects without a handler pass silently; the player spot's
			// SendMessage has no such option, so a missing handler there is reported as an error.
			roads[i].BroadcastMessage(message, floatslot, SendMessageOptions.DontRequireReceiver);
		}
		GameObject.FindGameObjectWithTag("sourceready").BroadcastMessage(message, floatslot, SendMessageOptions.DontRequireReceiver);
		transform.parent.FindChild("ui_item").BroadcastMessage(message, floatslot, SendMessageOptions.DontRequireReceiver);
		GameObject.FindGameObjectWithTag("playerspot").SendMessage(message, floatslot);
	}

	public virtual void gamereturnpress(){ //닫고 게임으로
		allmenuremove();
		transform.parent.gameObject.SendMessage("flashshow");
		GameObject.FindGameObjectWithTag("viewcamera").SendMessage("activestart");
	}

	public virtual void allmenuremove(){
		// Each piece is looked up by name and removed only if present, so closing a panel that is
		// not open does nothing.
		if(stage.getChildByName("saveback") != null) stage.removeChild(stage.getChildByName("saveback"));
		for(int i = 1; i < 4; i++){
			if(stage.getChildByName("slot"+i.ToString()+"window") != null) stage.removeChild(stage.getChildByName("slot"+i.ToString()+"window"));
		}
		if(stage.getChildByName("returnbtn") != null) stage.removeChild(stage.getChildByName("returnbtn"));
	}
}
