/*
 * Component with empty Start and Update, so attaching it adds no behavior.
 */
using UnityEngine;

[System.Serializable]
public class semirunpoint : MonoBehaviour {

	public void Start () {
	
	}
	
	public void Update () {
	
	}
}
