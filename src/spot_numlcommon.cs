/*
 * Runs a lockable spot that, once unlocked, swaps itself for a matching sibling object, gives the
 * player an item, or both. Start finds the _spotmark and _spottarget children, hides them, waits a
 * frame, then searches the siblings for one whose name suffix matches its own and parks it 6 units
 * back in z. unlocksuccess and successed apply the unlocked layout, and backrefresh reverts it.
 * statesave and stateload keep the unlock flag per slot and pass the slot on to the "puzzle"
 * child.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class spot_numlcommon : MonoBehaviour
{
    public UnityEngine.Color colorstrong;

    public UnityEngine.Color colororigin;

    public UnityEngine.GameObject spotmark;

    public UnityEngine.GameObject target;

    private UnityEngine.Vector3 oposition;

    private UnityEngine.Vector3 cposition;

    private UnityEngine.Vector3 hideposition;

    public bool isunlock;

    public UnityEngine.GameObject aftergameobject;

    private UnityEngine.Vector3 spotposition;

    public bool ishaveobject;

    public bool isgiveitem;

    public UnityEngine.GameObject comingitem;

    public virtual System.Collections.IEnumerator  Start()
    {
        spotmark = transform.FindChild("_spotmark").gameObject;
        spotposition = spotmark.transform.position;
        target = transform.FindChild("_spottarget").gameObject;
        spotmark.renderer.enabled = false;
        target.renderer.enabled = false;
        // Siblings are scanned one frame after the child lookups.
        yield return null;
        for (int i = 0; i < transform.parent.childCount; i++)
        {
            // The key is this object's name from index 10 on. A sibling matches when, after
            // dropping its last 3 characters, its name from index 10 ("spot"), 9 ("path") or 5
            // ("mesh") equals that key. A later match overwrites an earlier one, so the last
            // matching sibling wins.
            if (transform.parent.GetChild(i).name.Substring(0, 4) == "spot" && transform.parent.GetChild(i).name.Substring(10, transform.parent.GetChild(i).name.Length - 13) == name.Substring(10, name.Length - 10))
            {
                aftergameobject = transform.parent.GetChild(i).gameObject;
                ishaveobject = true;
            }
            if (transform.parent.GetChild(i).name.Substring(0, 4) == "path" && transform.parent.GetChild(i).name.Substring(9, transform.parent.GetChild(i).name.Length - 12) == name.Substring(10, name.Length - 10))
            {
                aftergameobject = transform.parent.GetChild(i).gameObject;
                ishaveobject = true;
            }
            if (transform.parent.GetChild(i).name.Substring(0, 4) == "mesh" && transform.parent.GetChild(i).name.Substring(5, transform.parent.GetChild(i).name.Length - 8) == name.Substring(10, name.Length - 10))
            {
                aftergameobject = transform.parent.GetChild(i).gameObject;
                ishaveobject = true;
            }
        }
        // Assigning comingitem is what turns on the item handover.
        if (comingitem != null)
            isgiveitem = true;
        oposition = transform.position;
        if (isgiveitem)
        {
            hideposition = oposition;
            isgiveitem = true;
        }
        // hideposition is this spot's start position moved 6 back in z, for example z 2 gives z
        // -4. The sibling's real position is kept in cposition, and the sibling waits at
        // hideposition until unlock.
        if (ishaveobject)
        {
            hideposition = oposition;
            hideposition.z = hideposition.z - 6;
            cposition = aftergameobject.transform.position;
            aftergameobject.transform.position = hideposition;
        }
    }

    public virtual void  bright(bool IO)
    {
        if (IO)
            GameObject.FindGameObjectWithTag("ui_hand").SendMessage("localspoting", gameObject);
    }

    public virtual void  spacerepeat()
    {
        float distance = UnityEngine.Vector3.Distance(GameObject.FindGameObjectWithTag("playerspot").transform.position, spotmark.gameObject.transform.position);
        if (distance >= 0.7f)
            GameObject.FindGameObjectWithTag("playerspot").SendMessage("faritemrepeat", gameObject);
        else
        {
            GameObject.FindGameObjectWithTag("playerspot").SendMessage("nearitemrepeat", gameObject);
        }
    }

    /// <summary>
    /// Swaps this spot and the sibling if there is one. It then reparents comingitem next to this
    /// spot, places it at the original mark position, reports it to playerspot through getitemadd
    /// and moves the mark 6 units back in z.
    /// </summary>
    public virtual void  unlocksuccess()
    {
        isunlock = true;
        if (ishaveobject)
        {
            transform.position = hideposition;
            aftergameobject.transform.position = cposition;
        }
        if (isgiveitem)
        {
            comingitem.transform.parent = transform.parent;
            comingitem.transform.position = spotposition;
            GameObject.FindGameObjectWithTag("playerspot").SendMessage("getitemadd", comingitem);
            spotmark.transform.position = spotposition;
            float hiddenz = spotposition.z - 6;
            Vector3 markposition = spotmark.transform.position;
            markposition.z = hiddenz;
            spotmark.transform.position = markposition;
        }
    }

    /// <summary>
    /// Applies the same layout as unlocksuccess without handing over the item; stateload uses it
    /// for slots saved as unlocked.
    /// </summary>
    public virtual void  successed()
    {
        if (ishaveobject)
        {
            transform.position = hideposition;
            aftergameobject.transform.position = cposition;
        }
        if (isgiveitem)
        {
            spotmark.transform.position = spotposition;
            float hiddenz = spotposition.z - 6;
            Vector3 markposition = spotmark.transform.position;
            markposition.z = hiddenz;
            spotmark.transform.position = markposition;
        }
        isunlock = true;
    }

    /// <summary>
    /// Acts only after an unlock: it returns this spot to its start position, parks the sibling
    /// again and puts the mark back.
    /// </summary>
    public virtual void  backrefresh()
    {
        if (isunlock)
        {
            isunlock = false;
            if (ishaveobject)
                aftergameobject.transform.position = hideposition;
            transform.position = oposition;
            if (isgiveitem)
                spotmark.transform.position = spotposition;
        }
    }

    public virtual void  statesave(float slot)
    {
        // Stores "True" or "False" (bool.ToString) under the slot, the name suffix from index 10
        // and "_isunlock".
        PlayerPrefs.SetString(RuntimeServices.op_Addition(RuntimeServices.op_Addition(slot.ToString(), name.Substring(10, name.Length - 10)), "_isunlock"), isunlock.ToString());
        transform.FindChild("puzzle").SendMessage("puzzlesave", (int)slot);
    }

    public virtual void  stateload(float slot)
    {
        // Any stored value other than exactly "True" leads to backrefresh, which leaves a spot
        // that was never unlocked unchanged.
        if (PlayerPrefs.GetString(RuntimeServices.op_Addition(RuntimeServices.op_Addition(slot.ToString(), name.Substring(10, name.Length - 10)), "_isunlock")) == "True")
            successed();
        else
            backrefresh();
        transform.FindChild("puzzle").SendMessage("puzzleload", (int)slot);
    }
}
