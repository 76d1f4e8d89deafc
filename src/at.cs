/*
 * Keeps track of which spot and which path on the current road lie nearest this object, and
 * highlights them. setpoint and setpointself rebuild spotlist and pathlist from the road's
 * children. askspot then sends "spacerepeat" to each entry, and each entry answers through
 * nearitemrepeat/faritemrepeat or nearpathrepeat/farpathrepeat. The chosen road is shared with the
 * gamemanager component, and position and road can be saved to and loaded from PlayerPrefs by
 * slot. Start has to run first, because the other methods use manager, roads and the UI objects it
 * looks up.
 */
using UnityEngine;
using System.Collections.Generic;

public class at:MonoBehaviour{
	private string state;
	private float health;
	private Vector3 point;
	public GameObject ui_hand;
	public GameObject ui_foot;
	public GameObject nearitem;
	public GameObject nearblock;
	public GameObject nearpath;
	public GameObject farpath;
	public GameObject startroad;
	/// <summary>
	/// Filled once in Start, so setpoint hides the "display" child only of roads that existed at
	/// that moment.
	/// </summary>
	public GameObject[] roads;
	/// <summary>
	/// Holds children of the current road whose names begin with "spot", plus anything added
	/// through getitemadd; every setpoint or setpointself call rebuilds it from scratch.
	/// </summary>
	public List<GameObject> spotlist;
	public List<GameObject> pathlist;
	public GameObject localroad;
	private GameObject manager;
	
	public void Start () {
		state="idle";
		manager=GameObject.FindGameObjectWithTag("gamemanager");
		ui_hand=GameObject.FindGameObjectWithTag("gamemanager").transform.FindChild("ui_hand").gameObject;
		ui_foot=GameObject.FindGameObjectWithTag("gamemanager").transform.FindChild("ui_foot").gameObject;
		// roads must be filled before setpoint runs, since setpoint loops over it; startroad must
		// already be assigned.
		roads=GameObject.FindGameObjectsWithTag("road");
		setpoint(startroad);
	}
	
	/// <summary>
	/// Clearing nearitem and nearpath means the next nearitemrepeat or nearpathrepeat call adopts
	/// its caller outright, without comparing distances.
	/// </summary>
	public void setpoint(GameObject targetroad){
		nearitem=null;
		nearpath=null;
		for(var i=0;i<roads.Length;i++){
			roads[i].transform.FindChild("display").gameObject.SetActive(false);
		}
		targetroad.transform.FindChild("display").gameObject.SetActive(true);
		localroad=targetroad;
		spotlist.Clear();
		pathlist.Clear();
		for(var se=0;se<targetroad.transform.childCount;se++){
			// Every child name needs at least four characters, because Substring(0,4) throws on
			// shorter names.
			if(targetroad.transform.GetChild(se).name.Substring(0,4)=="spot")
			{
				spotlist.Add(targetroad.transform.GetChild(se).gameObject);
			}
			if(targetroad.transform.GetChild(se).name.Substring(0,4)=="path")
			{
				pathlist.Add(targetroad.transform.GetChild(se).gameObject);
			}
		}
	}
	
	/// <summary>
	/// Entries answer by measuring their distance to the object tagged "playerspot" and calling
	/// back into this class; for paths the cut-off is 0.7 units.
	/// </summary>
	public void askspot(){
		for(var s=0;s<spotlist.Count;s++)
		{
			spotlist[s].SendMessage("spacerepeat");
		}
		for(var p=0;p<pathlist.Count;p++)
		{
			pathlist[p].SendMessage("spacerepeat");
		}
	}
	
	/// <summary>
	/// Keeps only the closest reporter highlighted. For example, if the current item is 2.0 away
	/// and obj is 1.5 away, the old item gets bright(false) and obj gets bright(true); on an equal
	/// distance the current item stays, since the test is a strict less-than.
	/// </summary>
	public void nearitemrepeat(GameObject obj){
		
		if(nearitem==null)
		{
				Debug.Log("null브라이트");
				nearitem=obj;
				obj.gameObject.SendMessage("bright",true);
		}else{
				var newdistance=0.0f;
				var neardistance=0.0f;
				
				// Objects tagged "geti" are measured from their own position; all others are
				// measured from their "_spotmark" child, which therefore has to exist.
				if(obj.gameObject.tag!="geti")
				{
					newdistance=Vector3.Distance(obj.transform.FindChild("_spotmark").position,transform.position);
				}else{
					newdistance=Vector3.Distance(obj.transform.position,transform.position);
				}
				if(nearitem.gameObject.tag!="geti")
				{
					neardistance=Vector3.Distance(nearitem.transform.FindChild("_spotmark").position,transform.position);
				}else{
					neardistance=Vector3.Distance(nearitem.transform.position,transform.position);
				}
				if(newdistance<neardistance){
					nearitem.gameObject.SendMessage("bright",false);
					nearitem=obj;
					obj.gameObject.SendMessage("bright",true);
				}
				
			}
	}
	
	/// <summary>
	/// Does something only when the caller is the current nearest item; ui_hand then receives
	/// "spotfard" along with that item.
	/// </summary>
	public void faritemrepeat(GameObject obj){
		if(nearitem==obj){
			nearitem=null;
			ui_hand.gameObject.SendMessage("spotfard",obj);
			obj.gameObject.SendMessage("bright",false);
		}
	}
	
	public void nearpathrepeat(GameObject obj){
		if(nearpath==null)
		{
				nearpath=obj;
				nearpath.gameObject.SendMessage("bright",true);
		}else{
				// Distance is taken from the "_pathmark" child, the same point path_commonstate
				// uses for its 0.7 test.
				var newdistance=Vector3.Distance(obj.transform.FindChild("_pathmark").position,transform.position);
				var neardistance=Vector3.Distance(nearpath.transform.FindChild("_pathmark").position,transform.position);
				if(newdistance<neardistance){
					nearpath.gameObject.SendMessage("bright",false);
					nearpath=obj;
					nearpath.gameObject.SendMessage("bright",true);
				}
				
			}
	}
	
	public void farpathrepeat(GameObject obj){
		if(nearpath==obj){
			nearpath=null;
			ui_foot.gameObject.SendMessage("pathfard",obj);
			obj.gameObject.SendMessage("bright",false);
		}
	}
	
	/// <summary>
	/// Repeats setpoint's list rebuild on localroad but leaves road displays alone, then hands the
	/// road to gamemanager and calls askspot right away so highlights are found again.
	/// </summary>
	public void setpointself(){
		nearitem=null;
		nearpath=null;
		spotlist.Clear();
		pathlist.Clear();
		for(var se=0;se<localroad.transform.childCount;se++){
			if(localroad.transform.GetChild(se).name.Substring(0,4)=="spot")
			{
				spotlist.Add(localroad.transform.GetChild(se).gameObject);
			}
			if(localroad.transform.GetChild(se).name.Substring(0,4)=="path")
			{
				pathlist.Add(localroad.transform.GetChild(se).gameObject);
			}
		}
		manager.GetComponent<gamemanager>().localroad=localroad;
		askspot();
		Debug.Log("setpointself");
	}
	
	/// <summary>
	/// An item added here only lasts until the next list rebuild.
	/// </summary>
	public void getitemadd(GameObject target){
		spotlist.Add(target);
	}
	
	/// <summary>
	/// Keys join the slot as a string, the object name and a suffix; slot 2 with name "p" gives
	/// "2p_x".
	/// </summary>
	public void statesave(float slot){
		PlayerPrefs.SetFloat(slot+gameObject.name+"_x",transform.position.x);
		PlayerPrefs.SetFloat(slot+gameObject.name+"_y",transform.position.y);
		PlayerPrefs.SetFloat(slot+gameObject.name+"_z",transform.position.z);
		PlayerPrefs.SetString(slot+gameObject.name+"_localroad",localroad.name);
		setpointself();
	}
	
	/// <summary>
	/// Keys that are missing read as 0 and an empty string. If no road-tagged object has the saved
	/// name, the position still changes but the road and lists stay as they were.
	/// </summary>
	public void stateload(float slot){
		var loadx=PlayerPrefs.GetFloat(slot+gameObject.name+"_x");
		var posx=transform.position;
		posx.x=loadx;
		transform.position=posx;
		var loady=PlayerPrefs.GetFloat(slot+gameObject.name+"_y");
		var posy=transform.position;
		posy.y=loady;
		transform.position=posy;
		var loadz=PlayerPrefs.GetFloat(slot+gameObject.name+"_z");
		var posz=transform.position;
		posz.z=loadz;
		transform.position=posz;
		
		var roadstr=PlayerPrefs.GetString(slot+gameObject.name+"_localroad");
		
		var roadobj=GameObject.FindGameObjectsWithTag("road");
		// Only the first road whose name matches is used.
		for(var q=0;q<roadobj.Length;q++){
			if(roadobj[q].name==roadstr)
			{
				setpoint(roadobj[q]);
				askspot();
				manager.GetComponent<gamemanager>().localroad=localroad;
				break;
			}
		}
	}
	
	/// <summary>
	/// target's parent has to be a road-tagged object. This object first snaps to that road,
	/// rebuilds its lists, and then moves to target's mark child, whose name is "_" plus the first
	/// four characters of target's name plus "mark", as in "_spotmark".
	/// </summary>
	public void developmove(GameObject target){
			var roadstr=target.transform.parent.gameObject.name;
			var roadobj=GameObject.FindGameObjectsWithTag("road");
			for(var q=0;q<roadobj.Length;q++){
				if(roadobj[q].name==roadstr)
				{
					transform.position=roadobj[q].gameObject.transform.position;
					setpoint(roadobj[q]);
					askspot();
					manager.GetComponent<gamemanager>().localroad=localroad;
					transform.position=target.transform.FindChild("_"+target.name.Substring(0,4)+"mark").transform.position;
					break;
				}
			}
	}
	
	/// <summary>
	/// Places a new roadjack at the x and z of the "movetarget" child, and 1.25 units below it on
	/// y.
	/// </summary>
	public void roadjackcreat(){
		var roadjack=(GameObject)Instantiate(Resources.Load("prefab/roadjack", typeof(GameObject)));
		var posx=roadjack.transform.position;
		posx.x=transform.FindChild("movetarget").transform.position.x;
		roadjack.transform.position=posx;
		var posy=roadjack.transform.position;
		posy.y=transform.FindChild("movetarget").transform.position.y-1.25f;
		roadjack.transform.position=posy;
		var posz=roadjack.transform.position;
		posz.z=transform.FindChild("movetarget").transform.position.z;
		roadjack.transform.position=posz;
	}
	
	/// <summary>
	/// Creates a restjack at this object's position only when no object tagged "restjack" exists.
	/// </summary>
	public void restjackcreat(){
		GameObject[] restjacks=GameObject.FindGameObjectsWithTag("restjack");
		if(restjacks.Length==0)
		{
			var restjack=(GameObject)Instantiate(Resources.Load("prefab/restjack", typeof(GameObject)));
			restjack.transform.position=transform.position;
		}
		
	}
}
