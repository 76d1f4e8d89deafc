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

	public virtual IEnumerator Start()
	{
		bool flag = 1 != 0;
		int num = 0;
		while (num < base.transform.childCount)
		{
			if (((UnityEngine.Object)((Component)((Component)this).transform.GetChild(num)).gameObject).name.Substring(0, 4) == "surp")
			{
				havesurp = 1 != 0;
			}
			num++;
		}
		spotmark = ((Component)((Component)this).transform.FindChild("_spotmark")).gameObject;
		spotposition = spotmark.transform.position;
		target = ((Component)((Component)this).transform.FindChild("_spottarget")).gameObject;
		north = GameObject.FindGameObjectWithTag("north");
		mider = GameObject.FindGameObjectWithTag("mider");
		south = GameObject.FindGameObjectWithTag("south");
		((Component)this).gameObject.tag = ((UnityEngine.Object)this).name.Substring(5, 4);
		spotmark.renderer.enabled = 0 != 0;
		target.renderer.enabled = 0 != 0;
		if (usingitem != null)
		{
			usingitem.renderer.enabled = 0 != 0;
		}
		if (usingitemtwo != null)
		{
			usingitemtwo.renderer.enabled = 0 != 0;
		}
		int num2 = 0;
		while (num2 < base.transform.childCount)
		{
			if (((UnityEngine.Object)((Component)((Component)this).transform.GetChild(num2)).gameObject).name.Substring(0, 3) == "Bip")
			{
				havebiped = 1 != 0;
			}
			num2++;
		}
		int num3 = 0;
		while (num3 < base.transform.childCount)
		{
			if (((UnityEngine.Object)((Component)((Component)this).transform.GetChild(num3)).gameObject).name.Substring(0, 6) == "player" || ((UnityEngine.Object)((Component)((Component)this).transform.GetChild(num3)).gameObject).name.Substring(0, 4) == "Grou")
			{
				UnityEngine.Object.Destroy(((Component)((Component)this).transform.GetChild(num3)).gameObject);
			}
			num3++;
		}
		int num4 = 0;
		while (num4 < base.transform.childCount)
		{
			if (((UnityEngine.Object)((Component)((Component)this).transform.GetChild(num4)).gameObject).name.Substring(0, 4) == "surp")
			{
				havesurp = 1 != 0;
			}
			num4++;
		}
		yield return null;
		((Component)this).animation.Stop();
		if (havebiped == flag)
		{
			head = ((Component)this).transform.FindChild("Bip001").FindChild("Bip001 Pelvis").FindChild("Bip001 Spine").FindChild("Bip001 Spine1").FindChild("Bip001 Neck").FindChild("Bip001 Head");
			((Component)head).gameObject.SetActive(0 != 0);
			righthand = ((Component)this).transform.FindChild("Bip001").FindChild("Bip001 Pelvis").FindChild("Bip001 Spine").FindChild("Bip001 Spine1").FindChild("Bip001 Neck").FindChild("Bip001 R Clavicle").FindChild("Bip001 R UpperArm").FindChild("Bip001 R Forearm").FindChild("Bip001 R Hand");
			lefthand = ((Component)this).transform.FindChild("Bip001").FindChild("Bip001 Pelvis").FindChild("Bip001 Spine").FindChild("Bip001 Spine1").FindChild("Bip001 Neck").FindChild("Bip001 L Clavicle").FindChild("Bip001 L UpperArm").FindChild("Bip001 L Forearm").FindChild("Bip001 L Hand");
			if (righthand.childCount == 6 && lefthand.childCount == 6)
			{
				twoaction = true;
				keyitemname = ((UnityEngine.Object)righthand.GetChild(5)).name.Substring(5, ((UnityEngine.Object)righthand.GetChild(5)).name.Length - 5);
				usingitem = ((Component)righthand.GetChild(5)).gameObject;
				keyitemnametwo = ((UnityEngine.Object)lefthand.GetChild(5)).name.Substring(5, ((UnityEngine.Object)lefthand.GetChild(5)).name.Length - 5);
				usingitemtwo = ((Component)lefthand.GetChild(5)).gameObject;
			}
			else
			{
				if (righthand.childCount == 6)
				{
					keyitemname = ((UnityEngine.Object)righthand.GetChild(5)).name.Substring(5, ((UnityEngine.Object)righthand.GetChild(5)).name.Length - 5);
					usingitem = ((Component)righthand.GetChild(5)).gameObject;
				}
				if (!twoaction && lefthand.childCount == 6)
				{
					keyitemname = ((UnityEngine.Object)lefthand.GetChild(5)).name.Substring(5, ((UnityEngine.Object)lefthand.GetChild(5)).name.Length - 5);
					usingitem = ((Component)lefthand.GetChild(5)).gameObject;
				}
			}
			int num5 = 0;
			while (num5 < ((Component)this).transform.parent.childCount)
			{
				if (((UnityEngine.Object)((Component)this).transform.parent.GetChild(num5)).name.Substring(0, 4) == "spot" && ((UnityEngine.Object)((Component)this).transform.parent.GetChild(num5)).name.Substring(10, ((UnityEngine.Object)((Component)this).transform.parent.GetChild(num5)).name.Length - 13) == ((UnityEngine.Object)this).name.Substring(10, ((UnityEngine.Object)this).name.Length - 10))
				{
					aftergameobject = ((Component)((Component)this).transform.parent.GetChild(num5)).gameObject;
					ishaveobject = true;
				}
				if (((UnityEngine.Object)((Component)this).transform.parent.GetChild(num5)).name.Substring(0, 4) == "path" && ((UnityEngine.Object)((Component)this).transform.parent.GetChild(num5)).name.Substring(9, ((UnityEngine.Object)((Component)this).transform.parent.GetChild(num5)).name.Length - 12) == ((UnityEngine.Object)this).name.Substring(10, ((UnityEngine.Object)this).name.Length - 10))
				{
					aftergameobject = ((Component)((Component)this).transform.parent.GetChild(num5)).gameObject;
					ishaveobject = true;
				}
				if (((UnityEngine.Object)((Component)this).transform.parent.GetChild(num5)).name.Substring(0, 4) == "mesh" && ((UnityEngine.Object)((Component)this).transform.parent.GetChild(num5)).name.Substring(5, ((UnityEngine.Object)((Component)this).transform.parent.GetChild(num5)).name.Length - 8) == ((UnityEngine.Object)this).name.Substring(10, ((UnityEngine.Object)this).name.Length - 10))
				{
					aftergameobject = ((Component)((Component)this).transform.parent.GetChild(num5)).gameObject;
					ishaveobject = true;
				}
				num5++;
			}
			if (comingitem != null)
			{
				isgiveitem = true;
			}
			usingitem.renderer.enabled = 0 != 0;
			oposition = ((Component)this).transform.position;
			if (isgiveitem == flag)
			{
				hideposition = oposition;
				isgiveitem = 1 != 0;
			}
			if (ishaveobject == flag)
			{
				hideposition = oposition;
				hideposition.z -= 6f;
				cposition = aftergameobject.transform.position;
				aftergameobject.transform.position = hideposition;
			}
		}
	}

	public virtual void bright(bool IO)
	{
		if (IO)
		{
			Debug.Log(RuntimeServices.op_Addition("brighting spot said : ", ((UnityEngine.Object)((Component)this).gameObject).name));
			GameObject.FindGameObjectWithTag("ui_hand").SendMessage("localspoting", ((Component)this).gameObject);
		}
	}

	public virtual void spacerepeat()
	{
		bool flag = 1 != 0;
		float distance = Vector3.Distance(GameObject.FindGameObjectWithTag("playerspot").transform.position, spotmark.gameObject.transform.position);
		if (!(distance >= 0.7f))
		{
			blocjudge();
			GameObject.FindGameObjectWithTag("playerspot").SendMessage("nearitemrepeat", ((Component)this).gameObject);
			if (havesurp == flag)
			{
				int num2 = 0;
				while (num2 < base.transform.childCount)
				{
					if (((UnityEngine.Object)((Component)((Component)this).transform.GetChild(num2)).gameObject).name.Substring(0, 4) == "surp")
					{
						((Component)((Component)this).transform.GetChild(num2)).gameObject.SendMessage("near");
					}
					num2++;
				}
			}
		}
		else
		{
			GameObject.FindGameObjectWithTag("playerspot").SendMessage("faritemrepeat", ((Component)this).gameObject);
		}
	}

	public virtual void unblocktry()
	{
		((Component)this).animation.Rewind();
		if (usingitem != null)
		{
			usingitem.renderer.enabled = 1 != 0;
		}
		if (usingitemtwo != null)
		{
			usingitemtwo.renderer.enabled = 1 != 0;
		}
		((Component)this).animation.Play();
	}

	public virtual void blocjudge()
	{
		bool flag = 1 != 0;
		bool isusable = false;
		int matchcount = 0;
		if (north.transform.childCount != 0 && ((UnityEngine.Object)north.transform.GetChild(0)).name.Substring(10, ((UnityEngine.Object)north.transform.GetChild(0)).name.Length - 10) == keyitemname)
		{
			matchcount++;
		}
		if (mider.transform.childCount != 0 && ((UnityEngine.Object)mider.transform.GetChild(0)).name.Substring(10, ((UnityEngine.Object)mider.transform.GetChild(0)).name.Length - 10) == keyitemname)
		{
			matchcount++;
		}
		if (south.transform.childCount != 0 && ((UnityEngine.Object)south.transform.GetChild(0)).name.Substring(10, ((UnityEngine.Object)south.transform.GetChild(0)).name.Length - 10) == keyitemname)
		{
			matchcount++;
		}
		if (north.transform.childCount != 0 && ((UnityEngine.Object)north.transform.GetChild(0)).name.Substring(10, ((UnityEngine.Object)north.transform.GetChild(0)).name.Length - 10) == keyitemnametwo && keyitemname != string.Empty)
		{
			matchcount++;
		}
		if (mider.transform.childCount != 0 && ((UnityEngine.Object)mider.transform.GetChild(0)).name.Substring(10, ((UnityEngine.Object)mider.transform.GetChild(0)).name.Length - 10) == keyitemnametwo && keyitemname != string.Empty)
		{
			matchcount++;
		}
		if (south.transform.childCount != 0 && ((UnityEngine.Object)south.transform.GetChild(0)).name.Substring(10, ((UnityEngine.Object)south.transform.GetChild(0)).name.Length - 10) == keyitemnametwo && keyitemname != string.Empty)
		{
			matchcount++;
		}
		if (twoaction == flag)
		{
			if (matchcount > 1)
			{
				isusable = 1 != 0;
			}
		}
		else if (matchcount > 0)
		{
			isusable = 1 != 0;
		}
		Debug.Log(RuntimeServices.op_Addition("!judge", matchcount));
		if (isusable == flag)
		{
			((UnityEngine.Object)((Component)this).gameObject).name = RuntimeServices.op_Addition("spot_usei_", ((UnityEngine.Object)((Component)this).gameObject).name.Substring(10, ((UnityEngine.Object)((Component)this).gameObject).name.Length - 10));
		}
		else
		{
			((UnityEngine.Object)((Component)this).gameObject).name = RuntimeServices.op_Addition("spot_bloc_", ((UnityEngine.Object)((Component)this).gameObject).name.Substring(10, ((UnityEngine.Object)((Component)this).gameObject).name.Length - 10));
		}
	}

	public virtual void useistop()
	{
		if (usingitem != null)
		{
			((Component)this).animation.Rewind();
			((Component)this).animation.Stop();
			usingitem.renderer.enabled = 0 != 0;
			if (usingitemtwo != null)
			{
				usingitemtwo.renderer.enabled = 0 != 0;
			}
		}
	}

	public virtual void useisuccess()
	{
		bool flag = 1 != 0;
		useistop();
		isunlock = 1 != 0;
		if (ishaveobject == flag)
		{
			((Component)this).transform.position = hideposition;
			aftergameobject.transform.position = cposition;
		}
		if (isgiveitem == flag)
		{
			comingitem.transform.parent = ((Component)this).transform.parent;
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
		if (isremoveitem == flag)
		{
			GameObject.FindGameObjectWithTag("ui_item").SendMessage("useiremove", RuntimeServices.op_Addition("spot_geti_", keyitemname));
		}
		if (isremoveitemtwo == flag)
		{
			GameObject.FindGameObjectWithTag("ui_item").SendMessage("useiremove", RuntimeServices.op_Addition("spot_geti_", keyitemnametwo));
		}
		if (((UnityEngine.Object)((Component)this).gameObject).name.Substring(10, ((UnityEngine.Object)((Component)this).gameObject).name.Length - 10) == "preschool2f_verandadoor")
		{
			Application.LoadLevel(2);
		}
	}

	public virtual void successed()
	{
		bool flag = 1 != 0;
		if (ishaveobject == flag)
		{
			((Component)this).transform.position = hideposition;
			aftergameobject.transform.position = cposition;
		}
		if (isgiveitem == flag)
		{
			spotmark.transform.position = spotposition;
			float z = spotposition.z - 6f;
			Vector3 position = spotmark.transform.position;
			position.z = z;
			spotmark.transform.position = position;
		}
		isunlock = 1 != 0;
	}

	public virtual void backrefresh()
	{
		bool flag = 1 != 0;
		if (isunlock == flag)
		{
			isunlock = false;
			if (ishaveobject == flag)
			{
				aftergameobject.transform.position = hideposition;
				((Component)this).transform.position = oposition;
			}
			if (isgiveitem == flag)
			{
				spotmark.transform.position = spotposition;
			}
		}
	}

	public virtual void statesave(float slot)
	{
		PlayerPrefs.SetString(RuntimeServices.op_Addition(RuntimeServices.op_Addition(slot.ToString(), ((UnityEngine.Object)this).name.Substring(10, ((UnityEngine.Object)this).name.Length - 10)), "_isunlock"), isunlock.ToString());
	}

	public virtual void stateload(float slot)
	{
		string savedunlock = PlayerPrefs.GetString(RuntimeServices.op_Addition(RuntimeServices.op_Addition(slot.ToString(), ((UnityEngine.Object)this).name.Substring(10, ((UnityEngine.Object)this).name.Length - 10)), "_isunlock"));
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
