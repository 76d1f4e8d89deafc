/*
 * Runs the alternating-tap struggle. repeatgo puts left and right buttons on the overlay stage and
 * starts counting, and a press counts only when its side differs from the last one. Update clears
 * the buttons and sends struggleoff with the manager's hp once the goal is reached, or gameover
 * once the time limit passes.
 */
using UnityEngine;
using pumpkin.display;
using pumpkin.events;

//연타 위기극복: 왼쪽 오른쪽을 번갈아 빨리 누르면 탈출
[System.Serializable]
public class struggle_repeat : MonoBehaviour
{
	private float ww;
	private float hh;
	private float per_x;
	private float per_y;
	private Stage stage;

	public MovieClip repeat_left;
	public MovieClip repeat_right;

	public float repeatgoal = 12; //필요한 연타 수(난이도마다 4씩 더)
	public float repeatlimit = 5; //제한 시간
	private bool repeatbool;
	private string lastside;
	private float repeatcount;
	private float repeattime;

	public virtual void repeatgo()
	{
		stage = GetComponent<MovieClipOverlayCameraBehaviour>().stage;
		ww = Screen.width;
		hh = Screen.height;
		// Scales a 1280x800 layout to the screen; each button sits 200 layout units in from a
		// bottom corner.
		per_x = ww/1280;
		per_y = hh/800;

		repeatbool = true;
		// An empty last side lets the first press of either side count.
		lastside = "";
		repeatcount = 0;
		repeattime = 0;

		repeat_left = new MovieClip("Flashs/struggle_repeat.swf:"+"repeat_l");
		repeat_left.x = 200*per_x;
		repeat_left.y = hh - 200*per_y;
		repeat_left.name = "repeat_l";
		// Mouse down calls repeat_l or repeat_r by name on this GameObject.
		repeat_left.addGameObjectEventListener(MouseEvent.MOUSE_DOWN, gameObject, "repeat_l");
		stage.addChild(repeat_left);

		repeat_right = new MovieClip("Flashs/struggle_repeat.swf:"+"repeat_r");
		repeat_right.x = ww - 200*per_x;
		repeat_right.y = hh - 200*per_y;
		repeat_right.name = "repeat_r";
		repeat_right.addGameObjectEventListener(MouseEvent.MOUSE_DOWN, gameObject, "repeat_r");
		stage.addChild(repeat_right);
	}

	public virtual void repeat_l()
	{
		repeatpress("L");
	}

	public virtual void repeat_r()
	{
		repeatpress("R");
	}

	public virtual void repeatpress(string side) //번갈아 누를 때만 센다
	{
		// Example: L, L, R counts 2, because the second L is ignored.
		if(repeatbool == true && side != lastside){
			lastside = side;
			repeatcount += 1;
		}
	}

	public virtual void Update()
	{
		if(repeatbool == false) return;
		repeattime += Time.deltaTime;
		// The goal is 12 plus 4 per difficulty level, so difficulty 2 needs 20 alternating presses
		// within 5 seconds; the goal is checked before the time.
		if(repeatcount >= repeatgoal + PlayerPrefs.GetInt("difficult")*4){
			repeatclear();
			transform.parent.SendMessage("struggleoff", transform.parent.gameObject.GetComponent<gamemanager>().myhp);
		}
		else if(repeattime > repeatlimit){
			repeatclear();
			transform.parent.SendMessage("gameover");
		}
	}

	public virtual void repeatclear()
	{
		repeatbool = false;
		if(stage != null){
			stage.removeChild(stage.getChildByName("repeat_l"));
			stage.removeChild(stage.getChildByName("repeat_r"));
		}
		// Disabling also stops Update, so the component must be enabled again for a later repeatgo
		// to finish.
		enabled = false;
	}
}
