/*
 * Plays a scream once when the player comes within 0.7 of the hidden _spotmark child. It stays
 * silent while the "difficult" pref is 0.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class spot_sounds : MonoBehaviour
{
    private UnityEngine.Vector3 spotposition;

    private UnityEngine.GameObject spotmark;

    private bool playbool;

    private UnityEngine.Vector3 oposition;

    private int onoffm;

    public virtual void  Start()
    {
        oposition = transform.position;
        spotmark = transform.FindChild("_spotmark").gameObject;
        spotmark.renderer.enabled = false;
        spotposition = spotmark.transform.position;
        Debug.Log(RuntimeServices.op_Addition(onoffm, "@@@@@@@@@@@@@@"));
    }

    /// <summary>
    /// onoffm latches at 1 after the first scream, so later calls within this component's lifetime
    /// return silently; playbool blocks playback whenever it is true.
    /// </summary>
    public virtual void  spacerepeat()
    {
        float distance = UnityEngine.Vector3.Distance(GameObject.FindGameObjectWithTag("playerspot").transform.position, spotmark.gameObject.transform.position);
        if (distance >= 0.7f)
            return;
        if (playbool)
            return;
        if (PlayerPrefs.GetInt("difficult") == 0)
            return;
        if (onoffm == 0)
        {
            GameObject.FindGameObjectWithTag("viewcamera").SendMessage("oneshotsound", "sound_scream");
            onoffm = 1;
        }
    }
}
