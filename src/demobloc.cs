/*
 * Deactivates this object at start when PlayerPrefs "payment" equals 1.
 */
using UnityEngine;
[System.Serializable]
public class demobloc : MonoBehaviour {
	public virtual void Start() {
		if(PlayerPrefs.GetInt("payment")==1){
			gameObject.active=false;
		}
	}
	
	public virtual void Main () {
	}
}
