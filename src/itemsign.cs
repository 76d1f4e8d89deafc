/*
 * Slides the object down 0.002 units a frame for 50 frames (0.1 units in all), waits two seconds,
 * then destroys it.
 */
using UnityEngine;
using System.Collections;

public class itemsign : MonoBehaviour
{	
	public virtual IEnumerator Start () 
	{		
		for (int i = 0; i < 50; i++) 
		{			
			transform.position = new Vector3 ( transform.position.x, transform.position.y-0.002f, transform.position.z);
			yield return null;
		}
		yield return new WaitForSeconds(2.0f);
		Destroy( this.gameObject );		
	}
}
