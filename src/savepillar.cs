/*
 * Sends "savepillarenter" or "savepillarexit" to the object tagged "ui_foot" when something named
 * "playerspot", matched by name rather than by tag, enters or leaves this trigger.
 */
using UnityEngine;

public class savepillar:MonoBehaviour{
	private GameObject footcamera;
	public void Start () {
		footcamera=GameObject.FindGameObjectWithTag("ui_foot").gameObject;
	}
	public void OnTriggerEnter(Collider other){
		if(other.gameObject.name=="playerspot"){
			footcamera.SendMessage("savepillarenter");
		}
	}
	public void OnTriggerExit(Collider other){
		if(other.gameObject.name=="playerspot"){
			footcamera.SendMessage("savepillarexit");
		}
	}
}
