/*
 * Runs a spot that plays a cutscene clip once and then counts as unlocked. Start finds the child
 * whose name starts with "cinema", hides its head parts, prunes its children, points its
 * short-named cameras at their targets and parks the clip inactive. When the player comes close,
 * spacerepeat asks the object tagged gamemanager to start the cutscene, and goassent then plays
 * it. Update notices when the clip ends and calls successed, which hides the spot and reveals
 * aftergameobject. The save key uses the name after its fifth character.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class spot_cinemacommonstate : MonoBehaviour
{
	public GameObject invokeitem;

	public GameObject invokeblock;

	public GameObject invokeview;

	private Vector3 spotposition;

	private GameObject spotmark;

	public GameObject cinemaclip;

	private bool playbool;

	private bool playrecord;

	private Vector3 oposition;

	private Vector3 cposition;

	private Vector3 hideposition;

	public bool ishaveobject;

	public bool isgiveitem;

	public GameObject comingitem;

	public GameObject aftergameobject;

	public bool isunlock;

	public GameObject playerhead;

	public bool afterstruggle;

	public virtual void Start()
	{
		oposition = transform.position;
		spotmark = transform.FindChild("_spotmark").gameObject;
		spotmark.renderer.enabled = false;
		spotposition = spotmark.transform.position;
		// If several children start with "cinema", the last one is used. Start throws if none
		// exists.
		int num = 0;
		while (num < transform.childCount)
		{
			if (transform.GetChild(num).gameObject.name.Substring(0, 6) == "cinema")
			{
				cinemaclip = transform.GetChild(num).gameObject;
			}
			num++;
		}
		playerhead = cinemaclip.transform.FindChild("Bip001").FindChild("Bip001 Pelvis").FindChild("Bip001 Spine").FindChild("Bip001 Spine1").FindChild("Bip001 Neck").FindChild("Bip001 Head").gameObject;
		int num2 = 0;
		while (num2 < playerhead.transform.childCount)
		{
			playerhead.transform.GetChild(num2).active = false;
			num2++;
		}
		cinemaclip.animation.Stop();
		// Keeps only children whose three-letter prefix is in the list; all others are destroyed
		// at the end of the frame.
		int num3 = 0;
		while (num3 < cinemaclip.transform.childCount)
		{
			if (cinemaclip.transform.GetChild(num3).gameObject.name.Substring(0, 3) != "Bip" && cinemaclip.transform.GetChild(num3).gameObject.name.Substring(0, 3) != "dis" && cinemaclip.transform.GetChild(num3).gameObject.name.Substring(0, 3) != "gho" && cinemaclip.transform.GetChild(num3).gameObject.name.Substring(0, 3) != "cam" && cinemaclip.transform.GetChild(num3).gameObject.name.Substring(0, 3) != "bod" && cinemaclip.transform.GetChild(num3).gameObject.name.Substring(0, 3) != "leg" && cinemaclip.transform.GetChild(num3).gameObject.name.Substring(0, 3) != "hai")
			{
				UnityEngine.Object.Destroy(cinemaclip.transform.GetChild(num3).gameObject);
			}
			num3++;
		}
		// Only a camera named with fewer than seven characters is aimed, at the child named after
		// it plus ".Target". That child must exist.
		int num4 = 0;
		while (num4 < cinemaclip.transform.childCount)
		{
			if (cinemaclip.transform.GetChild(num4).gameObject.name.Substring(0, 3) == "cam" && cinemaclip.transform.GetChild(num4).gameObject.name.Length < 7)
			{
				cinemaclip.transform.GetChild(num4).gameObject.transform.LookAt(cinemaclip.transform.FindChild(RuntimeServices.op_Addition(cinemaclip.transform.GetChild(num4).gameObject.name, ".Target")).transform.position);
			}
			num4++;
		}
		oposition = transform.position;
		hideposition = oposition;
		hideposition.y -= 3f;
		// With WrapMode.Once the clip stops at its end, which is how Update detects that the
		// cutscene has finished.
		cinemaclip.animation["cinema"].wrapMode = WrapMode.Once;
		cinemaclip.animation["cinema"].time = 0f;
		cinemaclip.active = false;
		if (comingitem != null)
		{
			isgiveitem = true;
		}
		// With a reward but no revealed object, hideposition stays at oposition, so successed
		// leaves the spot where it is.
		if (isgiveitem)
		{
			hideposition = oposition;
			isgiveitem = true;
		}
		if (ishaveobject)
		{
			hideposition = oposition;
			hideposition.y -= 3f;
			cposition = aftergameobject.transform.position;
			aftergameobject.transform.position = hideposition;
		}
	}

	/// <summary>
	/// Triggers only within 0.7 units, while not already playing, and when PlayerPrefs "difficult"
	/// is non-zero; a missing key reads as 0.
	/// </summary>
	public virtual void spacerepeat()
	{
		float distance = Vector3.Distance(GameObject.FindGameObjectWithTag("playerspot").transform.position, spotmark.gameObject.transform.position);
		if (!(distance >= 0.7f) && !playbool && PlayerPrefs.GetInt("difficult") != 0)
		{
			GameObject.FindGameObjectWithTag("gamemanager").SendMessage("cinemago", cinemaclip);
		}
	}

	/// <summary>
	/// playbool blocks new triggers from spacerepeat and tells Update that the clip is running.
	/// </summary>
	public virtual void goassent()
	{
		playbool = true;
		cinemaclip.active = true;
		cinemaclip.animation.Play();
		GetComponent<AudioSource>().Play();
	}

	/// <summary>
	/// Runs once per clip: clearing playbool stops further calls. The player is placed at the
	/// spotmark, and three named spots then start a struggle with a tagged character.
	/// </summary>
	public virtual void Update()
	{
		if (!cinemaclip.animation.IsPlaying("cinema") && playbool)
		{
			playbool = false;
			GameObject.FindGameObjectWithTag("playerspot").transform.position = spotmark.gameObject.transform.position;
			successed();
			if (gameObject.name == "spot_cinema_outdoor_mallright")
			{
				GameObject.FindGameObjectWithTag("gamemanager").SendMessage("strugglego", GameObject.FindGameObjectWithTag("eunjin").gameObject);
			}
			if (gameObject.name == "spot_cinema_preschool2f_floor")
			{
				GameObject.FindGameObjectWithTag("gamemanager").SendMessage("strugglego", GameObject.FindGameObjectWithTag("pianist").gameObject);
			}
			if (gameObject.name == "spot_cinema_mall1f_toliet")
			{
				GameObject.FindGameObjectWithTag("gamemanager").SendMessage("strugglego", GameObject.FindGameObjectWithTag("littlegirl").gameObject);
			}
		}
	}

	/// <summary>
	/// Also sends "cinemaend" when stateload restores a saved unlock.
	/// </summary>
	public virtual void successed()
	{
		cinemaclip.active = false;
		isunlock = true;
		GameObject.FindGameObjectWithTag("gamemanager").SendMessage("cinemaend");
		transform.position = hideposition;
		if (ishaveobject)
		{
			aftergameobject.transform.position = cposition;
		}
	}

	public virtual void backrefresh()
	{
		if (isunlock)
		{
			isunlock = false;
			if (ishaveobject)
			{
				aftergameobject.transform.position = hideposition;
			}
			transform.position = oposition;
		}
	}

	/// <summary>
	/// The key uses the name after its fifth character: slot 2 and "spot_cinema_door" give
	/// "2cinema_door_isunlock".
	/// </summary>
	public virtual void statesave(float slot)
	{
		PlayerPrefs.SetString(RuntimeServices.op_Addition(RuntimeServices.op_Addition(slot.ToString(), name.Substring(5, name.Length - 5)), "_isunlock"), isunlock.ToString());
		Debug.Log(PlayerPrefs.GetString(RuntimeServices.op_Addition(RuntimeServices.op_Addition(slot.ToString(), name.Substring(5, name.Length - 5)), "_isunlock")));
	}

	public virtual void stateload(float slot)
	{
		Debug.Log(PlayerPrefs.GetString(RuntimeServices.op_Addition(RuntimeServices.op_Addition(slot.ToString(), name.Substring(5, name.Length - 5)), "_isunlock")));
		string savedunlock = PlayerPrefs.GetString(RuntimeServices.op_Addition(RuntimeServices.op_Addition(slot.ToString(), name.Substring(5, name.Length - 5)), "_isunlock"));
		if (savedunlock == "True")
		{
			successed();
		}
		else
		{
			backrefresh();
		}
	}

	public virtual void Main()
	{
	}
}
