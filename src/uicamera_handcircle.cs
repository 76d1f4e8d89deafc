using UnityEngine;

[System.Serializable]
public class uicamera_handcircle : MonoBehaviour
{
	public GameObject localspot; //가까이 빛나는 스팟
	private bool trybool; //스페이스로 시작한 트라이 중

	public virtual void localspoting(GameObject spot){
		localspot = spot;
	}

	public virtual void spotfard(GameObject spot){
		// Leaving an older spot does not clear a newer one.
		if(localspot == spot) localspot = null;
	}

	public virtual void movesuccessbefore(){ //트라이 성공, 이동, 불러오기: 빛나던 스팟을 버린다
		localspot = null;
	}

	public virtual void trybtnpress(){ //자유로울 때 빛나는 스팟에 트라이 요청
		if(localspot != null && transform.parent.gameObject.GetComponent<gamemanager>().playerstate == "freeact"){
			transform.parent.gameObject.SendMessage("tryrequest", localspot);
			// trybool is set only if tryrequest put the manager into "try", so spacerelease stops
			// only tries started here.
			trybool = transform.parent.gameObject.GetComponent<gamemanager>().playerstate == "try";
		}
	}

	public virtual void spacerelease(){ //시작한 트라이만 끝냄
		if(trybool == true){
			trybool = false;
			transform.parent.gameObject.SendMessage("trystoprequest");
		}
	}

	public virtual void trystopassent(){
		trybool = false;
	}
}
