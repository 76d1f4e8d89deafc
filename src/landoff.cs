/*
 * After a random wait, either hides this object's renderer and light (after 1 to 3 seconds) or
 * shows them (after 0.1 to 2.1 seconds), each with even odds.
 */
using UnityEngine;
using System.Collections;

public class landoff:MonoBehaviour{
		public IEnumerator Start () {
		if(Random.value>0.5f){
				yield return new WaitForSeconds(1.0f+Random.value*2.0f);
				renderer.enabled=false;
				light.enabled=false;
			}else{
				yield return new WaitForSeconds(0.1f+Random.value*2.0f);
				renderer.enabled=true;
				light.enabled=true;
			}
	}
}
