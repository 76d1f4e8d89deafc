/*
 * Turns each mouse drag into a swipe name such as L_Up or R_Left, from the screen half where it
 * started and its larger axis, and sends it as swipe to ui_struggle.
 */
using UnityEngine;

//스와이프 패드: 화면 왼쪽/오른쪽 반에서 드래그한 방향을 위기극복에 보낸다
[System.Serializable]
public class swipepad : MonoBehaviour
{
	public GameObject ui_struggle;
	public float swipemin = 30;
	private Vector3 swipestart;

	public virtual void Update()
	{
		if(Input.GetMouseButtonDown(0)){
			swipestart = Input.mousePosition;
		}
		if(Input.GetMouseButtonUp(0)){
			Vector3 swipe = Input.mousePosition - swipestart;
			// A drag under swipemin pixels on both axes is a tap and sends nothing. Equal axes
			// count as vertical, and a drag of (40, -50) is Down.
			if(Mathf.Abs(swipe.x) < swipemin && Mathf.Abs(swipe.y) < swipemin) return;
			string side = "R_";
			if(swipestart.x < Screen.width / 2) side = "L_";
			string way;
			if(Mathf.Abs(swipe.x) > Mathf.Abs(swipe.y)){
				if(swipe.x > 0) way = "Right";
				else way = "Left";
			}
			else{
				if(swipe.y > 0) way = "Up";
				else way = "Down";
			}
			ui_struggle.SendMessage("swipe", side + way);
		}
	}
}
