/*
 * Loops this object's animation and, on start, plays one of five random wraith_jack sounds, which
 * get quieter at higher difficulty; terminate destroys the object.
 */
using System;
using UnityEngine;


    [System.Serializable]
	public class wraithhand : MonoBehaviour
	{
		private AudioSource jackaudio;
		
		public wraithhand() 
		{
		}
		
		public virtual  void Start() 
		{
			
			animation.wrapMode = WrapMode.Loop;
			
			
			jackaudio = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
			// The integer Range gives 0 to 4.
			int ran = UnityEngine.Random.Range(0, 5);
			jackaudio.clip = Resources.Load("Sound/wraith_jack" + ran, typeof(AudioClip)) as AudioClip;
			
			// With difficult 2 the volume is 1 - 0.4 = 0.6.
			float volumedrop = PlayerPrefs.GetInt("difficult") * 0.2f ;
			
			AudioSource.PlayClipAtPoint(jackaudio.clip, transform.position, 1 - volumedrop);
			
			
		}
		
		public virtual  void terminate() 
		{
			
			Destroy(gameObject);
			
			
		}
		
		public virtual  void Main() 
		{
		}
		
	}
