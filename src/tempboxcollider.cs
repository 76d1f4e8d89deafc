/*
 * When an object named playerspot enters this trigger, asks the game manager to start a struggle
 * against the object tagged heri.
 */
using System;
using UnityEngine;


    [System.Serializable]
	public class tempboxcollider : MonoBehaviour
	{
		public tempboxcollider() 
		{
		}
		
		public virtual  void OnTriggerEnter(Collider other) 
		{
			if(other.gameObject.name == "playerspot"){
				GameObject.FindGameObjectWithTag("gamemanager").SendMessage("strugglego", GameObject.FindGameObjectWithTag("heri").gameObject );
			}
		}
		
		public virtual  void Main() 
		{
		}
		
	}
