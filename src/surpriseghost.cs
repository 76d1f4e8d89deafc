/*
 * Runs a hidden ghost that lowers the counter zero on each success or near message, depending on
 * typenear. When zero drops below 0, the ghost resets the counter, shows its children, signals the
 * game manager, camera and player, and plays its animation. animationend then either starts a
 * struggle against the object tagged ghostname, when jack is set, or makes the player evade. zero
 * is saved and loaded per slot.
 */
using System;
using UnityEngine;


    [System.Serializable]
	public class surpriseghost : MonoBehaviour
	{
		
		public bool typenear;
		public bool jack;
		
		public string ghostname;
		
		/// <summary>
		/// Each counted message subtracts difficult * 2. With difficult 1, the default 1 becomes -1
		/// on the first call, so appear fires and zero resets to 7. With difficult 0 the counter
		/// never moves.
		/// </summary>
		public int zero = 1;
		
		public virtual  void Start() 
		{
			
			for(int i = 0; i < transform.childCount; i += 1){
				transform.GetChild(i).active = false;
			}
			
			animation.Stop();
			
		}
		
		public virtual  void animationend() 
		{
			animation.Rewind();
			animation.Stop();
			
			GameObject.FindGameObjectWithTag("gamemanager").gameObject.SendMessage("trystoprequest");
			
			if(jack == true){
				
				GameObject.FindGameObjectWithTag("gamemanager").gameObject.SendMessage("strugglego", GameObject.FindGameObjectWithTag(ghostname).gameObject);
				
			}				
			else{
				
				GameObject.FindGameObjectWithTag("playerfigure").SendMessage("jackevade");									
				
			}
			
			for(int i = 0; i < transform.childCount; i += 1){
				transform.GetChild(i).active = false;
			}
		}
		
		public virtual  void appear() 
		{
			
			for(int i = 0; i < transform.childCount; i += 1){
				transform.GetChild(i).active = true;
			}
			
			GameObject.FindGameObjectWithTag("gamemanager").gameObject.SendMessage("surpgo");
			
			GameObject.FindGameObjectWithTag("viewcamera").SendMessage("oneshotsound", "surp_" + ghostname);
			GameObject.FindGameObjectWithTag("viewcamera").SendMessage("shocksound");
			
			Transform cam = transform.gameObject.transform.FindChild("cam");
			
			GameObject.FindGameObjectWithTag("viewcamera").SendMessage("surpon", cam.transform);
			GameObject.FindGameObjectWithTag("playerfigure").gameObject.SendMessage("rotateforce", cam.transform);
			
			animation.Play();
			
			
			GameObject.FindGameObjectWithTag("playerfigure").SendMessage("jackevade");
			
		}
		
		public virtual  void success() 
		{
			
			
			if(!typenear){
				
				zero -= PlayerPrefs.GetInt("difficult") * 2;
				
				if (zero < 0)
				{
					zero = 7;
					appear();
				}
				
			}
			
		}
		
		public virtual  void near() 
		{
			
			
			if(typenear == true){
				zero -= PlayerPrefs.GetInt("difficult") * 2;
				if (zero < 0)
				{
					// Near-type ghosts reset to 200, so they need many more near calls before
					// appearing again.
					zero = 200;
					appear();
				}
			}
			
		}
		
		public virtual  void statesave(float slot) 
		{
			
			// The key is the slot number, the object name from its 16th character on, and "_zero".
			// Names shorter than 15 characters make Substring throw.
			PlayerPrefs.SetInt(slot + name.Substring(15, name.Length - 15) + "_zero", zero);
			
			Debug.Log("탱탱부세이");
			
		}
		
		public virtual  void stateload(float slot) 
		{
			
			Debug.Log("탱탱로드로 드____" + name.Substring(15, name.Length - 15) + "_zero");
			
			// A missing key loads 0.
			zero = PlayerPrefs.GetInt(slot + name.Substring(15, name.Length - 15) + "_zero");
			
		}
		
		public virtual  void Main() 
		{
		}
		
	}
