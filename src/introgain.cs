using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class introgain : MonoBehaviour
{
    // The two eye GameObjects whose emotion texture is changed directly
    public GameObject gaineyeleft;
    public GameObject gaineyeright;

    /// <summary>
    /// Each texture is loaded by path from a Resources folder. A missing path makes Resources.Load
    /// return null, so the eye is left without a texture rather than raising an error.
    /// </summary>
    public virtual void  eye_close()
    {
        // Changes both GameObjects renderer material main texture to the closed eyes texture
        gaineyeleft.renderer.material.mainTexture = Resources.Load(RuntimeServices.op_Addition("eyes/", "gaineye_close"), typeof(Texture)) as Texture;
        gaineyeright.renderer.material.mainTexture = Resources.Load(RuntimeServices.op_Addition("eyes/", "gaineye_close"), typeof(Texture)) as Texture;
    }
    
    public virtual void  eyes_normal()
    {
        // Changes both GameObjects renderer material main texture to the eye normal textures
        gaineyeleft.renderer.material.mainTexture = Resources.Load(RuntimeServices.op_Addition("eyes/", "gaineyes_normal"), typeof(Texture)) as Texture;
        gaineyeright.renderer.material.mainTexture = Resources.Load(RuntimeServices.op_Addition("eyes/", "gaineyes_normal"), typeof(Texture)) as Texture;
    }
    
    public virtual void  eyes_right()
    {
        // Changes both GameObjects renderer material main texture to the eye look right textures
        gaineyeleft.renderer.material.mainTexture = Resources.Load(RuntimeServices.op_Addition("eyes/", "gaineyes_right"), typeof(Texture)) as Texture;
        gaineyeright.renderer.material.mainTexture = Resources.Load(RuntimeServices.op_Addition("eyes/", "gaineyes_left"), typeof(Texture)) as Texture;
    }
    
    public virtual void  eyes_left()
    {
        // Changes both GameObjects renderer material main texture to the eye look left textures
        gaineyeleft.renderer.material.mainTexture = Resources.Load(RuntimeServices.op_Addition("eyes/", "gaineyes_left"), typeof(Texture)) as Texture;
        gaineyeright.renderer.material.mainTexture = Resources.Load(RuntimeServices.op_Addition("eyes/", "gaineyes_right"), typeof(Texture)) as Texture;
    }
    
    public virtual void  Main()
    {
    }
}
