/*
 * Runs a lockable interaction spot that needs key items. At startup it reads its child objects and
 * its rig's hands to learn which items unlock it, and it finds a sibling object to reveal on
 * success. While the player is close, spacerepeat calls blocjudge, which checks the holders tagged
 * north, mider and south for those items and renames the spot to spot_usei_ or spot_bloc_.
 * useisuccess and successed move objects between hideposition, cposition and oposition, and
 * backrefresh moves them back. statesave and stateload keep isunlock in PlayerPrefs under a key
 * built from the name's suffix after its tenth character.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class spot_bloccommon : MonoBehaviour
{
	private GameObject spotmark;

	private GameObject target;

	private GameObject north;

	private GameObject mider;

	private GameObject south;

	private Vector3 oposition;

	private Vector3 cposition;

	private Vector3 hideposition;

	public bool havesurp;

	private Transform head;

	private Transform righthand;

	private Transform lefthand;

	public GameObject usingitem;

	public GameObject usingitemtwo;

	public string keyitemname;

	public string keyitemnametwo;

	public bool isunlock;

	public GameObject aftergameobject;

	private Vector3 spotposition;

	public bool ishaveobject;

	public bool isgiveitem;

	public GameObject comingitem;

	public bool isremoveitem;

	public bool isremoveitemtwo;

	private bool havebiped;

	public bool twoaction;

	/// <summary>
	/// Runs as a coroutine. Each child name must have at least four characters, and at least six in
	/// the destroy loop, because Substring throws when the string is shorter.
	/// </summary>
	public virtual IEnumerator Start()
	{
		int num = 0;
		while (num < transform.childCount)
		{
			if (transform.GetChild(num).gameObject.name.Substring(0, 4) == "surp")
			{
				havesurp = true;
			}
			num++;
		}
		spotmark = transform.FindChild("_spotmark").gameObject;
		spotposition = spotmark.transform.position;
		target = transform.FindChild("_spottarget").gameObject;
		north = GameObject.FindGameObjectWithTag("north");
		mider = GameObject.FindGameObjectWithTag("mider");
		south = GameObject.FindGameObjectWithTag("south");
		// The tag is four characters from index 5; a spot named "spot_bloc_gate" gets the tag
		// "bloc". This must be a tag that is already defined in the project.
		gameObject.tag = name.Substring(5, 4);
		spotmark.renderer.enabled = false;
		target.renderer.enabled = false;
		if (usingitem != null)
		{
			usingitem.renderer.enabled = false;
		}
		if (usingitemtwo != null)
		{
			usingitemtwo.renderer.enabled = false;
		}
		int num2 = 0;
		while (num2 < transform.childCount)
		{
			if (transform.GetChild(num2).gameObject.name.Substring(0, 3) == "Bip")
			{
				havebiped = true;
			}
			num2++;
		}
		// Object.Destroy takes effect only at the end of the frame, so the indices stay valid
		// during this loop.
		int num3 = 0;
		while (num3 < transform.childCount)
		{
			if (transform.GetChild(num3).gameObject.name.Substring(0, 6) == "player" || transform.GetChild(num3).gameObject.name.Substring(0, 4) == "Grou")
			{
				UnityEngine.Object.Destroy(transform.GetChild(num3).gameObject);
			}
			num3++;
		}
		// Waits one frame so the destroyed children are gone before the animation is stopped and
		// the bones are looked up.
		yield return null;
		animation.Stop();
		if (havebiped)
		{
			head = transform.FindChild("Bip001").FindChild("Bip001 Pelvis").FindChild("Bip001 Spine").FindChild("Bip001 Spine1").FindChild("Bip001 Neck").FindChild("Bip001 Head");
			head.gameObject.SetActive(false);
			righthand = transform.FindChild("Bip001").FindChild("Bip001 Pelvis").FindChild("Bip001 Spine").FindChild("Bip001 Spine1").FindChild("Bip001 Neck").FindChild("Bip001 R Clavicle").FindChild("Bip001 R UpperArm").FindChild("Bip001 R Forearm").FindChild("Bip001 R Hand");
			lefthand = transform.FindChild("Bip001").FindChild("Bip001 Pelvis").FindChild("Bip001 Spine").FindChild("Bip001 Spine1").FindChild("Bip001 Neck").FindChild("Bip001 L Clavicle").FindChild("Bip001 L UpperArm").FindChild("Bip001 L Forearm").FindChild("Bip001 L Hand");
			// A hand with six children holds a key item at index 5. The key name is that child's
			// name after its first five characters, so a child named "hold_lamp" gives "lamp".
			// When both hands hold an item, both keys are needed.
			if (righthand.childCount == 6 && lefthand.childCount == 6)
			{
				twoaction = true;
				keyitemname = righthand.GetChild(5).name.Substring(5, righthand.GetChild(5).name.Length - 5);
				usingitem = righthand.GetChild(5).gameObject;
				keyitemnametwo = lefthand.GetChild(5).name.Substring(5, lefthand.GetChild(5).name.Length - 5);
				usingitemtwo = lefthand.GetChild(5).gameObject;
			}
			else
			{
				if (righthand.childCount == 6)
				{
					keyitemname = righthand.GetChild(5).name.Substring(5, righthand.GetChild(5).name.Length - 5);
					usingitem = righthand.GetChild(5).gameObject;
				}
				if (!twoaction && lefthand.childCount == 6)
				{
					keyitemname = lefthand.GetChild(5).name.Substring(5, lefthand.GetChild(5).name.Length - 5);
					usingitem = lefthand.GetChild(5).gameObject;
				}
			}
			// Finds a sibling whose name suffix equals this spot's suffix after character 10. The
			// sibling's suffix starts at character 10 for spot, 9 for path and 5 for mesh, and its
			// last three characters are dropped. If several siblings match, the last one wins.
			int num5 = 0;
			while (num5 < transform.parent.childCount)
			{
				if (transform.parent.GetChild(num5).name.Substring(0, 4) == "spot" && transform.parent.GetChild(num5).name.Substring(10, transform.parent.GetChild(num5).name.Length - 13) == name.Substring(10, name.Length - 10))
				{
					aftergameobject = transform.parent.GetChild(num5).gameObject;
					ishaveobject = true;
				}
				if (transform.parent.GetChild(num5).name.Substring(0, 4) == "path" && transform.parent.GetChild(num5).name.Substring(9, transform.parent.GetChild(num5).name.Length - 12) == name.Substring(10, name.Length - 10))
				{
					aftergameobject = transform.parent.GetChild(num5).gameObject;
					ishaveobject = true;
				}
				if (transform.parent.GetChild(num5).name.Substring(0, 4) == "mesh" && transform.parent.GetChild(num5).name.Substring(5, transform.parent.GetChild(num5).name.Length - 8) == name.Substring(10, name.Length - 10))
				{
					aftergameobject = transform.parent.GetChild(num5).gameObject;
					ishaveobject = true;
				}
				num5++;
			}
			if (comingitem != null)
			{
				isgiveitem = true;
			}
			// On a rig, usingitem must be set here, either from a hand or from the inspector;
			// otherwise this line throws.
			usingitem.renderer.enabled = false;
			oposition = transform.position;
			if (isgiveitem)
			{
				hideposition = oposition;
				isgiveitem = true;
			}
			// Swaps the two objects. The revealed object waits 6 units behind the spot on z, and
			// its real position is kept in cposition for useisuccess and successed.
			if (ishaveobject)
			{
				hideposition = oposition;
				hideposition.z -= 6f;
				cposition = aftergameobject.transform.position;
				aftergameobject.transform.position = hideposition;
			}
		}
	}

	/// <summary>
	/// Does something only when IO is true: it passes this spot to the object tagged ui_hand.
	/// </summary>
	public virtual void bright(bool IO)
	{
		if (IO)
		{
			Debug.Log(RuntimeServices.op_Addition("brighting spot said : ", gameObject.name));
			GameObject.FindGameObjectWithTag("ui_hand").SendMessage("localspoting", gameObject);
		}
	}

	/// <summary>
	/// Distance is measured to the spotmark and not to the spot itself, so moving the spotmark away
	/// takes the spot out of reach.
	/// </summary>
	public virtual void spacerepeat()
	{
		float distance = Vector3.Distance(GameObject.FindGameObjectWithTag("playerspot").transform.position, spotmark.gameObject.transform.position);
		if (!(distance >= 0.7f))
		{
			blocjudge();
			GameObject.FindGameObjectWithTag("playerspot").SendMessage("nearitemrepeat", gameObject);
			if (havesurp)
			{
				int num2 = 0;
				while (num2 < transform.childCount)
				{
					if (transform.GetChild(num2).gameObject.name.Substring(0, 4) == "surp")
					{
						transform.GetChild(num2).gameObject.SendMessage("near");
					}
					num2++;
				}
			}
		}
		else
		{
			GameObject.FindGameObjectWithTag("playerspot").SendMessage("faritemrepeat", gameObject);
		}
	}

	/// <summary>
	/// Rewinds first so the use animation always plays from its start, with the held items shown.
	/// </summary>
	public virtual void unblocktry()
	{
		animation.Rewind();
		if (usingitem != null)
		{
			usingitem.renderer.enabled = true;
		}
		if (usingitemtwo != null)
		{
			usingitemtwo.renderer.enabled = true;
		}
		animation.Play();
	}

	/// <summary>
	/// Each holder's first child is compared, from character 10, with both keys, so one holder can
	/// add at most one match per key. For example, with twoaction set, north holding key one and
	/// south holding key two, the count is 2 and the spot becomes usable. Both name prefixes are
	/// ten characters long, so the suffix stays the same over repeated renames.
	/// </summary>
	public virtual void blocjudge()
	{
		bool isusable = false;
		int matchcount = 0;
		if (north.transform.childCount != 0 && north.transform.GetChild(0).name.Substring(10, north.transform.GetChild(0).name.Length - 10) == keyitemname)
		{
			matchcount++;
		}
		if (mider.transform.childCount != 0 && mider.transform.GetChild(0).name.Substring(10, mider.transform.GetChild(0).name.Length - 10) == keyitemname)
		{
			matchcount++;
		}
		if (south.transform.childCount != 0 && south.transform.GetChild(0).name.Substring(10, south.transform.GetChild(0).name.Length - 10) == keyitemname)
		{
			matchcount++;
		}
		if (north.transform.childCount != 0 && north.transform.GetChild(0).name.Substring(10, north.transform.GetChild(0).name.Length - 10) == keyitemnametwo && keyitemnametwo != string.Empty)
		{
			matchcount++;
		}
		if (mider.transform.childCount != 0 && mider.transform.GetChild(0).name.Substring(10, mider.transform.GetChild(0).name.Length - 10) == keyitemnametwo && keyitemnametwo != string.Empty)
		{
			matchcount++;
		}
		if (south.transform.childCount != 0 && south.transform.GetChild(0).name.Substring(10, south.transform.GetChild(0).name.Length - 10) == keyitemnametwo && keyitemnametwo != string.Empty)
		{
			matchcount++;
		}
		if (twoaction)
		{
			if (matchcount > 1)
			{
				isusable = true;
			}
		}
		else if (matchcount > 0)
		{
			isusable = true;
		}
		Debug.Log(RuntimeServices.op_Addition("!judge", matchcount));
		if (isusable)
		{
			gameObject.name = RuntimeServices.op_Addition("spot_usei_", gameObject.name.Substring(10, gameObject.name.Length - 10));
		}
		else
		{
			gameObject.name = RuntimeServices.op_Addition("spot_bloc_", gameObject.name.Substring(10, gameObject.name.Length - 10));
		}
	}

	/// <summary>
	/// Does nothing unless usingitem is set; only then is usingitemtwo hidden as well.
	/// </summary>
	public virtual void useistop()
	{
		if (usingitem != null)
		{
			animation.Rewind();
			animation.Stop();
			usingitem.renderer.enabled = false;
			if (usingitemtwo != null)
			{
				usingitemtwo.renderer.enabled = false;
			}
		}
	}

	/// <summary>
	/// Plays the full success: reveals the object, hands over the reward, plays a sound and removes
	/// the used items from the UI.
	/// </summary>
	public virtual void useisuccess()
	{
		useistop();
		isunlock = true;
		if (ishaveobject)
		{
			transform.position = hideposition;
			aftergameobject.transform.position = cposition;
		}
		// The reward moves under this spot's parent at the spotmark's first position. The spotmark
		// is then pushed 6 units back on z, so spacerepeat no longer reaches it.
		if (isgiveitem)
		{
			comingitem.transform.parent = transform.parent;
			comingitem.transform.position = spotposition;
			GameObject.FindGameObjectWithTag("playerspot").SendMessage("getitemadd", comingitem);
			spotmark.transform.position = spotposition;
			float z = spotposition.z - 6f;
			Vector3 position = spotmark.transform.position;
			position.z = z;
			spotmark.transform.position = position;
			GameObject.FindGameObjectWithTag("viewcamera").SendMessage("oneshotsound", "useiitemdrop");
		}
		else
		{
			GameObject.FindGameObjectWithTag("viewcamera").SendMessage("oneshotsound", "useibeat");
		}
		// Items are removed by inventory name, which is "spot_geti_" followed by the key name.
		if (isremoveitem)
		{
			GameObject.FindGameObjectWithTag("ui_item").SendMessage("useiremove", RuntimeServices.op_Addition("spot_geti_", keyitemname));
		}
		if (isremoveitemtwo)
		{
			GameObject.FindGameObjectWithTag("ui_item").SendMessage("useiremove", RuntimeServices.op_Addition("spot_geti_", keyitemnametwo));
		}
		if (gameObject.name.Substring(10, gameObject.name.Length - 10) == "preschool2f_verandadoor")
		{
			Application.LoadLevel(2);
		}
	}

	/// <summary>
	/// Same end state as useisuccess, but without sounds, reward handover or item removal;
	/// stateload uses it to restore a saved unlock.
	/// </summary>
	public virtual void successed()
	{
		if (ishaveobject)
		{
			transform.position = hideposition;
			aftergameobject.transform.position = cposition;
		}
		if (isgiveitem)
		{
			spotmark.transform.position = spotposition;
			float z = spotposition.z - 6f;
			Vector3 position = spotmark.transform.position;
			position.z = z;
			spotmark.transform.position = position;
		}
		isunlock = true;
	}

	/// <summary>
	/// Does nothing unless the spot is unlocked. It puts the revealed object back into hiding,
	/// returns the spot to oposition and returns the spotmark to its start position.
	/// </summary>
	public virtual void backrefresh()
	{
		if (isunlock)
		{
			isunlock = false;
			if (ishaveobject)
			{
				aftergameobject.transform.position = hideposition;
				transform.position = oposition;
			}
			if (isgiveitem)
			{
				spotmark.transform.position = spotposition;
			}
		}
	}

	/// <summary>
	/// The key is the slot, the name suffix and "_isunlock"; slot 1 and spot "spot_bloc_gate" give
	/// "1gate_isunlock". The value is "True" or "False".
	/// </summary>
	public virtual void statesave(float slot)
	{
		PlayerPrefs.SetString(RuntimeServices.op_Addition(RuntimeServices.op_Addition(slot.ToString(), name.Substring(10, name.Length - 10)), "_isunlock"), isunlock.ToString());
	}

	public virtual void stateload(float slot)
	{
		// A missing key reads as an empty string, so an unsaved spot is reset through backrefresh.
		string savedunlock = PlayerPrefs.GetString(RuntimeServices.op_Addition(RuntimeServices.op_Addition(slot.ToString(), name.Substring(10, name.Length - 10)), "_isunlock"));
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
