/*
 * Provides a development panel that drives the game through SendMessage to manager and its
 * children ui_save, ui_struggle and ui_item. The ExecuteInEditMode attribute makes it run in edit
 * mode too. Keypad keys start struggles with tagged characters, reset struggles, pause, load and
 * set figures. OnGUI draws buttons for save and load slots, stat boosts, difficulty, item pickup
 * and jumps to view and numl spots. Start records the screen size, waits 0.2 s, then fills the
 * tagged arrays that OnGUI lays out.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
//개발용 이블 스크립트
[ExecuteInEditMode()]
public class developgui : MonoBehaviour {
	public GameObject ui_smi;
	public GameObject ui_struggle;
	/// <summary>
	/// Captured once in Start. OnGUI wraps and anchors buttons with these values, so a later resize
	/// is not picked up.
	/// </summary>
	private float ww;
	private float hh;
	public string T_____emp____P;
	public GameObject develop1target;
	public GameObject develop2target;
	public GameObject develop3target;
	public GameObject develop4target;
	public GameObject[] savepaths;
	public GameObject[] saveitems;
	public GameObject[] saveblocs;
	public GameObject[] savenumls;
	public GameObject[] saveviews;
	public GameObject scissor;
	public GameObject hoe;
	public GameObject longhook;
	public GameObject infokey;
	public GameObject bearcotton;
	public float tension;
	public GameObject manager;
	public virtual IEnumerator Start() {
		ww=Screen.width;
		hh=Screen.height;
		yield return new WaitForSeconds(0.2f);
		// Each array holds only the objects carrying that tag when this line runs. Objects tagged
		// later get no button.
		saveitems=GameObject.FindGameObjectsWithTag("geti");
		saveblocs=GameObject.FindGameObjectsWithTag("bloc");
		savepaths=GameObject.FindGameObjectsWithTag("path");
		savenumls=GameObject.FindGameObjectsWithTag("numl");
		saveviews=GameObject.FindGameObjectsWithTag("view");
	}
	
	public virtual void Update() {
		// Keypad 7, 8 and 9 each start a struggle with the object carrying the littlegirl, eunjin
		// or pianist tag.
		if(Input.GetKeyDown(KeyCode.Keypad7)) manager.SendMessage("strugglego",GameObject.FindGameObjectWithTag("littlegirl").gameObject);
		if(Input.GetKeyDown(KeyCode.Keypad8)) manager.SendMessage("strugglego",GameObject.FindGameObjectWithTag("eunjin").gameObject);
		if(Input.GetKeyDown(KeyCode.Keypad9)) manager.SendMessage("strugglego",GameObject.FindGameObjectWithTag("pianist").gameObject);
		if(Input.GetKeyDown(KeyCode.Keypad4)) ///struggle reset...
		{
			// Resets a struggle by passing 50 to struggleoff, then clears both the arrow and
			// repeat input on ui_struggle.
			manager.SendMessage("struggleoff",50);
			(manager.transform.FindChild("ui_struggle")).SendMessage("arrowclear");
			(manager.transform.FindChild("ui_struggle")).SendMessage("repeatclear");
		}
		if(Input.GetKeyDown(KeyCode.Keypad5)) manager.SendMessage("pauseset","front");
		if(Input.GetKeyDown(KeyCode.Keypad6)) manager.SendMessage("pauseset","back");
		if(Input.GetKeyDown(KeyCode.Keypad0)) (manager.transform.FindChild("ui_save")).gameObject.SendMessage("loadgo",1);
		if(Input.GetKeyDown(KeyCode.Keypad1)) (manager.transform.FindChild("ui_save")).gameObject.SendMessage("loadgo",2);
		if(Input.GetKeyDown(KeyCode.Keypad2)) manager.gameObject.SendMessage("figureset",3);
		if(Input.GetKeyDown(KeyCode.Keypad3)) manager.gameObject.SendMessage("figureset",4);
		if(Input.GetKeyDown(KeyCode.Z)) (manager.transform.FindChild("ui_struggle")).SendMessage("repeat_l");
		if(Input.GetKeyDown(KeyCode.X)) (manager.transform.FindChild("ui_struggle")).SendMessage("repeat_r");
	}
	
	public virtual void OnGUI() {
		float bb=0;float ee=0; float gg=0; float ii=0;
		float rr=18;
		GUIStyle xx=null;
		GUIStyle yy=null;
		GUI.skin.label.fontSize = GUI.skin.box.fontSize = GUI.skin.button.fontSize = 12;
		if(GUI.Button(new Rect(20,60,100,30),"savegame1"))
		{
			Debug.Log("save1");
			(manager.transform.FindChild("ui_save")).gameObject.SendMessage("savego",1);
		}
		if(GUI.Button(new Rect(20,90,100,30),"savegame2"))
		{
			Debug.Log("save2");
			(manager.transform.FindChild("ui_save")).gameObject.SendMessage("savego",2);
		}
		if(GUI.Button(new Rect(20,120,100,30),"savegame3"))
		{
			Debug.Log("save3");
			(manager.transform.FindChild("ui_save")).gameObject.SendMessage("savego",3);
		}
				// Each stat button shows the current manager value. Clicking adds 3 to
				// workprocess, or 1500 to tension, mension or rension.
				if(GUI.Button(new Rect(20,150,100,30),"wps :"+((gamemanager)manager.GetComponent(typeof(gamemanager))).workprocess)) pressprocess();
		if(GUI.Button(new Rect(20,180,100,30),"tension :"+((gamemanager)manager.GetComponent(typeof(gamemanager))).tension)) presstension();
		if(GUI.Button(new Rect(20,210,100,30),"mension :"+((gamemanager)manager.GetComponent(typeof(gamemanager))).mension)) pressmension();
		if(GUI.Button(new Rect(20,240,100,30),"rension :"+((gamemanager)manager.GetComponent(typeof(gamemanager))).rension)) pressrension();
		if(GUI.Button(new Rect(120,60,100,30),"loadgame1")) (manager.transform.FindChild("ui_save")).gameObject.SendMessage("loadgo",1);
		if(GUI.Button(new Rect(120,90,100,30),"loadgame2")) (manager.transform.FindChild("ui_save")).gameObject.SendMessage("loadgo",2);
		if(GUI.Button(new Rect(120,120,100,30),"loadgame3")) (manager.transform.FindChild("ui_save")).gameObject.SendMessage("loadgo",3);
		if(GUI.Button(new Rect(120,150,100,30),"diffcult"+PlayerPrefs.GetInt("difficult").ToString())) pressdiff();
		GUI.color=Color.red;
		for(var k=0;k<saveitems.Length;k++)
		{
			// A name starting or ending with "key" gets a white button with red text. Other items
			// get red with white text.
			if(saveitems[k].name.Substring(0,3)=="key"||saveitems[k].name.Substring(saveitems[k].name.Length-3,3)=="key"){ 
				GUI.color=Color.white;
				GUI.contentColor=Color.red;
			}
			else {
				GUI.color=Color.red;
				GUI.contentColor=Color.white;
			}
			// The label drops the first 10 characters, and the width is 8 px per remaining
			// character. A 22-character name shows 12 characters in a 96 px button. Clicking sends
			// the object to ui_item's keepitem.
			if(GUI.Button(new Rect(gg,ii,(saveitems[k].name.Length-10)*8,rr),saveitems[k].name.Substring(10,saveitems[k].name.Length-10))) 
			(manager.transform.FindChild("ui_item")).gameObject.SendMessage("keepitem",saveitems[k]);
			gg=gg+(saveitems[k].name.Length-10)*8;
			// Buttons flow left to right and wrap to a new 18 px row once gg passes 66 px short of
			// the screen width.
			if(!(gg<=ww-66))
			{
				gg=0;
				ii=ii+rr;
			}
		}
		GUI.color=Color.blue;
		for(var j=0;j<saveviews.Length;j++)
		{
			// Characters from index 10 choose the colour: magenta for "outdoor", cyan for "mall",
			// green otherwise.
			if(saveviews[j].name.Substring(10,7)=="outdoor") GUI.color=Color.magenta;
			else if(saveviews[j].name.Substring(10,4)=="mall") GUI.color=Color.cyan;
			else GUI.color=Color.green;
			
			if(saveviews[j].name.Substring(saveviews[j].name.Length-5,5)=="floor"||saveviews[j].name.Substring(saveviews[j].name.Length-5,5)=="right"||saveviews[j].name.Substring(saveviews[j].name.Length-4,4)=="left") GUI.contentColor=Color.white; else GUI.contentColor=Color.gray;
			// View buttons start at the bottom edge and each wrapped row stacks 18 px higher.
			if((GUI.Button(new Rect(bb,hh-(ee+rr),(saveviews[j].name.Length-10)*6.8f,19),saveviews[j].name.Substring(10,saveviews[j].name.Length-10) ))) developmove(saveviews[j]);
			bb=bb+(saveviews[j].name.Length-10)*6.8f;
			if(!(bb<=ww-66))
			{
				bb=0;
				ee=ee+rr;
			}
		}
		GUI.color=Color.yellow;
		// Numl buttons run right to left along y 60, 80 px each, starting at ww-80.
		for(var j=0;j<savenumls.Length;j++) if((GUI.Button(new Rect(ww-80-j*80,60,80,25),savenumls[j].name.Substring(10,savenumls[j].name.Length-10)) ))	developmove(savenumls[j]);
		for(var u=1;u<4;u++)
		{
			// This shows the stored slotpass_1 to slotpass_6 strings for save slots 1 to 3, one
			// 300 px column per slot.
			for(var p=1;p<7;p++) GUI.Label(new Rect(u*300,190+p*23,300,30),u.ToString()+"slotpass_"+p.ToString()+"   :   "+PlayerPrefs.GetString(u.ToString()+"slotpass_"+p.ToString()));
			GUI.Label(new Rect(u*300,160,300,300),PlayerPrefs.GetString(u.ToString()+"_date").ToString()+"!!!!");
		}
		// DeleteAll wipes every PlayerPrefs key, including difficult, clearnumber and payment.
		if(GUI.Button(new Rect(300,175,100,30),"deletedata")) PlayerPrefs.DeleteAll();
	}
	
	public virtual void developmove(GameObject target) {
		
		GameObject.FindGameObjectWithTag("playerspot").SendMessage("developmove",target);
		GameObject.FindGameObjectWithTag("viewcamera").SendMessage("distancechange");
	}

	/// <summary>
	/// This uses the gamemanager on this same object, not the manager field, before sending
	/// trysuccess to itself.
	/// </summary>
	public virtual void numlopen(GameObject target) {
		((gamemanager)gameObject.GetComponent(typeof(gamemanager))).myspot=target;
		gameObject.SendMessage("trysuccess");
	}

	public virtual void pressdiff() {
		// The cycle goes 0 to 1 to 2 to 0. Any other stored value is left unchanged.
		if(PlayerPrefs.GetInt("difficult").ToString()=="0") PlayerPrefs.SetInt("difficult",1);
		else if(PlayerPrefs.GetInt("difficult").ToString()=="1") PlayerPrefs.SetInt("difficult",2);
		else if(PlayerPrefs.GetInt("difficult").ToString()=="2") PlayerPrefs.SetInt("difficult",0);
	}
	
	public virtual void presstension() {
		manager.SendMessage("tensionup",1500f);
	}
	public virtual void pressmension() {
		manager.SendMessage("mensionup",1500f);
	}
	public virtual void pressrension() {
		manager.SendMessage("rensionup",1500f);
	}
	public virtual void pressprocess() {
		manager.SendMessage("wpsup",3);
	}
	public virtual void Main () {
	}
}
