/*
 * One second after start, turns on the renderer of each direct child whose name begins with "dis".
 */
using UnityEngine;
using System.Collections;

public class outdoorwindowfix:MonoBehaviour{
	public IEnumerator Start () {
		yield return new WaitForSeconds(1);
		
		for(var i=0;i<transform.childCount;i++){
			
			if(transform.GetChild(i).gameObject.name.Substring(0,3)=="dis")
					{
						transform.GetChild(i).gameObject.renderer.enabled=true;
					}
		}
	}
}
