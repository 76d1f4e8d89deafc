/*
 * Plays a looping struggle animation at the player figure's pose and drives a "strugglecamera" and
 * "struggletarget" pair. Start finds the Camera001 rig and creates four empty children, so it must
 * run before struggle or Update. struggle() snaps to the figure and decides from its yaw whether
 * the view is mirrored. Each Update copies the right camera and its target, with local X negated,
 * into the left pair. It then moves the struggle pair onto either the left or the right pair.
 * struggleoff() cross-fades to the matching escape clip and re-enables blacking.
 */
using UnityEngine;

public class strugglefigure : MonoBehaviour
{
	public GameObject looktarget;		//   look target. 
	public GameObject playerspot;
	public GameObject playerfigure;  		//   Character object 
	string direction = "front";       		//   direction of struggle.
	public bool mirror;
	public GameObject strugglecamera;
	GameObject struggletarget;
	GameObject rightcamera;
	GameObject leftcamera;
	GameObject righttarget;
	GameObject lefttarget;

	public virtual void Start () 
	{
		// blacking stays off until struggleoff turns it back on.
		this.GetComponent<blacking>().enabled = false;
		playerspot = GameObject.FindGameObjectWithTag ("playerspot").gameObject;
		playerfigure = GameObject.FindGameObjectWithTag ("playerfigure").gameObject;
		this.animation.Stop ();
		// Transform.FindChild searches direct children by name. A missing child makes .gameObject
		// throw, stopping Start before the other objects are created.
		rightcamera = this.transform.FindChild("Camera001").gameObject;
		righttarget = this.transform.FindChild("Camera001.Target").gameObject;
		strugglecamera = new GameObject("strugglecamera");
		// The created objects sit under this transform, so their localPosition uses the same space
		// as the direct child Camera001 it mirrors.
		strugglecamera.transform.parent = this.transform;
		struggletarget = new GameObject("struggletarget");
		struggletarget.transform.parent = this.transform;
		leftcamera = new GameObject("leftcamera");
		leftcamera.transform.parent = this.transform;
		lefttarget = new GameObject("lefttarget");
		lefttarget.transform.parent = this.transform;
	}
	
	public virtual void struggle (string takedir) 
	{
		Debug.Log(takedir);
		direction = takedir;
		// A clip named "struggle_" plus takedir must exist. Otherwise the indexer yields null and
		// this line throws.
		this.animation["struggle_" + takedir].wrapMode = WrapMode.Loop;
		this.animation["struggle_" + takedir].time = 0;
		this.animation.CrossFade("struggle_" + takedir, 0.5f);
		
		// Re-fetched from under playerspot on each call, so struggleoff later uses the figure
		// found here.
		playerfigure = playerspot.transform.FindChild ("playerfigure").gameObject;
		this.transform.position = playerfigure.transform.position;
		this.transform.rotation = playerfigure.transform.rotation;
		
		Debug.Log(playerfigure.transform.eulerAngles.y + "asdfasdfasdfasdfasdf")
;		
		// eulerAngles.y lies in [0, 360), and any yaw below 160 mirrors the view. Example: 90
		// gives mirror true, while 200 gives mirror false.
		if(!(playerfigure.transform.eulerAngles.y >= 160))
		{
			mirror = true;
		}else 
		{
			mirror = false;
		}
	}

	public virtual void struggleoff (  ) 
	{
		// Reuses the direction from the last struggle call, "front" if none.
		this.animation.CrossFade("escape_" + direction, 0.3f);
		this.transform.position = playerfigure.transform.position;
		this.transform.rotation = playerfigure.transform.rotation;
		this.GetComponent<blacking>().enabled = true;
	}

	
	public virtual void Update () 
	{
		
		rightcamera.transform.LookAt(righttarget.transform);
		// Reflects the right camera across local X. Example: right at (1.5, 2, -3) puts left at
		// (-1.5, 2, -3).
		float offsetxr = rightcamera.transform.localPosition.x * -1;
		Vector3 copyposition = leftcamera.transform.localPosition;	
		copyposition.x = offsetxr;					
		leftcamera.transform.localPosition = copyposition;	
		float offsetyr = rightcamera.transform.localPosition.y;		
		Vector3 copypositiond = leftcamera.transform.localPosition;	
		copypositiond.y = offsetyr;					
		leftcamera.transform.localPosition = copypositiond;	
		float offsetzr = rightcamera.transform.localPosition.z; 		
		Vector3 copypositiondz = leftcamera.transform.localPosition;	
		copypositiondz.z = offsetzr;					
		leftcamera.transform.localPosition = copypositiondz;	
		
		float offsetxrt = righttarget.transform.localPosition.x * -1; 	
		Vector3 copypositiont = lefttarget.transform.localPosition;	
		copypositiont.x = offsetxrt;					
		lefttarget.transform.localPosition = copypositiont;	
		float offsetyrt = righttarget.transform.localPosition.y;		
		Vector3 copypositiondt = lefttarget.transform.localPosition;	
		copypositiondt.y= offsetyrt;					
		lefttarget.transform.localPosition = copypositiondt;	
		float offsetzrt = righttarget.transform.localPosition.z; 
		Vector3 copypositiondzt = lefttarget.transform.localPosition;	
		copypositiondzt.z = offsetzrt;					
		lefttarget.transform.localPosition = copypositiondzt;
		// The aim uses struggletarget's position from before this frame's move below, so the view
		// lags the target by one frame.
		strugglecamera.transform.LookAt(struggletarget.transform);
		if ( mirror )
		{			
			strugglecamera.transform.position = leftcamera.transform.position;
			struggletarget.transform.position = lefttarget.transform.position;	
		}
		else
		{
			strugglecamera.transform.position = rightcamera.transform.position;
			struggletarget.transform.position = righttarget.transform.position;
		}
					
	}
}
