/*
 * Runs a view-only spot: it hides its marker and target children and, on each spacerepeat, reports
 * near or far to playerspot based on the distance to the marker. When near, it also sends "near"
 * to every child whose name starts with "surp".
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class spot_viewcommon : MonoBehaviour
{
    public UnityEngine.GameObject target;

    public UnityEngine.GameObject spotmark;

    public bool havesurp;

    public bool havesound;

    public virtual void  Start()
    {
        spotmark = transform.FindChild("_spotmark").gameObject;
        spotmark.renderer.enabled = false;
        target = transform.FindChild("_spottarget").gameObject;
        target.renderer.enabled = false;
        // Each child name must have at least 4 characters for the "surp" prefix test.
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).name.Substring(0, 4) == "surp")
                havesurp = true;
        }
    }

    public virtual void  bright(bool IO)
    {
        if (IO)
        {
            Debug.Log(RuntimeServices.op_Addition("view brighting spot said : ", gameObject.name));
            GameObject.FindGameObjectWithTag("ui_hand").SendMessage("localspoting", gameObject);
        }
    }

    public virtual void  spacerepeat()
    {
        // Distance is measured from the marker, not from the spot itself; 0.7 and above counts as
        // far.
        float distance = UnityEngine.Vector3.Distance(GameObject.FindGameObjectWithTag("playerspot").transform.position, spotmark.gameObject.transform.position);
        if (distance >= 0.7f)
            GameObject.FindGameObjectWithTag("playerspot").SendMessage("faritemrepeat", gameObject);
        else
        {
            GameObject.FindGameObjectWithTag("playerspot").SendMessage("nearitemrepeat", gameObject);
            // havesurp comes from the scan in Start, which saves a search of the children when
            // none start with "surp".
            if (havesurp)
            {
                for (int i = 0; i < transform.childCount; i++)
                {
                    if (transform.GetChild(i).name.Substring(0, 4) == "surp")
                        transform.GetChild(i).gameObject.SendMessage("near");
                }
            }
        }
    }
}
