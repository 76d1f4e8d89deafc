/*
 * Makes a pickable scene item react to the player: it whitens and marks itself when pointed at,
 * reports whether it is near or far to the object tagged "playerspot", shrinks for preview or
 * inventory, and drops back at the player's position. Start must run before the other methods,
 * because it captures the scale, rotation and first-material colour that droped and bright(false)
 * restore. statesave writes the item's world position and parent name under keys built from the
 * slot number and object name. The stateload coroutine reads them back, reparents first and then
 * applies the saved position.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class spot_geticommon : MonoBehaviour
{
    public float previewscale;

    private UnityEngine.Quaternion rotateorigin;

    private float yorigin;

    public float ydis;

    public float eulerX;

    public float eulerY;

    private UnityEngine.Color colororigin;

    private UnityEngine.Color colorstrong;

    private UnityEngine.Vector3 scaleorigin;

    public string temp________________;

    public string combineobject;

    public bool com_itemcreat;

    public UnityEngine.GameObject com_item;

    public bool havesound;

    public virtual void  Start()
    {
        // A ydis of 0 counts as unset; droped subtracts ydis from the player's y, so the default
        // -0.02 puts the item 0.02 above the player.
        if (ydis == 0)
            ydis = -0.02f;
        // The name must have at least 9 characters or Substring throws; when characters 5 to 8
        // read "geti", the object gets layer 11 and the tag "geti".
        if (gameObject.name.Substring(5, 4) == "geti")
        {
            gameObject.layer = 11;
            gameObject.tag = gameObject.name.Substring(5, 4);
        }
        scaleorigin = transform.localScale;
        rotateorigin = transform.rotation;
        // Only the first material's _Color is captured; colorstrong keeps its alpha but gets pure
        // white RGB.
        colororigin = renderer.materials[0].GetColor("_Color");
        colorstrong = colororigin;
        colorstrong.r = 1;
        colorstrong.g = 1;
        colorstrong.b = 1;
        // A previewscale of 0 becomes 50, which previews and keeped turn into a uniform scale of
        // 0.5.
        if (previewscale == 0 || RuntimeServices.EqualityOperator(previewscale, null))
            previewscale = 50;
    }

    /// <summary>
    /// On true, whitens the item, reports it to ui_hand through localspoting and spawns an itemsign
    /// prefab; on false, only restores the colour. Each true call creates a new sign, and nothing
    /// in this method removes earlier ones.
    /// </summary>
    public virtual void  bright(bool IO)
    {
        if (IO)
        {
            renderer.materials[0].SetColor("_Color", colorstrong);
            GameObject.FindGameObjectWithTag("ui_hand").SendMessage("localspoting", gameObject);
            GameObject signobject = (GameObject)UnityEngine.Object.Instantiate((GameObject)Resources.Load("prefab/itemsign", typeof(GameObject)));
            signobject.transform.position = transform.position;
            // The sign keeps the item's x and z, with y raised by 0.1.
            float signy = transform.position.y + 0.1f;
            Vector3 signposition = signobject.transform.position;
            signposition.y = signy;
            signobject.transform.position = signposition;
        }
        else
            renderer.materials[0].SetColor("_Color", colororigin);
    }

    public virtual void  spacerepeat()
    {
        float distance = UnityEngine.Vector3.Distance(GameObject.FindGameObjectWithTag("playerspot").transform.position, gameObject.transform.position);
        // The threshold is inclusive on the far side: a distance of 0.69 sends nearitemrepeat, and
        // 0.7 sends faritemrepeat.
        if (distance >= 0.7f)
            GameObject.FindGameObjectWithTag("playerspot").SendMessage("faritemrepeat", gameObject);
        else
        {
            GameObject.FindGameObjectWithTag("playerspot").SendMessage("nearitemrepeat", gameObject);
        }
    }

    /// <summary>
    /// Sets an absolute uniform scale of previewscale/100 that ignores scaleorigin, so 50 gives
    /// (0.5, 0.5, 0.5).
    /// </summary>
    public virtual void  previews()
    {
        Vector3 scalex = transform.localScale;
        scalex.x = previewscale / 100;
        transform.localScale = scalex;
        Vector3 scaley = transform.localScale;
        scaley.y = previewscale / 100;
        transform.localScale = scaley;
        Vector3 scalez = transform.localScale;
        scalez.z = previewscale / 100;
        transform.localScale = scalez;
    }

    /// <summary>
    /// Same scaling as previews; stateload calls it for items restored into a parent that is
    /// neither a road nor sourceready.
    /// </summary>
    public virtual void  keeped()
    {
        Vector3 scalex = transform.localScale;
        scalex.x = previewscale / 100;
        transform.localScale = scalex;
        Vector3 scaley = transform.localScale;
        scaley.y = previewscale / 100;
        transform.localScale = scaley;
        Vector3 scalez = transform.localScale;
        scalez.z = previewscale / 100;
        transform.localScale = scalez;
    }

    /// <summary>
    /// Sends far first and near last so the player object sees the item leave and return. In
    /// between it restores the original scale, rotation and colour, then moves the item to the
    /// player's x and z, with y = player y - ydis (player y 1.0 with ydis -0.02 gives 1.02).
    /// </summary>
    public virtual void  droped()
    {
        GameObject.FindGameObjectWithTag("playerspot").SendMessage("faritemrepeat", gameObject);
        transform.localScale = scaleorigin;
        float playerx = GameObject.FindGameObjectWithTag("playerspot").transform.position.x;
        Vector3 positionx = transform.position;
        positionx.x = playerx;
        transform.position = positionx;
        float playery = GameObject.FindGameObjectWithTag("playerspot").transform.position.y - ydis;
        Vector3 positiony = transform.position;
        positiony.y = playery;
        transform.position = positiony;
        float playerz = GameObject.FindGameObjectWithTag("playerspot").transform.position.z;
        Vector3 positionz = transform.position;
        positionz.z = playerz;
        transform.position = positionz;
        transform.rotation = rotateorigin;
        renderer.materials[0].SetColor("_Color", colororigin);
        GameObject.FindGameObjectWithTag("playerspot").SendMessage("nearitemrepeat", gameObject);
    }

    public virtual void  statesave(float slot)
    {
        // Keys join the slot, the object name and a suffix: slot 1 and name "box" give "1box_x";
        // transform.parent must not be null when _parent is written.
        PlayerPrefs.SetFloat(RuntimeServices.op_Addition(RuntimeServices.op_Addition(slot.ToString(), name), "_x"), transform.position.x);
        PlayerPrefs.SetFloat(RuntimeServices.op_Addition(RuntimeServices.op_Addition(slot.ToString(), name), "_y"), transform.position.y);
        PlayerPrefs.SetFloat(RuntimeServices.op_Addition(RuntimeServices.op_Addition(slot.ToString(), name), "_z"), transform.position.z);
        PlayerPrefs.SetString(RuntimeServices.op_Addition(RuntimeServices.op_Addition(slot.ToString(), name), "_parent"), transform.parent.gameObject.name);
    }

    /// <summary>
    /// Saved parent names starting with "road" are matched by exact name among road-tagged objects;
    /// the exact name "sourceready" maps to that tag; any other name is cut to its first five
    /// characters and used as a tag. The saved name needs at least 4 characters, and 5 for the last
    /// branch.
    /// </summary>
    public virtual System.Collections.IEnumerator  stateload(float slot)
    {
        transform.localScale = scaleorigin;
        if (PlayerPrefs.GetString(RuntimeServices.op_Addition(RuntimeServices.op_Addition(slot.ToString(), name), "_parent")).Substring(0, 4) == "road")
        {
            string parentname = PlayerPrefs.GetString(RuntimeServices.op_Addition(RuntimeServices.op_Addition(slot.ToString(), name), "_parent"));
            GameObject[] roads = GameObject.FindGameObjectsWithTag("road");
            // If no road has the saved name, the parent stays unchanged and only the position is
            // restored.
            for (int i = 0; i < roads.Length; i++)
            {
                if (roads[i].name == parentname)
                {
                    transform.parent = roads[i].transform;
                    break;
                }
            }
        }
        else if (PlayerPrefs.GetString(RuntimeServices.op_Addition(RuntimeServices.op_Addition(slot.ToString(), name), "_parent")) == "sourceready")
        {
            transform.parent = GameObject.FindGameObjectWithTag("sourceready").transform;
        }
        else
        {
            keeped();
            // The item is scaled with keeped and parented to the object whose tag is the name's
            // first five characters. That object's parent then receives "success" plus that
            // object's name, with this item as the argument.
            transform.parent = GameObject.FindGameObjectWithTag(PlayerPrefs.GetString(RuntimeServices.op_Addition(RuntimeServices.op_Addition(slot.ToString(), name), "_parent")).Substring(0, 5)).gameObject.transform;
            GameObject.FindGameObjectWithTag(PlayerPrefs.GetString(RuntimeServices.op_Addition(RuntimeServices.op_Addition(slot.ToString(), name), "_parent")).Substring(0, 5)).gameObject.transform.parent.SendMessage(RuntimeServices.op_Addition("success", GameObject.FindGameObjectWithTag(PlayerPrefs.GetString(RuntimeServices.op_Addition(RuntimeServices.op_Addition(slot.ToString(), name), "_parent")).Substring(0, 5)).gameObject.name), gameObject);
            // Waits 0.2 seconds before applying the position, giving the success handler a chance
            // to act first.
            yield return new WaitForSeconds(0.2f);
        }
        // The saved values are world coordinates and are applied after reparenting, so the item
        // ends at the saved spot under any parent.
        float loadedx = PlayerPrefs.GetFloat(RuntimeServices.op_Addition(RuntimeServices.op_Addition(slot.ToString(), name), "_x"));
        Vector3 positionx = transform.position;
        positionx.x = loadedx;
        transform.position = positionx;
        float loadedy = PlayerPrefs.GetFloat(RuntimeServices.op_Addition(RuntimeServices.op_Addition(slot.ToString(), name), "_y"));
        Vector3 positiony = transform.position;
        positiony.y = loadedy;
        transform.position = positiony;
        float loadedz = PlayerPrefs.GetFloat(RuntimeServices.op_Addition(RuntimeServices.op_Addition(slot.ToString(), name), "_z"));
        Vector3 positionz = transform.position;
        positionz.z = loadedz;
        transform.position = positionz;
    }
}
