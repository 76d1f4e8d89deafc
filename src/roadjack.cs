/*
 * Drives a figure that fades slowly while idle and, once the object named playerspot enters its
 * trigger, plays a sound and its animation and chases the player. Start saves the starting color,
 * waits a frame, finds the player and the manager by tag, and turns the figure toward the player's
 * side. OnTriggerEnter sets runbool, which makes Update fade the figure faster and move it toward
 * the player. A close approach late in the roadidle clip calls catchplayer, and every ending
 * destroys all objects tagged roadjack.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class roadjack : MonoBehaviour {
	
	private AudioSource jackaudio;
	float speed = 3.1f;
	private Vector4 cameraAngles;
	private Vector3 cameraPos;
	
	private bool runbool;
	public Color colort;
	public Color coloro;
	public GameObject body;
	public GameObject face;
	
	public GameObject playerfigure;
	public GameObject gamemanager;
	
	public bool dirleft;

	IEnumerator  Start (){
		
		animation.wrapMode = WrapMode.Once;
		jackaudio = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		// ban is 0 to 4 because integer Random.Range excludes 5; the loaded clip is played when
		// the chase starts.
		int ban = Random.Range(0,5);
		
		jackaudio.clip = (AudioClip)Resources.Load("Sound/wraith_jack" + ban, typeof(AudioClip));
		
		colort.r = body.gameObject.renderer.materials[0].GetColor("_Color").r;
		colort.g = body.gameObject.renderer.materials[0].GetColor("_Color").g;
		colort.b = body.gameObject.renderer.materials[0].GetColor("_Color").b;
		
		
		coloro.r = colort.r;
		coloro.g = colort.g;
		coloro.b = colort.b;
		
		
		yield return null;
		
		
		playerfigure = GameObject.FindGameObjectWithTag("playerfigure").gameObject;
		gamemanager = GameObject.FindGameObjectWithTag("gamemanager").gameObject;
		
		// A figure at a smaller x than the player gets dirleft true and yaw 0, otherwise yaw 180;
		// catchplayer reads dirleft.
		if(transform.position.x < playerfigure.transform.position.x)
		{
			dirleft = true;
			Vector3 angles = transform.eulerAngles;
			angles.y = 0;
			transform.eulerAngles = angles;
		}
		else
		{
			dirleft = false;
			Vector3 angles = transform.eulerAngles;
			angles.y = 180;
			transform.eulerAngles = angles;
		}
	}
	
	void  OnTriggerEnter ( Collider other  ){
		GameObject.FindGameObjectWithTag("gamemanager").gameObject.SendMessage("roadjackvisible");
		// runbool makes the chase start only once; the manager still hears roadjackvisible from
		// every collider that enters.
		if(other.gameObject.name == "playerspot" && runbool == false)
		{
			
			Debug.Log("enter player to roadjack");
			AudioSource.PlayClipAtPoint(jackaudio.clip,transform.position);
			animation.Play();
			runbool = true;
			colort.r = coloro.r;
			colort.g = coloro.g;
			colort.b = coloro.b;
			body.renderer.materials[0].SetColor("_Color",coloro);
			face.renderer.materials[0].SetColor("_Color",coloro);
			body.renderer.materials[0].SetColor("_Color",colort);
			face.renderer.materials[0].SetColor("_Color",colort);
		}

	}
	
	public void Update () {
		
		//이미 알파가 0 이하라면 실행 안함 실행 중이면
		if(colort.r < 0 && runbool == false)
		{
			// Only an idle figure that has faded out is reset here; a chasing one is destroyed by
			// the check inside the else branch.
			transform.position = new Vector3(0,10,0);
			body.renderer.materials[0].SetColor("_Color",coloro);
			face.renderer.materials[0].SetColor("_Color",coloro);	
		
			colort.r = coloro.r;
			colort.g = coloro.g;
			colort.b = coloro.b;
			
			transform.position = new Vector3(0,10,0);
			
			animation.Rewind();
			animation.Stop();
			//move to gamemanager
			gamemanager.SendMessage("idleinit");
			enabled = false;
			clearjacks();
		}
		else {
			// The idle fade is 0.001 per frame, and while chasing another 0.002 is taken, 0.003 in
			// all, so a channel at 1.0 runs out after about 334 frames instead of about 1001.
			colort.r = colort.r - 0.001f;
			colort.g = colort.g - 0.001f;
			colort.b = colort.b - 0.001f;
			body.renderer.materials[0].SetColor("_Color",colort);
			face.renderer.materials[0].SetColor("_Color",colort);
		
			//트리거되었으면 더 투명
			if(runbool == true)
			{
				colort.r = colort.r - 0.002f;
				colort.g = colort.g - 0.002f;
				colort.b = colort.b - 0.002f;
				body.renderer.materials[0].SetColor("_Color",colort);
				face.renderer.materials[0].SetColor("_Color",colort);
			
				if(colort.r < 0) clearjacks();
			}
		}
		
		
		if(runbool == true)
		{
				cameraPos = playerfigure.transform.position;
				cameraAngles = playerfigure.transform.eulerAngles;
				transform.position = Vector3.Lerp(transform.position, cameraPos, speed * Time.deltaTime);
			
			// A catch needs both a distance under 0.6 units and the roadidle clip past 0.55
			// seconds.
			if(Vector3.Distance(playerfigure.transform.position, transform.position) < 0.6f && animation["roadidle"].time > 0.55f) {
				catchplayer();
				clearjacks();
			}
			
		}
	}
	
	public void clearjacks (){
		GameObject[] roadjacks = GameObject.FindGameObjectsWithTag("roadjack");
		
		for(int i=0; i<roadjacks.Length; i++)
			GameObject.Destroy(roadjacks[i]);
	}
	
	public void catchplayer (){
		// Yaws of 30–150 or 210–330 choose front or back from dirleft, as in restjack; other yaws
		// send no pauseset before strugglego.
		if(playerfigure.transform.eulerAngles.y > 30 && playerfigure.transform.eulerAngles.y < 150)
		{
			if(dirleft == true){
				gamemanager.SendMessage("pauseset","back");
			} else {
				gamemanager.SendMessage("pauseset","front");
			}
		}
		if(playerfigure.transform.eulerAngles.y > 210 && playerfigure.transform.eulerAngles.y < 330)
		{
			if(dirleft == true) {
				gamemanager.SendMessage("pauseset","front");
			} else {
				gamemanager.SendMessage("pauseset","back");
			}
		}
		this.gamemanager.SendMessage("strugglego",GameObject.FindGameObjectWithTag("eunjin").gameObject);
		clearjacks();
	}
}
