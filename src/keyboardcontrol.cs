/*
 * Turns the A, D, W, S and Space keys into SendMessage calls on the joystick and UI objects. On
 * every key event it reads playerstate from the gamemanager component on this same object and
 * picks the message from that string. In "freeact", A and D set horizontal movement to -0.8 or
 * 0.8, and releasing either key sets it back to 0. W and S zero the movement and send
 * movebtnpress, and releasing them in "move" sends movebackcliprelease. In "repeat", A and D
 * instead send repeat_l or repeat_r to the struggle UI.
 */
using UnityEngine;

[ExecuteInEditMode]
public class keyboardcontrol : MonoBehaviour 
{
	public GameObject ui_smi;
	public GameObject ui_save;
	public GameObject ui_struggle;
	public GameObject ui_hand;
	public GameObject ui_foot;
	float ww;
	float hh;
	GameObject playerspot;
	GameObject joystick;

	
	public virtual void  Start ()
	{
		ww = Screen.width;
		hh = Screen.height;
		playerspot = GameObject.FindGameObjectWithTag( "playerspot" );
		// If nothing carries the "joystick" tag, this stays null and any later xmove message
		// throws.
		joystick = GameObject.FindGameObjectWithTag( "joystick" );
	}
   
	
	public virtual void Update () 
	{   		
		if ( Input.GetKeyDown (KeyCode.A ))
		{
			Debug.Log ("A Press" + ((gamemanager)gameObject.GetComponent(typeof(gamemanager))).playerstate);
			if (((gamemanager)gameObject.GetComponent(typeof(gamemanager))).playerstate == "freeact")
			{
				joystick.SendMessage( "xmove", -0.8f );
			}else if (((gamemanager)gameObject.GetComponent(typeof(gamemanager))).playerstate == "repeat")
			{
				ui_struggle.SendMessage( "repeat_l"  );
			}
		}
		
		// The stop is sent only while the state is still "freeact". If the state changed between
		// press and release, no xmove 0 is sent.
		if ( Input.GetKeyUp (KeyCode.A ))
		{
			if (((gamemanager)gameObject.GetComponent(typeof(gamemanager))).playerstate == "freeact")
			{
				joystick.SendMessage( "xmove", 0f );
			}
		}
		
		
		if ( Input.GetKeyDown (KeyCode.D ))
		{
			Debug.Log ("D Press");
			if (((gamemanager)gameObject.GetComponent(typeof(gamemanager))).playerstate == "freeact")
			{
				joystick.SendMessage( "xmove", 0.8f );
			}else if (((gamemanager)gameObject.GetComponent(typeof(gamemanager))).playerstate == "repeat")
			{
				ui_struggle.SendMessage( "repeat_r"  );
			}
		}
		
		if ( Input.GetKeyUp (KeyCode.D ))
		{
			if (((gamemanager)gameObject.GetComponent(typeof(gamemanager))).playerstate == "freeact")
			{
				joystick.SendMessage( "xmove", 0f );
			}
		}
		
		if ( Input.GetKeyDown (KeyCode.S ))
		{
			Debug.Log ("S Press");
			if (((gamemanager)gameObject.GetComponent(typeof(gamemanager))).playerstate == "freeact" )
			{				
				// Horizontal movement is zeroed before the move press, so a held A or D does not
				// carry over into the move.
				joystick.SendMessage( "xmove", 0f );
				ui_foot.SendMessage("movebtnpress"); 
			}	                                        
		}
		
		if ( Input.GetKeyUp (KeyCode.S ))
		{
			Debug.Log ("S Up");
			// The release is handled only in "move" state. In "freeact" or "repeat" nothing is
			// sent.
			if (((gamemanager)gameObject.GetComponent(typeof(gamemanager))).playerstate == "move")
			{
				ui_foot.SendMessage("movebackcliprelease");
			}			
		}
		
		if ( Input.GetKeyDown (KeyCode.W ))
		{
			Debug.Log ("W Press  " + ((gamemanager)gameObject.GetComponent(typeof(gamemanager))).playerstate);
			if (((gamemanager)gameObject.GetComponent(typeof(gamemanager))).playerstate == "freeact")					 
			{								
				joystick.SendMessage( "xmove", 0f );
				ui_foot.SendMessage("movebtnpress"); 			
			}
		}
		
		if ( Input.GetKeyUp (KeyCode.W ))
		{
			Debug.Log ("W Up");
			if (((gamemanager)gameObject.GetComponent(typeof(gamemanager))).playerstate == "move")
			{
				ui_foot.SendMessage("movebackcliprelease");				
			}			
		}                              
		
		// Space is forwarded whatever the state, leaving any state checks to the receiver.
		if ( Input.GetKeyDown (KeyCode.Space ))
		{
			ui_hand.SendMessage( "trybtnpress");
			
		}                        
		
		if ( Input.GetKeyUp (KeyCode.Space ))
		{
			ui_hand.SendMessage( "spacerelease");	
		}                                                
		
	}
}
