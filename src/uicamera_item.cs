/*
 * Runs the three-slot item bar that is drawn as Flash clips on a pumpkin display stage, and moves
 * the item GameObjects held by the child cameras "north", "mider" and "south". Picking up an item
 * parents it under the first free camera and arms that slot. Pressing an armed slot starts a drag,
 * and the drop point decides the result: item details, combining with another slot, or dropping
 * the item back into the world. Most steps send a request to the parent object through
 * SendMessage, and matching public methods such as the ...assent ones do the visible work. Each
 * slot's state is simply whether its camera has a child, so every check reads childCount rather
 * than a stored flag.
 */
using UnityEngine;
using System;
using System.Linq;
using pumpkin.display;
using pumpkin.events;
using pumpkin.swf;

public class uicamera_item : MonoBehaviour{
	/// <summary>
	/// Screen size, captured once in Start; the slot and zone positions below are computed from
	/// these cached values.
	/// </summary>
	private float ww, hh;
	/// <summary>
	/// Scale factors from the 1280x800 reference layout to the real screen, e.g. 1920x1200 gives
	/// per_x = per_y = 1.5.
	/// </summary>
	private float per_x, per_y;
	private Stage stage;

	//아이템은 3개임
	public MovieClip north;
	public MovieClip mider;
	public MovieClip south;

	//아이템이 히든으로 활성화되면 나오는 아이템입니다 3개임
	public MovieClip north_armed;
	public MovieClip mider_armed;
	public MovieClip south_armed;

	//아이템을 오브젝트에 획득했을때 나오는 화면끝에서 날라가는 아이템입니다.
	public MovieClip south_success;
	public MovieClip mider_success;
	public MovieClip north_success;

	//드래그중일때 마우스 옆에 퐐로우되는 아이템입니다.
	public MovieClip dragmark;

	//아이템에 대한 상세설명이 나오는 화면
	public MovieClip yesnoback;

	//조합시 나오는 화면전환 필터링, 조합이가능한 상태 / 불가능한 상태 / 조합박스에 오버중인 상태 총3개의 필터가 있다.
	public MovieClip drag_drop;
	public MovieClip drag_combine;
	public MovieClip drag_unable;
	public MovieClip combineback;
	public MovieClip combinebackbtn;

	public GameObject devgui;

	public GameObject northpreviewitem;
	public GameObject miderpreviewitem;
	public GameObject southpreviewitem;

	public GameObject northcamera,midercamera,southcamera;
	public GameObject dragingitem;
	public string dragingstart;
	public string dragingfinish;
	private GameObject playerspot,viewcamera;

	/// <summary>
	/// Reference-resolution spacing between slots; slot n sits at x = ww - (slotterm_r +
	/// slotterm_x*n)*per_x.
	/// </summary>
	private float slotterm_x = 180;
	private float slotterm_y = 180;
	private float slotterm_r = 120; //오른쪽 뷰의 좌표
	private float slotterm_t = 120; //위 뷰의 좌표

	//이펙트 구현 : 조합이 가능한경우 점멸
	public MovieClip combinearrow;

	/// <summary>
	/// Every other method uses stage, the scale factors and the three cameras, so this setup must
	/// run first. The camera children must keep the names north, mider and south, because
	/// itemremove and combinemath use the first five characters of a camera name to pick a slot.
	/// </summary>
	public void Start(){
		// The stage comes from the overlay camera behaviour on this same GameObject, and every
		// clip in this class is added to it.
		stage = GetComponent<MovieClipOverlayCameraBehaviour>().stage;
		ww = Screen.width;
		hh = Screen.height;
		per_x = ww/1280;
		per_y = hh/800;		
		playerspot = GameObject.FindGameObjectWithTag("playerspot");
		viewcamera = GameObject.FindGameObjectWithTag("viewcamera");

		northcamera = transform.FindChild("north").gameObject;
		midercamera = transform.FindChild("mider").gameObject;
		southcamera = transform.FindChild("south").gameObject;

		drag_combine = new MovieClip("Flashs/itemcircle.swf:"+"drag_combine");
		drag_drop = new MovieClip("Flashs/itemcircle.swf:"+"drag_drop");
		combineback = new MovieClip("Flashs/screenfilter.swf:"+"screen_indoor");
		combinebackbtn = new MovieClip("Flashs/screenfilter.swf:"+"screen_outdoor");
		yesnoback = new MovieClip("Flashs/save.swf:"+"yesnoback");
		// The full-screen filters and the detail panel are scaled to twice the reference factor in
		// both axes.
		combineback.scaleX = 2*per_x;
		combineback.scaleY = 2*per_y;
		combinebackbtn.scaleX = 2*per_x;
		combinebackbtn.scaleY = 2*per_y;
		yesnoback.scaleX = 2*per_x;
		yesnoback.scaleY = 2*per_y;
		yesnoback.x = ww/2;
		yesnoback.y = hh/2;
		yesnoback.looping = false;

		// Every slot starts in the unarmed frame state; the armed state appears only when an item
		// is kept.
		northarm(false);
		miderarm(false);
		southarm(false);


		CombineArrowMath();
	}

	/// <summary>
	/// Rebuilds the north slot clip. Both possible clips are removed by name first, so only one
	/// state is ever on stage. The armed clip starts a drag on mouse down. The unarmed frame sends
	/// touches to northtouch instead, which feeds the touch-sequence check.
	/// </summary>
	public void northarm(bool armed){
		removeswf("north_armed");
		removeswf("north");
		if (armed) {
			north_armed = new MovieClip("Flashs/itemcircle.swf:"+"item_armed");
			north_armed.name = "north_armed";
			north_armed.buttonMode = true;
			north_armed.addEventListener(pumpkin.events.MouseEvent.MOUSE_DOWN, (CEvent e) => northdragstart());
			// North is slot 0: at 1920 wide, 1920 - (120 + 0)*1.5 = 1740.
			north_armed.x = ww - (slotterm_r + slotterm_x*0)*per_x;
			itemswfinit(north_armed);
		} else {
			north = new MovieClip("Flashs/itemcircle.swf:"+"item_frame");
			north.addEventListener(pumpkin.events.MouseEvent.MOUSE_DOWN, (CEvent e) => northtouch());
			north.name = "north";
			north.x = ww - (slotterm_r + slotterm_x*0)*per_x;
			itemswfinit(north);
		}
	}
	/// <summary>
	/// Same as northarm for slot 1; at 1920 wide the x is 1920 - (120 + 180)*1.5 = 1470.
	/// </summary>
	public void miderarm(bool armed){
		removeswf("mider_armed");
		removeswf("mider");
		if (armed) {
			mider_armed = new MovieClip("Flashs/itemcircle.swf:"+"item_armed");
			mider_armed.name = "mider_armed";
			mider_armed.buttonMode = true;
			mider_armed.addEventListener(pumpkin.events.MouseEvent.MOUSE_DOWN, (CEvent e) => miderdragstart());
			itemswfinit(mider_armed);
			mider_armed.x = ww - (slotterm_r + slotterm_x*1)*per_x;
		} else {
			mider = new MovieClip("Flashs/itemcircle.swf:"+"item_frame");
			mider.name = "mider";
			mider.addEventListener(pumpkin.events.MouseEvent.MOUSE_DOWN, (CEvent e) => midertouch());
			mider.x = ww - (slotterm_r + slotterm_x*1)*per_x;
			itemswfinit(mider);
		}
	}
	/// <summary>
	/// Same as northarm for slot 2; at 1920 wide the x is 1920 - (120 + 360)*1.5 = 1200.
	/// </summary>
	public void southarm(bool armed){
		removeswf("south_armed");
		removeswf("south");
		if (armed) {
			south_armed = new MovieClip("Flashs/itemcircle.swf:"+"item_armed");
			south_armed.name = "south_armed";
			south_armed.buttonMode = true;
			south_armed.addEventListener(pumpkin.events.MouseEvent.MOUSE_DOWN, (CEvent e) => southdragstart());
			south_armed.x = ww - (slotterm_r + slotterm_x*2)*per_x;
			itemswfinit(south_armed);
		} else {
			south = new MovieClip("Flashs/itemcircle.swf:"+"item_frame");
			south.addEventListener(pumpkin.events.MouseEvent.MOUSE_DOWN, (CEvent e) => southtouch());
			south.name = "south";
			itemswfinit(south);
			south.x = ww - (slotterm_r + slotterm_x*2)*per_x;
		}
	}

	public void dragmove(){
		dragmark.x = stage.mouseX;
		dragmark.y = stage.mouseY;
	}
	/// <summary>
	/// Shared placement for slot-row clips. Both scales use per_x, so clips keep their proportions
	/// on screens with a different aspect ratio, while y uses per_y (120*1.5 = 180 at 1200 high).
	/// The x coordinate is not touched here, so callers set it before or after this call.
	/// </summary>
	public void itemswfinit(MovieClip targetswf){
		targetswf.scaleX = per_x;
		targetswf.scaleY = per_x;
		targetswf.y = slotterm_t*per_y;
		stage.addChild(targetswf);
	}

	/// <summary>
	/// Chooses a slot for a newly picked-up item. When all three cameras are empty it picks one at
	/// random. Otherwise it fills the first empty slot in north, mider, south order. If all three
	/// are full, nothing is kept, but the arrow check still runs.
	/// </summary>
	public void keepitem(GameObject target){
		if (northcamera.transform.childCount == 0 && midercamera.transform.childCount == 0 && southcamera.transform.childCount == 0) {
			//3개의 카메라가 모두 비어있는상태				
			int r = UnityEngine.Random.Range(1,4);
			if (r == 1) {
				successnorth(target);
			}
			if (r == 2) {
				successmider(target);
			}
			if (r == 3) {
				successsouth(target);
			}
		}else{
			if (northcamera.transform.childCount == 0) {
				successnorth(target);
				Debug.Log("successnorth");
			}else if(midercamera.transform.childCount == 0){
				successmider(target);
				Debug.Log("successmider");
			}else if(southcamera.transform.childCount == 0){
				successsouth(target);
				Debug.Log("successsouth");
			}
		}
			CombineArrowMath();
	}
	/// <summary>
	/// ENTER_FRAME handler that takes the success animation off the stage once it reaches its last
	/// two frames, e.g. frame 28 or later of 30.
	/// </summary>
	public void northdelete(){
		
		if(north_success.currentFrame >= north_success.totalFrames-2){
			stage.removeChild(stage.getChildByName("north_success"));
		}
	}
	public void miderdelete(){
		if(mider_success.currentFrame >= mider_success.totalFrames-2){
			stage.removeChild(stage.getChildByName("mider_success"));
		}
	}
	public void southdelete(){
		if(south_success.currentFrame >= south_success.totalFrames-2){
			stage.removeChild(stage.getChildByName("south_success"));
		}
	}
	/// <summary>
	/// Keeps target in the north slot. It plays the success animation, moves the object to the
	/// camera with z pushed back by 2, and parents it to the camera; that parenting is what makes
	/// childCount 1 and marks the slot as full. After arming the slot, armedfresh resyncs every
	/// slot and the arrow from the new child counts.
	/// </summary>
	public void successnorth(GameObject target){
		target.SendMessage("keeped");
			north_success = new MovieClip("Flashs/itemcircle.swf:"+"item_success");
			north_success.x =ww - (slotterm_r + slotterm_x*0)*per_x;
			north_success.name = "north_success";
			north_success.addEventListener(pumpkin.events.CEvent.ENTER_FRAME, (CEvent e) => northdelete());				
			itemswfinit(north_success);
		target.transform.position = northcamera.transform.position;
		Vector3 pos = target.transform.position;
		pos.z += 2;
		target.transform.position = pos;
		target.transform.parent = northcamera.transform;
		northarm(true);
		GameObject.FindGameObjectWithTag("playerspot").gameObject.SendMessage("setpointself");
		armedfresh();
		northcamera.SendMessage("closedetail");
	}
	/// <summary>
	/// Same sequence as successnorth for the mider camera and slot 1.
	/// </summary>
	public void successmider(GameObject target){
		target.SendMessage("keeped");
			mider_success = new MovieClip("Flashs/itemcircle.swf:"+"item_success");
			mider_success.x =ww - (slotterm_r + slotterm_x*1)*per_x;
			mider_success.name = "mider_success";
			mider_success.addEventListener(pumpkin.events.CEvent.ENTER_FRAME, (CEvent e) => miderdelete());	
			itemswfinit(mider_success);
		target.transform.position = midercamera.transform.position;
		Vector3 pos = target.transform.position;
		pos.z += 2;
		target.transform.position = pos;
		target.transform.parent = midercamera.transform;
		miderarm(true);
		GameObject.FindGameObjectWithTag("playerspot").gameObject.SendMessage("setpointself");
		armedfresh();
		midercamera.SendMessage("closedetail");
	}
	/// <summary>
	/// Same sequence as successnorth for the south camera and slot 2. It also removes the unarmed
	/// south frame first, although southarm removes it again by name.
	/// </summary>
	public void successsouth(GameObject target){
		stage.removeChild(stage.getChildByName("south"));
		target.SendMessage("keeped");
			south_success = new MovieClip("Flashs/itemcircle.swf:"+"item_success");
			south_success.x =ww - (slotterm_r + slotterm_x*2)*per_x;
			south_success.name = "south_success";
			south_success.addEventListener(pumpkin.events.CEvent.ENTER_FRAME, (CEvent e) => southdelete());				
			itemswfinit(south_success);
		target.transform.position = southcamera.transform.position;
		Vector3 pos = target.transform.position;
		pos.z += 2;
		target.transform.position = pos;
		target.transform.parent = southcamera.transform;
		southarm(true);		
		GameObject.FindGameObjectWithTag("playerspot").gameObject.SendMessage("setpointself");
		armedfresh();
		southcamera.SendMessage("closedetail");
	}

	/// <summary>
	/// An armed slot press only asks the parent object for permission; the drag itself is set up in
	/// northdragstartassent.
	/// </summary>
	public void northdragstart(){
		transform.parent.gameObject.SendMessage("northdragstartrequest");
	}
	public void miderdragstart(){
		transform.parent.gameObject.SendMessage("miderdragstartrequest");
	}
	public void southdragstart(){
		transform.parent.gameObject.SendMessage("southdragstartrequest");
	}
	/// <summary>
	/// Starts a drag from the north slot. The full-screen filter goes up, and both drag markers are
	/// added hidden (alpha 0); dragfollow then moves them to the mouse every frame and shows one of
	/// them. The remembered item and start slot are read by dragprocess. That method runs on
	/// MOUSE_UP over combinebackbtn, which is added last so it sits above the other clips.
	/// </summary>
	public void northdragstartassent(){
		viewcamera.SendMessage("oneshotsound","itemdragstart");
		combineback.name = "combineback";
		stage.addChild(combineback);
		//  ★드래그중 마우스 이펙트-->drag_drop, drag_combine
		drag_drop.addEventListener(CEvent.ENTER_FRAME, dragfollowHandler);
		drag_combine.addEventListener(CEvent.ENTER_FRAME, dragfollowHandler);
		drag_drop.alpha = 0;
		drag_combine.alpha = 0;
		itemswfinit(drag_drop);
		itemswfinit(drag_combine);
		
		// GetChild(0) assumes the north camera holds exactly one item, which the armed state
		// implies.
		dragingitem = northcamera.transform.GetChild(0).gameObject;
		dragingstart = "north";
		combinebackbtn.addGameObjectEventListener(pumpkin.events.MouseEvent.MOUSE_UP, gameObject, "dragprocess");
		combinebackbtn.name ="combinebackbtn"; 
		stage.addChild (combinebackbtn);
	}
	/// <summary>
	/// Same drag setup as northdragstartassent, with the mider camera's item and start "mider".
	/// </summary>
	public void miderdragstartassent(){
		viewcamera.SendMessage("oneshotsound","itemdragstart");
		combineback.name = "combineback";
		stage.addChild(combineback);
		//  ★드래그중 마우스 이펙트-->drag_drop, drag_combine
		drag_drop.addEventListener(CEvent.ENTER_FRAME, dragfollowHandler);
		drag_combine.addEventListener(CEvent.ENTER_FRAME, dragfollowHandler);
		drag_drop.alpha = 0;
		drag_combine.alpha = 0;
		itemswfinit(drag_drop);
		itemswfinit(drag_combine);

		dragingitem = midercamera.transform.GetChild(0).gameObject;
		dragingstart = "mider";
		combinebackbtn.addGameObjectEventListener(pumpkin.events.MouseEvent.MOUSE_UP, gameObject, "dragprocess");
		combinebackbtn.name ="combinebackbtn"; 
		stage.addChild (combinebackbtn);
	}
	/// <summary>
	/// Same drag setup as northdragstartassent, with the south camera's item and start "south".
	/// </summary>
	public void southdragstartassent(){
		viewcamera.SendMessage("oneshotsound","itemdragstart");
		combineback.name = "combineback";
		stage.addChild(combineback);
		//  ★드래그중 마우스 이펙트-->drag_drop, drag_combine
		drag_drop.addEventListener(CEvent.ENTER_FRAME, dragfollowHandler);
		drag_combine.addEventListener(CEvent.ENTER_FRAME, dragfollowHandler);
		drag_drop.alpha = 0;
		drag_combine.alpha  = 0;
		itemswfinit(drag_drop);
		itemswfinit(drag_combine);

		dragingitem = southcamera.transform.GetChild(0).gameObject;
		dragingstart = "south";
		combinebackbtn.addGameObjectEventListener(pumpkin.events.MouseEvent.MOUSE_UP, gameObject, "dragprocess");
		combinebackbtn.name ="combinebackbtn"; 
		stage.addChild (combinebackbtn);
	}

	/// <summary>
	/// Drops the north item back into the world. It places the item at the player spot, sends it
	/// "droped", and reparents it under the parent gamemanager's localroad. Only then is the slot
	/// unarmed, so the item is already out of the camera. The parent is notified and the player
	/// spot is reset to localroad.
	/// </summary>
	public void northitemdrop(){
		viewcamera.SendMessage("oneshotsound","itemtrash");
		GameObject.FindGameObjectWithTag("playerfigure").gameObject.SendMessage("walksound");
		northcamera.transform.GetChild(0).position = GameObject.FindGameObjectWithTag("playerspot").gameObject.transform.position;
		northcamera.transform.GetChild(0).gameObject.SendMessage("droped");
		northcamera.transform.GetChild(0).parent = transform.parent.gameObject.GetComponent<gamemanager>().localroad.transform;		
		stage.removeChild(combineback);
		northarm(false);
		transform.parent.gameObject.SendMessage("northdroprequest");
		GameObject.FindGameObjectWithTag("playerspot").gameObject.SendMessage("setpoint",transform.parent.gameObject.GetComponent<gamemanager>().localroad);
		GameObject.FindGameObjectWithTag("playerfigure").gameObject.SendMessage("walksound");
		removeswf("combinearrow");
	}
	/// <summary>
	/// Same drop sequence as northitemdrop for the mider slot.
	/// </summary>
	public void mideritemdrop(){
		viewcamera.SendMessage("oneshotsound","itemtrash");
		GameObject.FindGameObjectWithTag("playerfigure").gameObject.SendMessage("walksound");
		midercamera.transform.GetChild(0).position = GameObject.FindGameObjectWithTag("playerspot").gameObject.transform.position;
		midercamera.transform.GetChild(0).gameObject.SendMessage("droped");
		midercamera.transform.GetChild(0).parent = transform.parent.gameObject.GetComponent<gamemanager>().localroad.transform;
		stage.removeChild(combineback);
		miderarm(false);
		transform.parent.gameObject.SendMessage("miderdroprequest");
		GameObject.FindGameObjectWithTag("playerspot").gameObject.SendMessage("setpoint",transform.parent.gameObject.GetComponent<gamemanager>().localroad);
		GameObject.FindGameObjectWithTag("playerfigure").gameObject.SendMessage("walksound");
		removeswf("combinearrow");
	}
	/// <summary>
	/// Same drop sequence as northitemdrop for the south slot.
	/// </summary>
	public void southitemdrop(){
		viewcamera.SendMessage("oneshotsound","itemtrash");
        GameObject.FindGameObjectWithTag("playerfigure").gameObject.SendMessage("walksound");
		southcamera.transform.GetChild(0).position = GameObject.FindGameObjectWithTag("playerspot").gameObject.transform.position;
		southcamera.transform.GetChild(0).gameObject.SendMessage("droped");
		southcamera.transform.GetChild(0).parent = transform.parent.gameObject.GetComponent<gamemanager>().localroad.transform;
		stage.removeChild(combineback);
		southarm(false);
		transform.parent.gameObject.SendMessage("southdroprequest");
		GameObject.FindGameObjectWithTag("playerspot").gameObject.SendMessage("setpoint",transform.parent.gameObject.GetComponent<gamemanager>().localroad);
		GameObject.FindGameObjectWithTag("playerfigure").gameObject.SendMessage("walksound");
		removeswf("combinearrow");
	}


	protected void dragfollowHandler(CEvent e){
		dragfollow();
	}
	/// <summary>
	/// Runs each frame during a drag. It keeps both markers at the mouse and records the slot under
	/// the pointer in dragingfinish. Inside a slot zone the combine marker shows; elsewhere the
	/// drop marker shows and the target is "trash".
	/// </summary>
	public void dragfollow(){
		drag_drop.x = stage.mouseX;
		drag_drop.y = stage.mouseY;
		drag_combine.x = stage.mouseX;
		drag_combine.y = stage.mouseY;
		//★조합이 가능한목록 : north to mider, north to south /  mider to south, mider to north   / south to north. south to mider 
		//★조합시 드랍하는 이펙트
		//      입고------- 순서대로   북위치:   1070 //중위치:   860 //남위치:   650 각각의  스케일은 1정도, 
		//   중입고       y= 200


		if (drag_drop.x>1070*per_x && drag_drop.y<200*per_y) {
			drag_combine.alpha = 1;
			drag_drop.alpha = 0;
			dragingfinish = "north";
		}else if (drag_drop.x>860*per_x && drag_drop.y<200*per_y) {
			drag_combine.alpha = 1;
			drag_drop.alpha = 0;
			dragingfinish = "mider";
		}else if (drag_drop.x>650*per_x && drag_drop.y<200*per_y) {
			drag_combine.alpha = 1;
			drag_drop.alpha = 0;
			dragingfinish = "south";
		}else {
			drag_combine.alpha = 0;
			drag_drop.alpha = 1;
			//★드랍할 위치가 무효화 이펙트
			dragingfinish = "trash";
		}
	}

 


	/// <summary>
	/// Resolves a drag on release. The same start and finish slot asks for details, a different
	/// slot tries a combine, and "trash" drops the item. All the cases are separate ifs, but each
	/// pair of strings matches at most one. Afterward the follow listeners are removed and all drag
	/// clips leave the stage.
	/// </summary>
	public void dragprocess(){
		Debug.Log("dragprocess : item_"+dragingitem.name+"  start:"+dragingstart+"  finish:"+dragingfinish);//확인용 코드 시작 - 끝

		//필터 버튼 지우기
		combinebackbtn.removeGameObjectEventListener(pumpkin.events.MouseEvent.MOUSE_UP,gameObject,"dragprocess");


		//세부정보 조회/인벤가로/오른쪽으로/왼쪽으로/보관함으로
		//north start ▶▶ north to detail / to south / to mider / to delete
		if (dragingstart=="north" && dragingfinish=="north") {
			northdetailrequest();
		}
		if(dragingstart=="north" && dragingfinish=="south"){
			combinemath(northcamera,southcamera);
		}
		if(dragingstart=="north" && dragingfinish=="mider"){
			combinemath(northcamera,midercamera);
		}
		if(dragingstart=="north" && dragingfinish=="trash"){
			northitemdrop();
		}

		//south start ▶▶ south to detail / to north / to mider / to delete
		if (dragingstart=="south" && dragingfinish=="north") {
			combinemath(southcamera,northcamera);
		}
		if(dragingstart=="south" && dragingfinish=="south"){
			southdetailrequest();
		}
		if(dragingstart=="south" && dragingfinish=="mider"){
			combinemath(southcamera,midercamera);
		}
		if(dragingstart=="south" && dragingfinish=="trash"){
			southitemdrop();
		}

		//mider start ▶▶ mider to detail / to north / to south / to delete
		if (dragingstart=="mider" && dragingfinish=="north") {
			combinemath(midercamera,northcamera);
		}
		if(dragingstart=="mider" && dragingfinish=="south"){
			combinemath(midercamera,southcamera);
		}
		if(dragingstart=="mider" && dragingfinish=="mider"){
			miderdetailrequest();
		}
		if(dragingstart=="mider" && dragingfinish=="trash"){
			mideritemdrop();
		}
		drag_drop.removeEventListener(CEvent.ENTER_FRAME, dragfollowHandler);
		drag_combine.removeEventListener(CEvent.ENTER_FRAME, dragfollowHandler);
		stage.removeChild(drag_drop);
		stage.removeChild(drag_combine);
		stage.removeChild(combineback);
		stage.removeChild(combinebackbtn);
	}
	/// <summary>
	/// Tears down a drag without resolving it; it is the same cleanup as the end of dragprocess.
	/// </summary>
	public void dragremove(){
		combinebackbtn.removeGameObjectEventListener(pumpkin.events.MouseEvent.MOUSE_UP,gameObject,"dragprocess");
		drag_drop.removeEventListener(CEvent.ENTER_FRAME, dragfollowHandler);
		drag_combine.removeEventListener(CEvent.ENTER_FRAME, dragfollowHandler);
		stage.removeChild(drag_drop);
		stage.removeChild(drag_combine);
		stage.removeChild(combineback);
		stage.removeChild(combinebackbtn);
	}

	/// <summary>
	/// Forwards to the parent and plays the detail sound; combinemath also reaches these methods
	/// through SendMessage on a built name.
	/// </summary>
	public void northdetailrequest(){
		transform.parent.gameObject.SendMessage("northdetailrequest");
		viewcamera.SendMessage("oneshotsound","itemdetail");
	}
	public void miderdetailrequest(){
		transform.parent.gameObject.SendMessage("miderdetailrequest");
		viewcamera.SendMessage("oneshotsound","itemdetail");
	}
	public void southdetailrequest(){
		transform.parent.gameObject.SendMessage("southdetailrequest");
		viewcamera.SendMessage("oneshotsound","itemdetail");
	}

	/// <summary>
	/// Shows the north item's details on its camera and adds the yesnoback panel. The animation is
	/// replayed from frame 1, because the panel was set to not loop in Start. A press on the panel
	/// calls detailclose.
	/// </summary>
	public void northdetailassent(){
		northcamera.SendMessage("viewdetail");
		yesnoback.addGameObjectEventListener(pumpkin.events.MouseEvent.MOUSE_DOWN, gameObject, "detailclose");
		stage.addChild(yesnoback);
		yesnoback.gotoAndPlay(1);
		
	}
	public void miderdetailassent(){
		midercamera.SendMessage("viewdetail");
		yesnoback.addGameObjectEventListener(pumpkin.events.MouseEvent.MOUSE_DOWN, gameObject, "detailclose");
		stage.addChild(yesnoback);
		yesnoback.gotoAndPlay(1);
	}
	public void southdetailassent(){
		southcamera.SendMessage("viewdetail");	
		yesnoback.addGameObjectEventListener(pumpkin.events.MouseEvent.MOUSE_DOWN, gameObject, "detailclose");
		stage.addChild(yesnoback);
		yesnoback.gotoAndPlay(1);
	}
	/// <summary>
	/// Closes details for all three cameras, whichever one opened them. It also removes the
	/// listener from the panel and takes the panel off the stage.
	/// </summary>
	public void detailclose(){
		transform.parent.gameObject.SendMessage("detailcloserequest");
		northcamera.SendMessage("closedetail");
		midercamera.SendMessage("closedetail");
		southcamera.SendMessage("closedetail");
		yesnoback.removeGameObjectEventListener(pumpkin.events.MouseEvent.MOUSE_DOWN, gameObject,"detailclose");
		yesnoback.removeGameObjectEventListener(pumpkin.events.MouseEvent.MOUSE_DOWN, gameObject,"miderdetailclose");
		yesnoback.removeGameObjectEventListener(pumpkin.events.MouseEvent.MOUSE_DOWN, gameObject,"southdetailclose");
		stage.removeChild(yesnoback);
	}

	/// <summary>
	/// Removes a stage child by name only when one exists, so callers can use it for clips that may
	/// be absent.
	/// </summary>
	public void removeswf(String namae){
		if (stage.getChildByName(namae) != null) {
			stage.removeChild(stage.getChildByName(namae));
		}
	}

	/// <summary>
	/// Resyncs the visuals with the real state. Every camera with no child gets its unarmed frame
	/// back, and then the combine arrow is recomputed.
	/// </summary>
	public void armedfresh() {
		if (northcamera.transform.childCount == 0) {
			northarm(false);
		}
		if (midercamera.transform.childCount == 0) {
			miderarm(false);
		}
		if (southcamera.transform.childCount == 0) {
			southarm(false);
		}
		CombineArrowMath();
	}

	/// <summary>
	/// Tries to combine the item in startcamera with the one in targetcamera. An empty target only
	/// notifies the parent. With one item on each side, both must report the same combineobject,
	/// and that value must not be empty. The result object is named "spot_geti_" plus that value
	/// under the "sourceready" object. Both inputs are parked there, and the result is kept through
	/// keepitem. Any other pair of items gives the fail request and sound.
	/// </summary>
	public void combinemath(GameObject startcamera, GameObject targetcamera){
		if (targetcamera.transform.childCount==0) {
			transform.parent.gameObject.SendMessage("combinenothingrequest");
		}
		if(startcamera.transform.childCount==1 && targetcamera.transform.childCount==1){
			if (startcamera.transform.GetChild(0).gameObject.GetComponent<spot_geticommon>().combineobject 
				== targetcamera.transform.GetChild(0).gameObject.GetComponent<spot_geticommon>().combineobject &&
				startcamera.transform.GetChild(0).gameObject.GetComponent<spot_geticommon>().combineobject!= String.Empty) {
				Debug.Log("combine success name is : "	+startcamera.transform.GetChild(0).gameObject.GetComponent<spot_geticommon>().combineobject);
				GameObject resultspot = (GameObject.FindGameObjectWithTag("sourceready").transform.FindChild("spot_geti_"+startcamera.transform.GetChild(0).gameObject.GetComponent<spot_geticommon>().combineobject)).gameObject;
				itemremove(startcamera);
				itemremove(targetcamera);
				keepitem(resultspot);
				viewcamera.SendMessage("oneshotsound","success_numl");
				// After keepitem, resultspot is parented to a camera named north, mider or south,
				// so this calls e.g. northdetailrequest on this object and opens the new item's
				// details.
				transform.gameObject.SendMessage(resultspot.transform.parent.gameObject.name.Substring(0,5)+"detailrequest");
			}else{
				Debug.Log ("emptyitem");
				transform.parent.gameObject.SendMessage("combinefalserequest");
				viewcamera.SendMessage("oneshotsound","click_back");
			}
		}
			
	}
	/// <summary>
	/// Empties the slot whose camera name starts with north, mider or south. It unarms the slot,
	/// notifies the parent, and moves the held item to the "sourceready" object as its parent. The
	/// camera must still hold an item, because GetChild(0) is used.
	/// </summary>
	public void itemremove(GameObject recamera){
		stage.removeChild(combineback);
			Debug.Log(recamera.name.Substring(0,5));
		if (recamera.name.Substring(0,5)=="north") {
			northarm(false);
			transform.parent.gameObject.SendMessage("northdroprequest");
		}
		if (recamera.name.Substring(0,5)=="mider") {
			miderarm(false);
			transform.parent.gameObject.SendMessage("miderdroprequest");
		}
		if (recamera.name.Substring(0,5)=="south") {
			southarm(false);
			transform.parent.gameObject.SendMessage("southdroprequest");
		}
		recamera.transform.GetChild(0).transform.position = GameObject.FindGameObjectWithTag("sourceready").transform.position;
		recamera.transform.GetChild(0).transform.parent = GameObject.FindGameObjectWithTag("sourceready").transform;
		playerspot.SendMessage("setpoint",transform.parent.gameObject.GetComponent<gamemanager>().localroad);	
	}

	/// <summary>
	/// Removes a used item by its GameObject name from every slot that holds it, so more than one
	/// slot can be cleared. Slots with no child are skipped before GetChild is read. The player
	/// spot is reset to localroad even when nothing matched.
	/// </summary>
	public void useiremove(String namae){
		if (northcamera.transform.childCount>0 && northcamera.transform.GetChild(0).gameObject.name == namae) {			
			northarm(false);
			transform.parent.gameObject.SendMessage("northdroprequest");
			northcamera.transform.GetChild(0).transform.position = GameObject.FindGameObjectWithTag("sourceready").transform.position;
			northcamera.transform.GetChild(0).transform.parent = GameObject.FindGameObjectWithTag("sourceready").transform;
		}
		if (midercamera.transform.childCount>0 && midercamera.transform.GetChild(0).gameObject.name == namae) {			
			miderarm(false);
			transform.parent.gameObject.SendMessage("miderdroprequest");
			midercamera.transform.GetChild(0).transform.position = GameObject.FindGameObjectWithTag("sourceready").transform.position;
			midercamera.transform.GetChild(0).transform.parent = GameObject.FindGameObjectWithTag("sourceready").transform;
		}
		if (southcamera.transform.childCount>0 && southcamera.transform.GetChild(0).gameObject.name == namae) {			
			southarm(false);
			transform.parent.gameObject.SendMessage("southdroprequest");
			southcamera.transform.GetChild(0).transform.position = GameObject.FindGameObjectWithTag("sourceready").transform.position;
			southcamera.transform.GetChild(0).transform.parent = GameObject.FindGameObjectWithTag("sourceready").transform;
		}
		playerspot.SendMessage("setpoint",transform.parent.gameObject.GetComponent<gamemanager>().localroad);

	}


	/// <summary>
	/// Rebuilds the hint arrow on every call. The arrow appears only when the difficulty preference
	/// is 0, the north and south slots each hold one item, and both items share a non-empty
	/// combineobject. The mider slot is not checked.
	/// </summary>
	public void CombineArrowMath () {
		removeswf("combinearrow");
		if ((northcamera.transform.childCount == 1 && southcamera.transform.childCount == 1 ) && PlayerPrefs.GetInt("difficult")==0) {
			if (northcamera.transform.GetChild(0).gameObject.GetComponent<spot_geticommon>().combineobject 
			== southcamera.transform.GetChild(0).gameObject.GetComponent<spot_geticommon>().combineobject &&
			southcamera.transform.GetChild(0).gameObject.GetComponent<spot_geticommon>().combineobject != String.Empty) {
				combinearrow = new MovieClip("Flashs/itemcircle.swf:"+"combinearrow");
				// The arrow ignores the mouse, so it does not block presses on the slots beneath
				// it.
				combinearrow.y = 220*per_y;
				combinearrow.mouseEnabled = false;
				combinearrow.buttonMode = false;
				combinearrow.name = "combinearrow";
				combinearrow.addEventListener(pumpkin.events.CEvent.ENTER_FRAME, (CEvent e) => northdelete());	
				itemswfinit(combinearrow);
			}else{
				removeswf("combinearrow");
			}
		}else{
			removeswf("combinearrow");
		}
	}



	/// <summary>
	/// A press on the unarmed north frame records "NT" as the newest of the last 15 presses. Index
	/// 0 is the newest press; each older entry moves one place up, and the entry at index 14 is
	/// dropped. The new array is built in temparray and then copied back. For example, [MT, MT,
	/// ...] becomes [NT, MT, ...].
	/// </summary>
	public void northtouch(){
		Debug.Log("NT");
		easterlocal = "NT";		
		for (int i = 0; i < localarray.Length; i++) {
			if (i == 0) {
				temparray[0]=easterlocal;
			}else if(i != 15){
				temparray[i] = localarray[i-1];
			}
		}
		for (int i = 0; i < temparray.Length; i++) {
			localarray[i] = temparray[i];
		}
		easterjudge();
	}
	/// <summary>
	/// Same history update as northtouch, recording "ST" for the unarmed south frame.
	/// </summary>
	public void southtouch(){
		Debug.Log("ST");
		easterlocal = "ST";
		for (int i = 0; i < localarray.Length; i++) {
			if (i == 0) {
				temparray[0]=easterlocal;
			}else if(i != 15){
				temparray[i] = localarray[i-1];
			}
		}
		for (int i = 0; i < temparray.Length; i++) {
			localarray[i] = temparray[i];
		}
		easterjudge();
	}
	/// <summary>
	/// Same history update as northtouch, recording "MT" for the unarmed mider frame.
	/// </summary>
	public void midertouch(){
		Debug.Log("MT");
		easterlocal = "MT";
		for (int i = 0; i < localarray.Length; i++) {
			if (i == 0) {
				temparray[0]=easterlocal;
			}else if(i != 15){
				temparray[i] = localarray[i-1];
			}
		}
		for (int i = 0; i < temparray.Length; i++) {
			localarray[i] = temparray[i];
		}
		easterjudge();
	}
	public int easternumber;
	public string easterlocal;
	/// <summary>
	/// Both history arrays start as 15 "MT" entries, so localarray always holds exactly 15 presses.
	/// </summary>
	public string[] temparray = {"MT","MT","MT","MT","MT","MT","MT","MT","MT","MT","MT","MT","MT","MT","MT",};
	public string[] localarray = {"MT","MT","MT","MT","MT","MT","MT","MT","MT","MT","MT","MT","MT","MT","MT",};
	/// <summary>
	/// Compared element by element with localarray, and index 0 is the newest press. The sequence
	/// of presses therefore matches when read from the last entry back to the first.
	/// </summary>
	public string[] correctarray = {"NT","MT","ST","NT","MT","ST","ST","MT","NT","NT","MT","ST","NT","MT","ST",};

	/// <summary>
	/// After every press on an unarmed slot, enables devgui when the last 15 presses equal
	/// correctarray in order.
	/// </summary>
	public void easterjudge() {
		if (localarray.SequenceEqual(correctarray)) {
			Debug.Log("Esater Success!!");
			Debug.Log("Esater Success!!");
			Debug.Log("Esater Success!!");
			Debug.Log("Esater Success!!");
			devgui.active = true;
		}
	}

}
