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
        spotmark = ((UnityEngine.Transform)((UnityEngine.Component)this).transform.FindChild("_spotmark")).gameObject;
        spotmark.renderer.enabled = false;
        target = ((UnityEngine.Transform)((UnityEngine.Component)this).transform.FindChild("_spottarget")).gameObject;
        target.renderer.enabled = false;
        for (int i = 0; i < ((UnityEngine.Component)this).transform.childCount; i++)
        {
            if (((UnityEngine.Object)((UnityEngine.Component)((UnityEngine.Component)this).transform.GetChild(i))).name.Substring(0, 4) == "surp")
                havesurp = true;
        }
    }

    public virtual void  bright(bool IO)
    {
        if (IO)
        {
            Debug.Log(RuntimeServices.op_Addition("view brighting spot said : ", ((UnityEngine.Object)((UnityEngine.Component)this).gameObject).name));
            GameObject.FindGameObjectWithTag("ui_hand").SendMessage("localspoting", gameObject);
        }
    }

    public virtual void  spacerepeat()
    {
        bool trueValue = true;
        float distance = UnityEngine.Vector3.Distance(GameObject.FindGameObjectWithTag("playerspot").transform.position, spotmark.gameObject.transform.position);
        if (distance >= 0.7f)
            GameObject.FindGameObjectWithTag("playerspot").SendMessage("faritemrepeat", gameObject);
        else
        {
            GameObject.FindGameObjectWithTag("playerspot").SendMessage("nearitemrepeat", gameObject);
            if (havesurp == trueValue)
            {
                for (int i = 0; i < ((UnityEngine.Component)this).transform.childCount; i++)
                {
                    if (((UnityEngine.Object)((UnityEngine.Component)((UnityEngine.Component)this).transform.GetChild(i))).name.Substring(0, 4) == "surp")
                        ((UnityEngine.Component)((UnityEngine.Component)this).transform.GetChild(i)).gameObject.SendMessage("near");
                }
            }
        }
    }
}
