/*
 * Acts as the central game-state controller for the player and the on-screen UI. It holds a
 * playerstate string, three stress gauges (tension, mension and rension) with their limits, and
 * the player's hp. Public request methods, many of them reached through SendMessage, set
 * playerstate and forward matching messages to the player figure, the view camera and the UI
 * children. flashhide and flashshow are the shared pair that hide or restore the normal HUD, and
 * nearly every state change calls one of them. Tries and moves run as coroutines that tick
 * progress every 0.1 s and then call trysuccess or movesuccess, while a gauge past its limit
 * spawns jacks that can push the player into strugglego.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class gamemanager : MonoBehaviour
{
	private GameObject sensor; //센서 조인스틱
	private GameObject joystick; //조이스틱

	private GameObject swipepad; //스와이프
	private GameObject ui_hand; //손 미니게임
	private GameObject ui_foot;  //발 미니게임
	private GameObject ui_struggle; //위기 미니게임
	
	private GameObject ui_screen; //다른 캠이비추는 지역이 음영지게 만드는 캠

	private GameObject ui_item; //아이템 관련
	private GameObject ui_smi; //스미
	private GameObject ui_save; // 세이브 메뉴

	private GameObject viewcamera; //뷰카메라
	/// <summary>
	/// A plain string state machine. The values assigned in this class are freeact, try, move,
	/// drag, detail, puzzle, save, cinema, arrow, repeat, surprise and escape. The guards compare
	/// against these exact literals, so a misspelt value matches no branch.
	/// </summary>
	public string playerstate; //플레이어 상태(조작가능상황, 움직이는 중 등)

	private GameObject playerfigure; //플레이어 피겨
	private GameObject playerspot; //플레이어 스팟
	
	public GameObject myspot = null; //내가 위치한 스팟(퀘스트 실행 가능 여부는 바이가 가짐) 플레이어 시작/미션클리어시 null
	/// <summary>
	/// Set by moverequest and read by movesuccess to find the destination. movestoprequest clears
	/// it.
	/// </summary>
	public GameObject mypath = null; //내가 선택한 패스

	/// <summary>
	/// Cancellation flag for the running try or move coroutine. Each start sets it true and the
	/// stop requests clear it, which makes the 0.1 s loops break on their next tick.
	/// </summary>
	private bool trybool;

	/// <summary>
	/// Holds the last loop index of the active try or move coroutine, from 0 to 49. The stop
	/// requests use progress &gt; 3 to decide whether an active jack counts as evaded.
	/// </summary>
	private float progress;
	/// <summary>
	/// Set in movesuccess to the parent of the path target. run reads its name from character 5
	/// onward to tell outdoor rooms apart.
	/// </summary>
	public GameObject localroad;//위치한 방
	private GameObject littlegirl;//귀신1
	private GameObject eunjin;//은진이
	private GameObject pianist;//피아니스트
	/// <summary>
	/// Defaults to eunjin in Start and is replaced by each strugglego. struggleoff and gameover act
	/// on it.
	/// </summary>
	private GameObject localwraith;//마주친 귀신
	private GameObject struggle1cam;//위기극복1의 귀신 캠

	public float myhp;
	
	private GameObject playerface; //플레이어 표정
	
	/// <summary>
	/// Goes up by one on each usei success and through wpsup. It speeds up jacks: at workprocess 5
	/// the item jack animation runs at 1.3× and each jack tick waits 0.104 s instead of 0.114 s.
	/// </summary>
	public float workprocess; //내가 진행하고 있는 퀘스트의 진행도(쉬움 0.3-  보통 0.6- 어려움 1+)
	
	/// <summary>
	/// Set true whenever an item, path or heri jack appears, and cleared on success, on a stop, or
	/// when the jack loop ends. When it is true and progress &gt; 3, the stop handlers play the
	/// evade animation instead of the normal stop.
	/// </summary>
	private bool jackbool; //게이지속도증가여부
	private bool appearbool; //어피어여부
	
	private int jackmax; //잭나올확률
	private GameObject[] jacks; //잭어피어체크
	/// <summary>
	/// Filled from the same jacks tag in the stop requests, so each live jack gets a terminate
	/// message.
	/// </summary>
	private GameObject[] hands; //잭어피어체크
	
	private float[] appearprocess;//어피어체크
	
	
	/// <summary>
	/// Stored by pauseset and passed to both the player figure and the wraith when strugglego
	/// starts.
	/// </summary>
	private string direction = "front"; //위기극복시 보는 박향
	//AAA게이지
	public float tension; //긴장감
	public float mension; //멘탈
	public float rension; //휴식도
	
	/// <summary>
	/// All comparisons against these limits are strictly greater-than, so a gauge sitting exactly
	/// at 3000 triggers nothing.
	/// </summary>
	public float tensionlimit = 3000; //긴장감
	public float mensionlimit = 3000;//멘탈
	public float rensionlimit = 3000;//휴식도
	
	//AAA게이지증다량
	public float[] tensionstress;
	/// <summary>
	/// Index 0 is added when a moverequest finishes, index 1 on movesuccess and index 2 on each run
	/// call, each multiplied by the difficult preference.
	/// </summary>
	public float[] mensionstress;
	/// <summary>
	/// Only index 0 is read here, by idleinit, walk and rest, and each time it is multiplied by
	/// difficult.
	/// </summary>
	public float[] rensionstress;
	
	/// <summary>
	/// Negative amounts that pull a gauge back down. tensionwraith[0] is applied when an item jack
	/// spawns, and tensionwraith[2] when a jack is evaded during a try.
	/// </summary>
	public float[] tensionwraith;
	/// <summary>
	/// This array has four entries. mensionwraith[0] is applied when a path jack is evaded and in
	/// roadjackvisible, and mensionwraith[3] after run spawns a road jack.
	/// </summary>
	public float[] mensionwraith;
	/// <summary>
	/// rensionwraith[0] is added whenever rension is over its limit and a rest jack is requested.
	/// With the defaults, 3010 drops to 2010.
	/// </summary>
	public float[] rensionwraith;
	
	/// <summary>
	/// Unity calls this once before the first Update. Every cached reference used by the request
	/// methods is resolved here, and each FindChild and tag lookup expects that exact child name or
	/// tag to exist.
	/// </summary>
	public virtual void Start()
	{
		//AAA게이지 증감량 설정
		tensionstress = new float[3] { 20,50,150 };
		mensionstress = new float[3] { 20,100,5 };
		rensionstress = new float[3] { 10,20,20 };
		
		tensionwraith = new float[3] { -1000,-3000,-2000 };
		mensionwraith = new float[4] { -1000,-4000,-2500,-300 };
		rensionwraith = new float[3] { -1000,-3000,-2000 };
		
		appearprocess = new float[3] { 0,33,50 };
		
		// walk and run drain hp only while it is above 5, and rest adds only while it is below
		// 110. A single step can therefore cross those bounds: a run at 7 gives 4, and a rest at
		// 109 gives 124.
		myhp = 35;
		jackmax = 2000;
		
		workprocess = 0f;
		
		//UI 잡기
		playerstate = "freeact";
		// The sensor is a child of the hand panel, not of this object, so the path goes through
		// ui_hand.
		sensor = transform.FindChild("ui_hand").FindChild("sensor").gameObject;
		ui_item = transform.FindChild("ui_item").gameObject;
		swipepad = transform.FindChild("swipepad").gameObject;
		ui_struggle = transform.FindChild("ui_struggle").gameObject;
		ui_screen = transform.FindChild("ui_screen").gameObject;
		ui_hand = transform.FindChild("ui_hand").gameObject;
		ui_foot = transform.FindChild("ui_foot").gameObject;
		ui_smi = transform.FindChild("ui_smi").gameObject;
		ui_save = transform.FindChild("ui_save").gameObject;
		// Resolved before figureset runs, because figureset toggles the joystick and passes it the
		// new figure.
		joystick = ui_foot.transform.FindChild("joystick").gameObject;
		
		  // 각종 상태 불러오기
  		playerspot = GameObject.FindGameObjectWithTag("playerspot").transform.gameObject;
  		// Restores a saved costume number, or uses costume 1 when none is saved. figureset writes
  		// the choice back to PlayerPrefs either way.
  		if (PlayerPrefs.HasKey("currentcostume") == true) figureset(PlayerPrefs.GetInt("currentcostume"));
	    else figureset(1);
  		
  		// 그냥 초기화
  		if (PlayerPrefs.HasKey("clearnumber") != true) PlayerPrefs.SetInt("clearnumber", 0);
  		
		
		//뷰카메라
		viewcamera = GameObject.FindGameObjectWithTag("viewcamera").gameObject;
		struggle1cam = GameObject.FindGameObjectWithTag("struggle1cam").gameObject;
		viewcamera.SendMessage("indoorbool",false);
		
		//잡기
		playerfigure = GameObject.FindGameObjectWithTag("playerfigure").gameObject;
		
		littlegirl = GameObject.FindGameObjectWithTag("littlegirl").gameObject;
		eunjin = GameObject.FindGameObjectWithTag("eunjin").gameObject;
		pianist = GameObject.FindGameObjectWithTag("pianist").gameObject;
		
		playerface = GameObject.FindGameObjectWithTag("playerface").gameObject;
		
		// A placeholder wraith, so struggleoff and gameover have a target before the first
		// struggle.
		localwraith = eunjin;
		
		// Needed because figureset leaves the joystick inactive.
		joystick.SetActive(true);
	}

/// <summary>
/// Runs when the start button is pressed on a try spot. Tension rises by tensionstress[0] on every
/// call, even when the spot does not match. The spot kind is read from characters 5 to 8 of the
/// spot's name: geti, usei, view, bloc or numl.
/// </summary>
public virtual IEnumerator tryrequest(GameObject targetspot) //트라이 스팟에서 스타트버튼 누를시
	{
			tensionup(Mathf.Round(tensionstress[0]));
		// Proceeds only when the hand UI's current spot is the same object as the requested one.
		if (ui_hand.gameObject.GetComponent<uicamera_handcircle>().localspot == targetspot) //퀘스트의 이름이 맞을 때
		   {
				// A geti spot is refused with the item-full message only when all three item slots
				// (north, mider and south) already hold a child.
				if(targetspot.name.Substring(5, 4)== "geti" && (ui_item.transform.FindChild("north").transform.childCount != 0 && ui_item.transform.FindChild("mider").transform.childCount != 0 && ui_item.transform.FindChild("south").transform.childCount != 0)) //geti이고 아이템목록가득일때
				{
					ui_smi.SendMessage("oneshotsmi", "itemfull");
				}
				else{
						playerstate = "try"; //player상태변경
						trybool = true;
						 // Hidden for the whole try. The stop requests turn it back on.
						 ui_save.camera.enabled = false;
						 
						playerfigure.SendMessage("trystartassent", targetspot); //playerfigure에 playerstate에 따른  동작 전달
						viewcamera.SendMessage("trystartassent", targetspot); //트라이동안 움직이면 안되는 뷰카메라 초기상태 고정
						ui_hand.SendMessage("trystartassent", targetspot); //손 미니게임 터치동작 초기화
						
						 	// flashhide switches the whole HUD off. The lines below then re-enable
						 	// just the hand panel and the sensor for the minigame.
						 	flashhide();
							ui_hand.camera.enabled = true;
							ui_hand.GetComponent<uicamera_handcircle>().enabled = true; //손미니게임 실행중
							ui_hand.GetComponent<MovieClipOverlayCameraBehaviour>().enabled = true;
							sensor.camera.enabled = true;
							
							myspot = targetspot;

					 	// The loop index must pass this limit to succeed. A geti spot succeeds at
					 	// i = 24 (about 2.4 s), a usei spot at i = 36 (about 3.6 s), and any other
					 	// spot at i = 25.
					 	float progresslimit;
						if(targetspot.name.Substring(5, 4)== "geti"){
							progresslimit = 23;
							// The item jack starts only when tension is strictly above
							// tensionlimit, and it runs alongside the progress loop.
							if(tension > tensionlimit){
								StartCoroutine(itemjackappear(targetspot));
							}
						}
						else if(targetspot.name.Substring(5, 4)== "usei"){
							progresslimit = 35;
						}
						else{
							progresslimit = 24;
						}
						
					 	 // At most 50 ticks of 0.1 s. Because every limit is below 49, the try
					 	 // succeeds before the loop ends unless it is cancelled or playerstate
					 	 // changes.
					 	 for (var i = 0; i < 50; i += 1) //손 미니게임 진행
						 {
						    yield return new WaitForSeconds(0.1f);
						    
						    progress = i; //i를 progress에 전달(미니게임 진행)
						    
						    if(trybool == false) //try취소시 루프 종료
						    {
						    	break;
						    }
						    
						    // Playerstate must still be try. If a struggle or another request has
						    // changed it, the loop ticks on without succeeding until it ends or is
						    // cancelled.
						    if(progress > progresslimit && playerstate == "try") //progress가 성공조건 도달시 성공시퀀스 진행
						    {
						    	StartCoroutine(trysuccess()); //트라이성공시 동작
						    	break;
						    }
						}
					}
			}
	}

/// <summary>
/// Cancels a try and brings back the free HUD. In puzzle state only the jack cleanup, the cancel
/// flag and the rest check run, so the puzzle keeps its screen.
/// </summary>
public virtual void trystoprequest() //퀘스트 종료시 백그라운드 상태로
	{
		//백그라운드 상태로 초기화
		hands = GameObject.FindGameObjectsWithTag("jacks");
		for (var h = 0; h < hands.Length; h++) {
			hands[h].SendMessage("terminate");
		}
		
		trybool = false;
		if(playerstate != "puzzle"){
			playerstate = "freeact";
			ui_save.camera.enabled = true;
			
			// A jack was active and the try had passed tick 3. The figure plays its evade and
			// tension changes by tensionwraith[2], which is not scaled by difficulty.
			if(jackbool == true && progress > 3){
			playerfigure.SendMessage("jackevade");
			tensionup(tensionwraith[2]);
		}else{
			playerfigure.SendMessage("trystopassent");
		}
			viewcamera.SendMessage("trystopassent");
			ui_hand.SendMessage("trystopassent");
			ui_smi.SendMessage("trystopassent");
			// flashshow sets freeact again, switches the save camera back off and reactivates the
			// joystick.
			flashshow();
			
			// A usei spot is told to stop before the reference is dropped.
			if(myspot != null){
				if(myspot.name.Substring(5, 4)== "usei"){
					myspot.SendMessage("useistop");
				}
				myspot = null;
			}
		}
		// Runs regardless of state. For example, rension 3020 becomes 2020 and the player spot is
		// asked to create a rest jack.
		if(rension > rensionlimit){
			rension += rensionwraith[0];
			playerspot.SendMessage("restjackcreat");
		}
		
	}
	
/// <summary>
/// Does the same teardown as trystoprequest, but without tension relief on evade and without the
/// rest check. It reads myspot without a null test, so a spot must be set.
/// </summary>
public virtual void successstoprequest() //퀘스트 종료시 백그라운드 상태로
	{
		//백그라운드 상태로 초기화
		hands = GameObject.FindGameObjectsWithTag("jacks");
		for (var h = 0; h < hands.Length; h++) {
			hands[h].SendMessage("terminate");
		}
		
		trybool = false;
		
		if(playerstate != "puzzle"){
			playerstate = "freeact";
			ui_save.camera.enabled = true;
			if(jackbool == true && progress > 3){
			playerfigure.SendMessage("jackevade");
		}
		else{
			playerfigure.SendMessage("trystopassent");
		}
		
		viewcamera.SendMessage("trystopassent");
		ui_hand.SendMessage("trystopassent");
		ui_smi.SendMessage("trystopassent");
		flashshow();
		
		if(myspot.name.Substring(5, 4)== "usei"){
			myspot.SendMessage("useistop");
		}
			
			myspot = null;	
		}
		
		
		
		// Cleared here after the evade check, even in puzzle state.
		jackbool = false;
	}

/// <summary>
/// Started from tryrequest once progress passes the spot's limit. The jack flag is cleared first so
/// a later stop does not count an evade. Tension then rises by Round(tensionstress[1]) × difficult,
/// for example 50 × 2 = 100.
/// </summary>
public virtual IEnumerator trysuccess() //게이지가 지정구간에 도달시
	{
		jackbool = false; //트라이성공시 방해물이 나왔더라도 false로 변환
		tensionup(Mathf.Round(tensionstress[1])*PlayerPrefs.GetInt("difficult"));

		ui_hand.SendMessage("spotfard",myspot); //마지막 동작일 경우 화살표 이미지가 내려감
		playerfigure.transform.parent.gameObject.GetComponent<at>().nearitem = null; //퀘스트 성취했다면 근처아이템 리셋
		transform.FindChild("ui_hand").SendMessage("movesuccessbefore"); //성공유무와 관계없이 무조건 실행
		playerstate = "freeact"; // 성공 했다면 playerstate 초기화
		
		
		// The sound name is built from the spot kind, for example success_geti.
		viewcamera.SendMessage("oneshotsound","success_"+myspot.name.Substring(5, 4)); //quest이름에 따른 사운드 송출
		
		if(myspot != null){
			// For view and bloc spots, each child whose name begins with surp is sent success.
			if(myspot.name.Substring(5, 4)== "view" || myspot.name.Substring(5, 4)== "bloc"){
	   				for(int k = 0;k< myspot.transform.GetChildCount();k++)
   					{
   						if(myspot.transform.GetChild(k).gameObject.name.Substring(0,4) == "surp"){ //surp 자식이 spot안에서 감지되면 성공코드 송출
   							myspot.transform.GetChild(k).gameObject.SendMessage("success");
   						}
   					}
		   }
		}
		
		
		// puzzlego sets puzzle state, so later trystoprequest calls leave the HUD hidden.
		if(myspot.name.Substring(5, 4)== "numl"){
			puzzlego(myspot);
		}
		
		
		// Each completed usei spot adds one to workprocess, which makes later jacks faster.
		if(myspot.name.Substring(5, 4)== "usei")
		{
			myspot.SendMessage("useisuccess");
			playerfigure.animation.CrossFade("idle");
			
			viewcamera.SendMessage("useisuccess");
			
			workprocess +=1;
		}
		
		ui_smi.SendMessage("trysuccessassent",myspot.name);
		
		// A geti spot stores its item and then tears down the try. The yield null delays the walk
		// sound by one frame.
		if(myspot.name.Substring(5, 4)== "geti"){
			ui_hand.SendMessage("spotfard",myspot);
			ui_item.SendMessage("keepitem",myspot);//아이템을 얻는 퀘스트 성공시 저장을 하도록 전달
			trystoprequest();
			yield return null;
			playerfigure.SendMessage("walksound");
		}
		
	}

/// <summary>
/// Runs when a path is clicked. The path is always sent pathing. The mension increment at the end
/// runs after the whole loop (up to about 5 s), or at once when the path does not match or the jack
/// branch is taken.
/// </summary>
public virtual IEnumerator moverequest(GameObject targetpath) //찾기모드에서 통로 클릭시
	{
		targetpath.SendMessage("pathing");
		
		if(ui_foot.gameObject.GetComponent<uicamera_footcircle>().localpath == targetpath){
			playerstate = "move"; //try 오브젝트 더블클릭하면 꼭 실행
			trybool = true;
			
			playerfigure.SendMessage("movestartassent",targetpath);
			viewcamera.SendMessage("movestartassent",targetpath); //뷰카메라가 트라이중에 움직이면 안되게 설정
			ui_foot.SendMessage("movestartassent",targetpath); //발카메라 초기화 >> 퀘시 더블클릭 할때 경로선택 카메라 초기화
			
			flashhide();
				ui_foot.camera.enabled = true;
				ui_foot.GetComponent<uicamera_footcircle>().enabled = true;
				ui_foot.GetComponent<MovieClipOverlayCameraBehaviour>().enabled = true;
				
			mypath = targetpath;
			
			// Applies when mension is within 100 of its limit (for example 2950 against 3000) and
			// characters 5 to 7 of the path name read int. A path jack then replaces the progress
			// loop, so this request cannot succeed.
			if(mension + 100 > mensionlimit && targetpath.name.Substring(5, 3)== "int"){
				StartCoroutine(pathjackappear(targetpath));
			}else{
			
			 	 for (var i = 0; i < 50; i += 1)
				 {
				    yield return new WaitForSeconds(0.1f);
				    
				    progress = i; //i를 progress에 전달(미니게임 진행)
				    
				    if(trybool == false) //try취소시 루프 종료
				    {
				    	break;
				    }
				    
				    // Succeeds at i = 25, about 2.5 s. freeact is also accepted here.
				    if(progress > 24 && (playerstate == "move" ||playerstate == "freeact"))//progress가 성공조건 도달시
				    {
				    	ui_foot.SendMessage("pathfard",mypath);
				   		movesuccess();
				   		
				   		Debug.Log("move progress sucess said : " + progress);
				    	break;
				    }
				}
			}
		}
		mensionup(mensionstress[0]*PlayerPrefs.GetInt("difficult"));
	}

/// <summary>
/// Unlike trystoprequest, this always restores the HUD. An evade costs mensionwraith[0] ×
/// difficult, for example -1000 × 2 = -2000.
/// </summary>
public virtual void movestoprequest() //퀘스트 종료시 백그라운드 상태로
	{
		playerstate = "freeact";
		trybool = false;
		
		flashshow();
		Debug.Log(jackbool + "  " + progress);
		if(jackbool == true && progress > 3){
			playerfigure.SendMessage("jackevade");
			mensionup(mensionwraith[0]*PlayerPrefs.GetInt("difficult"));
		}
		else{
			playerfigure.SendMessage("movestopassent");
		}
	
		viewcamera.SendMessage("movestopassent");
		ui_foot.SendMessage("movestopassent");
		ui_screen.SendMessage("eunjindelete");
		
		mypath = null;
		jackbool = false;
		
		if(rension > rensionlimit){
			rension += rensionwraith[0];
			playerspot.SendMessage("restjackcreat");
		}
	}
	
/// <summary>
/// Moves the player into the next room: the room is the parent of the path target, and the player
/// spot snaps to that target's _pathmark child. mension rises by Round(100 × difficult).
/// </summary>
public virtual void movesuccess() //게이지가 지정구간에 도달시
	{	
		mensionup(Mathf.Round(mensionstress[1]*PlayerPrefs.GetInt("difficult")));
		
		transform.FindChild("ui_foot").SendMessage("movesuccessbefore"); //성공유무와 관계없이 무조건 실행
		transform.FindChild("ui_hand").SendMessage("movesuccessbefore");
		playerstate = "freeact"; // 성공 했다면 playerstate 초기화
		
		localroad = mypath.GetComponent<path_commonstate>().pathtarget.transform.parent.gameObject;
		
		playerspot.transform.position = mypath.GetComponent<path_commonstate>().pathtarget.transform.FindChild("_pathmark").transform.position;
		playerspot.SendMessage("setpoint",localroad);
		
		playerfigure.transform.parent.gameObject.GetComponent<at>().nearitem = null; //퀘스트 성취했다면 근처아이템 리셋
		playerfigure.transform.parent.gameObject.GetComponent<at>().nearpath = null; //퀘스트 성취했다면 근처아이템 리셋
		// Called only after mypath has been read, because movestoprequest sets it to null.
		movestoprequest();
		
		// Sent after the stop, so the cameras recompute from the new position.
		viewcamera.SendMessage("distancechange");
		ui_screen.SendMessage("distancechange");
	}
	
/// <summary>
/// The three drag starts differ only in the slot message they send. Each sets drag state and leaves
/// only the item panel active.
/// </summary>
public virtual void northdragstartrequest(){
		ui_item.SendMessage("northdragstartassent");
		playerstate = "drag";
		flashhide();
				ui_item.camera.enabled = true;
				ui_item.GetComponent<uicamera_item>().enabled = true;
				ui_item.GetComponent<MovieClipOverlayCameraBehaviour>().enabled = true;
	}
public virtual void miderdragstartrequest(){
 		playerstate = "drag";
 		ui_item.SendMessage("miderdragstartassent");
 		flashhide();
				ui_item.camera.enabled = true;
				ui_item.GetComponent<uicamera_item>().enabled = true;
				ui_item.GetComponent<MovieClipOverlayCameraBehaviour>().enabled = true;
	}
public virtual void southdragstartrequest(){
 		playerstate = "drag";
 		ui_item.SendMessage("southdragstartassent");
 		flashhide();
				ui_item.camera.enabled = true;
				ui_item.GetComponent<uicamera_item>().enabled = true;
				ui_item.GetComponent<MovieClipOverlayCameraBehaviour>().enabled = true;
	}
	
/// <summary>
/// flashshow already sets freeact, so the assignment repeats that.
/// </summary>
public virtual void northdroprequest(){
			flashshow();
			playerstate = "freeact";
	}
public virtual void miderdroprequest(){
			flashshow();
			playerstate = "freeact";
	}
public virtual void southdroprequest(){
			flashshow();
			playerstate = "freeact";
	}
	
/// <summary>
/// Opens one slot's detail view. Only the item panel and that slot's container camera stay on.
/// </summary>
public virtual void northdetailrequest(){
		ui_item.SendMessage("northdetailassent");
	    flashhide();
		playerstate = "detail";
		ui_item.camera.enabled = true;
		ui_item.GetComponent<uicamera_item>().enabled = true;
		ui_item.GetComponent<MovieClipOverlayCameraBehaviour>().enabled = true;
		ui_item.transform.FindChild("north").camera.enabled = true;
	}
public virtual void miderdetailrequest(){
		ui_item.SendMessage("miderdetailassent");
	    flashhide();
		playerstate = "detail";
		ui_item.camera.enabled = true;
		ui_item.GetComponent<uicamera_item>().enabled = true;
		ui_item.GetComponent<MovieClipOverlayCameraBehaviour>().enabled = true;
		ui_item.transform.FindChild("mider").camera.enabled = true;
	}
public virtual void southdetailrequest(){
		ui_item.SendMessage("southdetailassent");
	    flashhide();
		playerstate = "detail";
		ui_item.camera.enabled = true;
		ui_item.GetComponent<uicamera_item>().enabled = true;
		ui_item.GetComponent<MovieClipOverlayCameraBehaviour>().enabled = true;
		ui_item.transform.FindChild("south").camera.enabled = true;
	}
public virtual void detailcloserequest(){
			flashshow();
			playerstate = "freeact";
	}
	
	
/// <summary>
/// Takes effect at the next strugglego.
/// </summary>
public virtual void pauseset(string takedir){ //위기시 보는 방향 제시
	
		direction = takedir;
}
	
/// <summary>
/// Starts a struggle unless one is running or the player is escaping or in a surprise. It first
/// unwinds the current state, then picks arrow or repeat with equal odds. The gauge tied to the
/// wraith's name is reset even when the guard blocks the struggle.
/// </summary>
public virtual void strugglego(GameObject figure){ //위기시 무엇을 보는 지 제시
		if(playerstate != "repeat" &&playerstate != "arrow" && playerstate != "escape" && playerstate != "surprise"){ //surprise 중일 때는 동작 안함
			if(playerstate == "try"){
				trystoprequest();
			}
			if(playerstate == "move"){
				movestoprequest();
			}
			if(playerstate == "detail"){
				detailcloserequest();
				ui_item.SendMessage("detailclose");
			}
			if(playerstate == "drag"){
				ui_item.SendMessage("dragremove");
			}
			if(playerstate == "puzzle"){
				puzzleclose(myspot);
			}
			if(playerstate == "cinema"){
				cinemaend();
			}
			if(playerstate == "save"){
				ui_save.SendMessage("gamereturnpress");
			}
			
			// The integer Range excludes its upper bound, so gain is 0 or 1.
			var gain = Random.Range(0, 2);
			if(gain == 1){
				playerstate = "arrow";
				ui_struggle.SendMessage("arrowgo"); //위기극복 발동
			}
			else if(gain == 0){
				playerstate = "repeat";
				ui_struggle.GetComponent<struggle_repeat>().enabled = true;
				ui_struggle.SendMessage("repeatgo"); //위기극복 발동
			}
			
			GameObject thisfigure = figure;
			// Called after playerstate is set to arrow or repeat, so flashhide also turns off the
			// smi camera.
			flashhide();
			
			playerfigure.SendMessage("senddirection",direction);
			playerfigure.SendMessage("struggle",thisfigure);
			thisfigure.SendMessage("struggle",direction);
			viewcamera.SendMessage("struggle",thisfigure);
			// The face name is built from the wraith's name, for example littlegirlface.
			struggle1cam.SendMessage("struggleon",thisfigure.name+"face");
			localwraith = thisfigure;
		}
		// Runs outside the guard: a littlegirl struggle resets tension, pianist resets rension and
		// eunjin resets mension.
		if(figure.name == "littlegirl"){
			tension = 0;
		}
		if(figure.name == "pianist"){
			rension = 0;
		}
		if(figure.name == "eunjin"){
			mension = 0;
		}
	}
	
/// <summary>
/// surprise state blocks strugglego and cinemago until it changes.
/// </summary>
public virtual void surpgo(){ //surprise뷰 추가
	
		ui_smi.SendMessage("thishide");
		flashhide();
		playerstate = "surprise";
	}
	
/// <summary>
/// num becomes the surviving hp. The wraith is moved onto the figure's position and facing before
/// it is told to leave. escape state blocks new struggles until escapeassent.
/// </summary>
public virtual void struggleoff(float num){	//위기 상황에서 살았을 때 귀신이 사라지게	
	
		myhp = num;
		playerstate = "escape";
		viewcamera.SendMessage("struggleoff");
		localwraith.transform.position = playerfigure.transform.position;
		localwraith.transform.eulerAngles = playerfigure.transform.eulerAngles;
		Debug.Log(playerfigure.transform.rotation + "?????????????????");
		localwraith.SendMessage("struggleoff");
		playerfigure.SendMessage("struggleoff");
}

public virtual void idleinit(){
		Debug.Log("idleinit");
		
		playerstate = "freeact";
		
		playerfigure.SendMessage("idleinit");
		flashshow();
		// Adds rensionstress[0] × difficult, for example 10 × 2 = 20.
		rensionup(rensionstress[0]*PlayerPrefs.GetInt("difficult"));
}

/// <summary>
/// Each call drains 0.05 hp while hp is above 5 (35 goes to 34.95) and adds rest gauge. It does not
/// check the rest limit itself.
/// </summary>
public virtual void walk(){
	
	rensionup(rensionstress[0]*PlayerPrefs.GetInt("difficult"));
	
	if(myhp > 5){
		myhp -= 0.05f;
		ui_foot.SendMessage("hpinit",myhp);}
}

/// <summary>
/// Each call costs 3 hp while hp is above 5 and adds mensionstress[2] × difficult.
/// </summary>
public virtual void run(){
	
	mensionup(mensionstress[2]*PlayerPrefs.GetInt("difficult"));
	
	
	if(mension > mensionlimit){ //멘탈이 떨어지면
			// Ordinal comparison on the room name from character 5 onward. Outdoor rooms never
			// spawn road jacks.
			if(!localroad.name.Substring(5).StartsWith("outdoor", System.StringComparison.Ordinal)){ //바깥이 아니라면
			playerspot.SendMessage("roadjackcreat");
			// mensionwraith[3] × difficult, for example -300 × 2 = -600.
			mensionup(mensionwraith[3]*PlayerPrefs.GetInt("difficult"));
			}
		}
	
	if(myhp > 5){
		myhp -= 3;
		ui_foot.SendMessage("hpinit",myhp);}
}

/// <summary>
/// Not scaled by difficulty, so mension always drops by 1000.
/// </summary>
public virtual void roadjackvisible(){
		mension += mensionwraith[0];
}

public virtual void rest(){
		
		rensionup(rensionstress[0]*PlayerPrefs.GetInt("difficult"));
		
		// Adds 15 hp while hp is below 110.
		if(myhp < 110){myhp+=15;
		ui_foot.SendMessage("hpinit",myhp);}
		
		if(rension > rensionlimit){
			rension += rensionwraith[0];
			playerspot.SendMessage("restjackcreat");
		}
}
	
public virtual void Update(){
			if(Input.GetKeyDown(KeyCode.LeftShift) || Input.GetKeyDown(KeyCode.Escape) ){ //escape 입력 눌렸을 때
			escapepress();
		}
	}

/// <summary>
/// Works only from freeact or save. If the save camera is on, the menus close and flashshow returns
/// to freeact. Otherwise the HUD hides and the panel opens with the escape argument.
/// </summary>
public virtual void escapepress(){
		if(playerstate == "freeact" || playerstate == "save"){
			playerstate = "save";
			
			if(ui_save.camera.enabled == true){
				ui_save.SendMessage("allmenuremove");
				flashshow();
				viewcamera.SendMessage("activestart");
			}
			else{
				flashhide();
				ui_save.camera.enabled = true;
				viewcamera.camera.enabled = false;
				ui_save.SendMessage("pannelopen","escape");
			}
		}
	}

/// <summary>
/// Acts only on objects whose name starts with spot and whose kind is geti. Yaw and roll are each
/// random in [-70, 90) degrees, and the jack is placed 1.35 along z and 0.15 up from the spot.
/// </summary>
public virtual IEnumerator itemjackappear(GameObject targetobj)
	{	if(targetobj.name.Substring(0, 4)=="spot" && targetobj.name.Substring(5, 4)== "geti" ){
		
		GameObject instance = (GameObject)Instantiate(Resources.Load("prefab/itemjack_left", typeof(GameObject))); //잭생성
		
		var randoma = Random.Range(-70, 90);
		Vector3 jackanglesa = instance.transform.eulerAngles;
  		jackanglesa.y = randoma;
  		instance.transform.eulerAngles = jackanglesa; //회전 각 조정
  		var randomb = Random.Range(-70, 90);
  		Vector3 jackanglesb = instance.transform.eulerAngles;
  		jackanglesb.z = randomb;
  		instance.transform.eulerAngles = jackanglesb; //회전 각 조정
  		instance.transform.position = targetobj.transform.position; //위치 조정
  		Vector3 jackpositiona = instance.transform.position;
  		jackpositiona.z = targetobj.transform.position.z + 1.35f;
  		instance.transform.position = jackpositiona; //위치 조정
  		Vector3 jackpositionb = instance.transform.position;
  		jackpositionb.y = targetobj.transform.position.y + 0.15f;
  		instance.transform.position = jackpositionb; //위치 조정
  		// For example, workprocess 5 gives a speed of 1 + 0.3 = 1.3.
  		instance.animation["itemjack_a"].speed = 1 + workprocess*0.06f;//잭 애니메이션 스피드 조정
  		jackbool = true;
  		
		tensionup(tensionwraith[0]*PlayerPrefs.GetInt("difficult"));

		// The loop waits 15 times, for i = 0 to 14, and ends at i = 14. At workprocess 0 that is
		// 15 × 0.114 = 1.71 s before the jack resolves.
		for (var i = 0; i < 20; i += 1)
		 {
		    yield return new WaitForSeconds(0.114f-workprocess*0.002f);
		    
		    if(i>13){
    		if (playerstate == "try") strugglego(littlegirl); //손위기 극복 가능상태라면
    			// Cleared and the jack destroyed whether or not a struggle was started.
    			jackbool = false; //메인루프로 돌아가서 지속시간이 끝나지 않을 수 있으니 조치
		        Destroy(instance); //실행
		        break;
		    }
		}
		
	  	}
	}
	
/// <summary>
/// Uses the same 15-tick timing as itemjackappear. If the player is still moving, an eunjin
/// struggle starts and the figure is turned toward the path.
/// </summary>
public virtual IEnumerator pathjackappear(GameObject targetobj)
	{	
		ui_screen.SendMessage("pathjackgo");
		jackbool = true;

		for (var i = 0; i < 20; i += 1)
		 {
		    yield return new WaitForSeconds(0.114f-workprocess*0.002f);
		    
		    if(i>13){
    		if (playerstate == "move"){
    			strugglego(eunjin);
    			playerfigure.SendMessage("rotateforce",targetobj.transform);
    		}
    		jackbool = false;
		        break;
		    }
		}
	}
	
public virtual void returnpress(){
			puzzleclose(myspot);
	}
	
/// <summary>
/// The puzzle is a child camera of the numl spot, and it is enabled before it is told to open.
/// </summary>
public virtual void puzzlego(GameObject targetnuml){
		playerstate = "puzzle";
		flashhide();
		targetnuml.transform.FindChild("puzzle").gameObject.camera.enabled = true;
		targetnuml.transform.FindChild("puzzle").SendMessage("puzzleopen");
	
	}
/// <summary>
/// Closes the puzzle and restores the HUD, then sends the same trystopassent messages that a try
/// teardown sends.
/// </summary>
public virtual void puzzleclose(GameObject targetnuml){
		playerstate = "freeact";
		flashshow();
		//퍼즐 제거
		targetnuml.transform.FindChild("puzzle").SendMessage("puzzleremove");
		targetnuml.transform.FindChild("puzzle").gameObject.camera.enabled = false;
		
		playerfigure.SendMessage("trystopassent");
		viewcamera.SendMessage("trystopassent");
		ui_hand.SendMessage("trystopassent");
		ui_smi.SendMessage("trystopassent");
		
		joystick.SetActive(true);
	}
	
/// <summary>
/// Turns off the item, foot and hand panels, the sensor and the three slot cameras. It leaves the
/// view and save cameras untouched.
/// </summary>
public virtual void flashhide(){
		ui_item.camera.enabled = false;//itempanel off
		ui_item.GetComponent<uicamera_item>().enabled = false;
		ui_item.GetComponent<MovieClipOverlayCameraBehaviour>().enabled = false;
		
		
		
		ui_foot.camera.enabled = false;//footpanel off
		ui_foot.GetComponent<uicamera_footcircle>().enabled = false;
		ui_foot.GetComponent<MovieClipOverlayCameraBehaviour>().enabled = false;
		
		ui_hand.camera.enabled = false;//handpanel off
		ui_hand.GetComponent<uicamera_handcircle>().enabled = false;
		ui_hand.GetComponent<MovieClipOverlayCameraBehaviour>().enabled = false;
		
		sensor.camera.enabled = false; //sensor off
		
		ui_item.transform.FindChild("north").camera.enabled = false;//itempanel container off
		ui_item.transform.FindChild("mider").camera.enabled = false;//itempanel container off
		ui_item.transform.FindChild("south").camera.enabled = false;//itempanel container off
		
	// Done only during a struggle. This is why strugglego assigns its state before calling
	// flashhide.
	if(playerstate == "arrow" || playerstate == "repeat"){ //위기 극복일 때 스미 off
		ui_smi.camera.enabled = false;
	}
		
	// Sends its messages while the joystick is still active so they reach it, then deactivates it.
	if(joystick.activeSelf == true){
		    joystick.SendMessage("OnDisable");
			joystick.SendMessage("zerostep");
			joystick.SetActive(false);//josystick
			
			Debug.Log("joystickoff");
		}
		
		
		
		
	}
	
/// <summary>
/// Restores normal play. It always sets freeact, turns the view camera on and the save camera off,
/// and reactivates the joystick.
/// </summary>
public virtual void flashshow(){
		playerstate = "freeact";
		
		viewcamera.camera.enabled = true; //viewcamera on
		ui_save.camera.enabled = false; //savepanel off
		
		ui_item.camera.enabled = true;//itempanel on
		ui_item.GetComponent<uicamera_item>().enabled = true;
		ui_item.GetComponent<MovieClipOverlayCameraBehaviour>().enabled = true;
 		
		ui_foot.camera.enabled = true;//footpanel on
		ui_foot.GetComponent<uicamera_footcircle>().enabled = true;
		ui_foot.GetComponent<MovieClipOverlayCameraBehaviour>().enabled = true;
		
		ui_hand.camera.enabled = true;//handpanel on
		ui_hand.GetComponent<uicamera_handcircle>().enabled = true;
		ui_hand.GetComponent<MovieClipOverlayCameraBehaviour>().enabled = true;
		
		sensor.camera.enabled = true;
		
		ui_item.transform.FindChild("north").camera.enabled = true;//itempanel container on
		ui_item.transform.FindChild("mider").camera.enabled = true;//itempanel container on
		ui_item.transform.FindChild("south").camera.enabled = true;//itempanel container on
		ui_smi.camera.enabled = true;
		
		if(joystick.activeSelf == false){
			joystick.SetActive(true);
			joystick.SendMessage("OnEnable");
		}
		
	}
	
/// <summary>
/// Unlike escapepress, this opens the panel from any state, with the point argument.
/// </summary>
public virtual void savepointpress(){ //저장하기
		flashhide();
		ui_save.camera.enabled = true;
		viewcamera.camera.enabled = false;
		ui_save.SendMessage("pannelopen", "point");
		playerstate = "save";
	}
	
public virtual void combinefalserequest(){
		flashshow();
		ui_smi.SendMessage("oneshotsmi","notcombine");
	}
public virtual void combinenothingrequest(){
		flashshow();
		ui_smi.SendMessage("oneshotsmi","nothingitem");
	}
	
/// <summary>
/// Spawns only when no jacks-tagged object exists and no struggle is running. The yaw is random in
/// [260, 290) or [430, 460), with equal odds. Because Euler angles wrap, 430 faces the same way as
/// 70.
/// </summary>
public virtual void heriappear(){
		
		jacks = GameObject.FindGameObjectsWithTag("jacks"); //변신기 잭이 없을 때
		if(jacks.Length < 1 && playerstate != "arrow" && playerstate != "repeat"){
			jackbool = true;
			GameObject newHeri = (GameObject)Instantiate(Resources.Load("prefab/appear_heri", typeof(GameObject)));
			
			newHeri.transform.position = playerfigure.transform.position;
			
			var appeardir = Random.Range(0, 2);
			if(appeardir == 0){
				var appearA = Random.Range(260, 290);
				Vector3 heriangles = newHeri.transform.eulerAngles;
				heriangles.y = appearA;
				newHeri.transform.eulerAngles = heriangles;
			}
			else{
				var appearB = Random.Range(430, 460);
				Vector3 heriangles = newHeri.transform.eulerAngles;
				heriangles.y = appearB;
				newHeri.transform.eulerAngles = heriangles;
			}
			// The view camera is handed the neck bone found by following this fixed bone chain,
			// then moved onto it.
			viewcamera.SendMessage("appearon",newHeri.transform.FindChild("Bip001").FindChild("Bip001 Pelvis").FindChild("Bip001 Spine").FindChild("Bip001 Spine1").FindChild("Bip001 Spine2").FindChild("Bip001 Neck"));
			viewcamera.transform.position = newHeri.transform.FindChild("Bip001").FindChild("Bip001 Pelvis").FindChild("Bip001 Spine").FindChild("Bip001 Spine1").FindChild("Bip001 Spine2").FindChild("Bip001 Neck").transform.position;
		}
	}
	
public virtual void gameover(){
		playerfigure.animation.CrossFade("die");
		viewcamera.SendMessage("gameover");
		ui_struggle.SendMessage("gameover");
		
		localwraith.gameObject.SetActive(false);
		flashhide();
	}
	
/// <summary>
/// Ignored while the arrow or repeat minigame is still running.
/// </summary>
public virtual void escapeassent(){
		if(playerstate != "arrow" && playerstate != "repeat"){ //위기 극복 끝나고
		playerstate = "freeact";
		playerfigure.SendMessage("idleinit");
		flashshow();
		}
	}
	
	
	
	
	
/// <summary>
/// Only values 1 to 4 load a prefab. The number is saved to PlayerPrefs before the figure is
/// parented.
/// </summary>
public virtual void figureset(int num){ //코스튬 설정시 분기
		
		if(playerfigure != null){
	  	// Unity defers Destroy to the end of the frame, so the old figure stays visible until
	  	// then.
	  	Destroy(playerfigure);
	  	}
	  	
	  	GameObject instance = null;
		if(num == 1)
  		{
			instance = (GameObject)Instantiate(Resources.Load("prefab/player_cos_default", typeof(GameObject))); //호연 생성
		}
		if(num == 2)
  		{
			instance = (GameObject)Instantiate(Resources.Load("prefab/player_cos_school", typeof(GameObject))); //호연 생성
		}
		if(num == 3)
  		{
			instance = (GameObject)Instantiate(Resources.Load("prefab/player_cos_police", typeof(GameObject))); //호연 생성
		}
		if(num == 4)
  		{
			instance = (GameObject)Instantiate(Resources.Load("prefab/player_cos_training", typeof(GameObject))); //호연 생성
		}
		
		//체크
		PlayerPrefs.SetInt("currentcostume", num); //현재 사용중인 코스튬 저장
		
		//호연 생성
  		playerfigure = instance; //호연 대입
  		instance.transform.parent = playerspot.transform; //호연 부모 만들어주기
  		instance.tag = "playerfigure"; //호연 태그 변경
  		instance.name = "playerfigure"; //호연 이름 변경
  		playerfigure.transform.localPosition = new Vector3(0.0f,0.0f,0.0f); //호연 위치 만들어주기
  		
  		//조이스틱 다시 소환
		joystick.SetActive(true);
  		// The joystick is activated briefly so it can receive the new figure, then deactivated
  		// again. Start turns it back on.
  		joystick.SendMessage("figureset",instance);
  		joystick.SetActive(false);
	}
	
public virtual void figurelookat(Transform target){
		//타겟을 향해 주인공을 돌린다
		playerfigure.transform.LookAt(new Vector3(target.position.x,playerfigure.transform.position.y,target.position.z));
}

//Cinema Stage
public virtual void cinemago(GameObject cinemaclip){ //컷신 내용
	// Uses the same unwinding as strugglego, except that a running cinema is not ended.
	if(playerstate != "repeat" &&playerstate != "arrow" && playerstate != "escape" && playerstate != "surprise"){
		if(playerstate == "try"){
			trystoprequest();
		}
		if(playerstate == "move"){
			movestoprequest();
		}
		if(playerstate == "detail"){
			detailcloserequest();
			ui_item.SendMessage("detailclose");
		}
		if(playerstate == "drag"){
			ui_item.SendMessage("dragremove");
		}
		if(playerstate == "puzzle"){
			puzzleclose(myspot);
		}
		if(playerstate == "save"){
			ui_save.SendMessage("gamereturnpress");
		}
		
		
		
		
		
		playerstate = "cinema";
		flashhide();
		
		// The clip's parent is sent goassent before the figure and the camera start the clip.
		cinemaclip.transform.parent.SendMessage("goassent");
		
		playerfigure.SendMessage("cinemago",cinemaclip);
		
		viewcamera.SendMessage("cinemago",cinemaclip);
	}
	}
public virtual void cinemaend(){
		playerstate = "freeact";
		flashshow();
		
		viewcamera.SendMessage("cinemaend");
		playerfigure.SendMessage("cinemaend");
}

public virtual void tensionup(float tnum){
	tension += tnum;
}
public virtual void mensionup(float mnum){
	mension += mnum;
		// Caps mension from above by falling back to 3050, for example 3080 + 100 = 3180 becomes
		// 3050. Negative totals are not clamped.
		if(mension > 3100){mension = 3050;} //멘탈 상위 수치 제한
}
/// <summary>
/// No cap. Values past the limit are pulled down only by the rest checks.
/// </summary>
public virtual void rensionup(float rnum){
	rension += rnum;
}
public virtual void wpsup(float wnum){
	workprocess += wnum;
}
}
