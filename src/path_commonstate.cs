/*
 * Prepares a path object by hiding its "_pathmark", stopping its animation and deactivating "Bip"
 * children, then removing every child other than "disp…" and "_pat…" ones. It also picks a partner
 * path by name. On each "spacerepeat" ping it tells "playerspot" whether it is within 0.7 units,
 * and being highlighted makes it report itself to ui_foot through "localpathing".
 */
using UnityEngine;
using System.Collections;

public class path_commonstate:MonoBehaviour{
	public GameObject[] paths;
	public GameObject pathtarget;
	private GameObject pathmark;
	private GameObject runpoint;
	public GameObject semi;
	private float olddistance;
	private float localdistance;
	private bool havebiped;
	public IEnumerator Start () {
		pathmark=transform.FindChild("_pathmark").gameObject;
		pathmark.renderer.enabled=false;
		// Waiting one frame lets other objects finish their own Start before the animation stops
		// and children are removed.
		yield return null;
		animation.Stop();
		for(var i=0;i<transform.childCount;i++){
			if(transform.GetChild(i).gameObject.name.Substring(0,3)=="Bip")
			{
				transform.GetChild(i).gameObject.SetActive(false);
				havebiped=true;
			}
		}
		for(var j=0;j<transform.childCount;j++){
			
			if(transform.GetChild(j).gameObject.name.Substring(0,4)!="disp" && transform.GetChild(j).gameObject.name.Substring(0,4)!="_pat")
			{
				// Destroy only takes effect at the end of the frame, so childCount and GetChild
				// indexes stay stable during this loop.
				Destroy(transform.GetChild(j).gameObject);
			}
		}
		paths=GameObject.FindGameObjectsWithTag("path");
		for(var ss=0;ss<paths.Length;ss++){
			// A partner has a name that matches from character 9 onward but differs from character
			// 5 up to the last nine characters; the last match found wins. Path names need at
			// least 14 characters for these Substring calls.
			if(paths[ss].name.Substring(9,paths[ss].name.Length-9)==this.name.Substring(9,this.name.Length-9)&& paths[ss].name.Substring(5,paths[ss].name.Length-14)!=this.name.Substring(5,this.name.Length-14)){
				pathtarget=paths[ss].gameObject;
			}
			}
	}
	public void bright(bool IO){
		if(IO)
		{
			GameObject.FindGameObjectWithTag("gamemanager").transform.FindChild("ui_foot").gameObject.SendMessage("localpathing",this.gameObject);
		}
	}
	public void spacerepeat(){
		olddistance=localdistance;
		float rundistance=0.0f;
		if(runpoint!=null){
			rundistance=Vector3.Distance(GameObject.FindGameObjectWithTag("playerspot").transform.position,runpoint.gameObject.transform.position);
		}
		
		var playdistance=Vector3.Distance(GameObject.FindGameObjectWithTag("playerspot").transform.position,pathmark.gameObject.transform.position);
		localdistance=rundistance;
		// 0.7 units is the distance that decides between nearpathrepeat and farpathrepeat on the
		// player side.
		if(playdistance<0.7f){
			GameObject.FindGameObjectWithTag("playerspot").SendMessage("nearpathrepeat",this.gameObject);
		}else{
			GameObject.FindGameObjectWithTag("playerspot").SendMessage("farpathrepeat",this.gameObject);
		}
	}
	public void pathing(){
		if(semi!=null){
				
				semi.SendMessage("rungo");
			}
	}
}
