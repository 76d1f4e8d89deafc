/*
 * Destroys its own game object as soon as Start runs.
 */
using UnityEngine;
[System.Serializable]
public class directlightdead : MonoBehaviour {
	public virtual void Start() {
		Object.Destroy(gameObject);
	}
	
	public virtual void Main () {
	}
}
