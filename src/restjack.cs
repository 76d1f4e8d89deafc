/*
 * Places a figure beside the player on the side chosen from the player's yaw, then each frame
 * darkens its body and face and eases it toward the player. Start waits one frame before finding
 * the player and the manager by tag, so until then Update's position code returns early on a null
 * player. Fading below zero resets the figure and sends idleinit to the manager, while getting
 * close enough calls catchplayer. Both endings destroy every object tagged restjack.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class restjack : MonoBehaviour {
	
	private AudioSource jackaudio;
	float speed = 0.3f;
	private Vector4 cameraAngles;
	private Vector3 cameraPos;
	
	private bool runbool;
	public Color colort;
	public Color coloro;
	public GameObject body;
	public GameObject face;
	public GameObject leg;
	
	public GameObject playerfigure;
	public GameObject gamemanager;
	
	public bool dirleft;
	
	private float animendtime;

	IEnumerator  Start (){
		
		animation.wrapMode = WrapMode.Once;
		jackaudio = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		int ban = Random.Range(0,5);
		
		// Integer Random.Range excludes the upper bound, so ban is 0 to 4 and one of five clips,
		// wraith_jack0 through wraith_jack4, is loaded.
		jackaudio.clip = (AudioClip)Resources.Load("Sound/wraith_jack" + ban, typeof(AudioClip));
		colort.r = body.gameObject.renderer.materials[0].GetColor("_Color").r;
		colort.g = body.gameObject.renderer.materials[0].GetColor("_Color").g;
		colort.b = body.gameObject.renderer.materials[0].GetColor("_Color").b;
		coloro.r = colort.r;
		coloro.g = colort.g;
		coloro.b = colort.b;
		
		animendtime = animation["restjack"].length - (animation["restjack"].length/10);
		
		yield return null;
		
		
		playerfigure = GameObject.FindGameObjectWithTag("playerfigure").gameObject;
		gamemanager = GameObject.FindGameObjectWithTag("gamemanager").gameObject;
		
		transform.position = playerfigure.transform.position;
		
		// A yaw between 30 and 150 degrees puts the figure 0.5 units to the player's -x side
		// facing 270 with dirleft true; any other yaw, such as 0, 180 or 270, puts it at +0.5 x
		// facing 90.
		if(playerfigure.transform.eulerAngles.y > 30 && playerfigure.transform.eulerAngles.y < 150)
		{
			Vector3 pos = transform.position;
			pos.x = playerfigure.transform.position.x - 0.5f;
			transform.position = pos;
			Vector3 angles = transform.eulerAngles;
			angles.y = 270;
			transform.eulerAngles = angles;
			dirleft = true;
		}
		else
		{
			Vector3 pos = transform.position;
			pos.x = playerfigure.transform.position.x + 0.5f;
			transform.position = pos;
			Vector3 angles = transform.eulerAngles;
			angles.y = 90;
			transform.eulerAngles = angles;
			dirleft = false;
		}
		
		
	}
	
	public void Update () {
		
		//이미 알파가 0 이하라면 실행 안함 실행 중이면
		if(colort.r < 0 && runbool == false)
		{
			// Before everything tagged restjack is destroyed, the colors go back to coloro, the
			// animation is rewound and stopped, the manager gets idleinit and this component is
			// disabled.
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
			GameObject.FindGameObjectWithTag("gamemanager").SendMessage("idleinit");
			enabled = false;
			clearjacks();
		}
		else
		{
			// The fade is a fixed step per frame, not scaled by deltaTime, so a channel starting
			// at 1.0 drops below zero after 501 frames, about 8 seconds at 60 fps.
			colort.r = colort.r - 0.002f;
			colort.g = colort.g - 0.002f;
			colort.b = colort.b - 0.002f;
			body.renderer.materials[0].SetColor("_Color",colort);
			face.renderer.materials[0].SetColor("_Color",colort);
		}
		
		if(playerfigure == null) return;
		cameraPos = playerfigure.transform.position;
		cameraAngles = playerfigure.transform.eulerAngles;
		
		// Each frame covers 0.3 × deltaTime of the remaining gap, about 0.5% at 60 fps, so the
		// approach slows as it closes.
		transform.position = Vector3.Lerp(transform.position, cameraPos, speed * Time.deltaTime);
		
		Debug.Log(Time.deltaTime);
		
		// The catch radius grows with the restjack clip's play time; 2 seconds into the clip, the
		// figure must be within 0.5 units.
		if(Vector3.Distance(playerfigure.transform.position, transform.position) < animation["restjack"].time/4)
		{
			catchplayer();
			clearjacks();
		}
	}
	
	
	public void clearjacks (){
		GameObject[] restjacks = GameObject.FindGameObjectsWithTag("restjack");
		
		for(int i=0; i<restjacks.Length; i++)
			GameObject.Destroy(restjacks[i]);
	}
	
	public void catchplayer (){
		// Only yaws of 30–150 or 210–330 send pauseset, with front or back chosen from dirleft;
		// outside both bands no pauseset is sent, but strugglego still is.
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
		gamemanager.SendMessage("strugglego",GameObject.FindGameObjectWithTag("pianist").gameObject);
		clearjacks();
	}
}
