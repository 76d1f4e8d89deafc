/*
 * Moves the player spot along x from the stick value given to xmove, only while the manager's
 * playerstate is freeact. It turns the figure, cross-fades walk, run or idle, and passes the value
 * to the view camera's cloudmove.
 */
using UnityEngine;

//조이스틱: 좌우 입력으로 플레이어 스팟을 움직이고 걷기/달리기/대기 동작을 준다
public class joystick : MonoBehaviour
{
	public float walkspeed = 1.5f;
	public float runspeed = 3.0f;
	GameObject playerfigure;
	GameObject playerspot;
	GameObject manager;
	GameObject viewcamera;
	float joyx;
	/// <summary>
	/// True while the last active frame moved, so idle is cross-faded once when the stick returns
	/// to zero.
	/// </summary>
	bool stepbool;

	public virtual void Start ()
	{
		playerspot = GameObject.FindGameObjectWithTag( "playerspot" );
		manager = GameObject.FindGameObjectWithTag( "gamemanager" );
		viewcamera = GameObject.FindGameObjectWithTag( "viewcamera" );
	}

	public virtual void figureset ( GameObject figure )
	{
		playerfigure = figure;
	}

	public virtual void xmove ( float x )
	{
		joyx = x;
	}

	/// <summary>
	/// Clears the stick and the step flag together, so no idle cross-fade follows.
	/// </summary>
	public virtual void zerostep ()
	{
		joyx = 0;
		stepbool = false;
	}

	public virtual void OnEnable ()
	{
		// Enabling and disabling both drop the stick, so a held value does not resume the walk.
		joyx = 0;
	}

	public virtual void OnDisable ()
	{
		joyx = 0;
	}

	public virtual void Update ()
	{
		// playerfigure must be set through figureset before the stick moves or stops.
		if ( manager == null || ((gamemanager)manager.GetComponent(typeof(gamemanager))).playerstate != "freeact" ) return;
		if ( joyx == 0 )
		{
			if ( stepbool == true )
			{
				stepbool = false;
				playerfigure.animation.CrossFade("idle");
			}
			return;
		}
		stepbool = true;
		float speed = walkspeed;
		// Example: joyx 0.95 runs at 3, moving 0.057 in a 0.02 s frame; joyx -0.5 walks left at
		// 0.75 per second and faces 270 degrees.
		if ( Mathf.Abs(joyx) >= 0.9f ) speed = runspeed;
		Vector3 spotposition = playerspot.transform.position;
		spotposition.x += joyx * speed * Time.deltaTime;
		playerspot.transform.position = spotposition;
		if ( joyx > 0 ) playerfigure.transform.eulerAngles = new Vector3(0, 90, 0);
		else playerfigure.transform.eulerAngles = new Vector3(0, 270, 0);
		if ( speed == runspeed ) playerfigure.animation.CrossFade("run");
		else playerfigure.animation.CrossFade("walk");
		viewcamera.SendMessage("cloudmove", joyx);
	}
}
