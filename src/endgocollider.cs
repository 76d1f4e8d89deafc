/*
 * Ends the level when the object named playerspot enters or leaves this trigger while the first
 * child of north or south is named spot_geti_screw. In that case clearlogic records the cleared
 * difficulty and scene index 2 loads.
 */
using UnityEngine;
[System.Serializable]
public class endgocollider : MonoBehaviour {
	public GameObject north;
	public GameObject south;
	public virtual void OnTriggerEnter(Collider other) {
		if(other.gameObject.name=="playerspot"&&north.transform.childCount>0&&(north.transform.GetChild(0).gameObject.name=="spot_geti_screw"))
		{
			clearlogic();
			Application.LoadLevel(2);
		}
		if(other.gameObject.name=="playerspot"&&south.transform.childCount>0&&(south.transform.GetChild(0).gameObject.name=="spot_geti_screw"))
		{
			clearlogic();
			Application.LoadLevel(2);
		}
	}
	
	public virtual void OnTriggerExit(Collider other) {
		if(other.gameObject.name=="playerspot"&&north.transform.childCount>0&&(north.transform.GetChild(0).gameObject.name=="spot_geti_screw"))
		{
			clearlogic();
			Application.LoadLevel(2);
		}
		if(other.gameObject.name=="playerspot"&&south.transform.childCount>0&&(south.transform.GetChild(0).gameObject.name=="spot_geti_screw"))
		{
			clearlogic();
			Application.LoadLevel(2);
		}
	}
	
	/// <summary>
	/// clearnumber keeps the highest difficult+1 reached. With difficult 1 and clearnumber 1 it
	/// rises to 2, while difficult 0 leaves it at 1.
	/// </summary>
	public virtual void clearlogic() {
		//clear number.. save
		if(PlayerPrefs.GetInt("difficult")+1>PlayerPrefs.GetInt("clearnumber")) PlayerPrefs.SetInt("clearnumber",PlayerPrefs.GetInt("difficult")+1);
	}
	
	public virtual void Main () {
	}
}
