/*
 * Switches a camera between a small thumbnail viewport and a full-screen detail view of the object
 * held as its first child. closedetail picks the thumbnail slot from the camera object's name,
 * resets the child's pose, sends thishide to ui_smi and stops the child's sound. viewdetail widens
 * the viewport, sends the child's name to ui_smi, may play the child's sound and sets detailnow.
 * Update slowly rotates the child only while detailnow is true.
 */
using UnityEngine;

[System.Serializable]
public class previewframecamera : MonoBehaviour {
    private float ww;
    private float hh;
    /// <summary>
    /// Ratios of the current screen size to a 1280 by 800 layout; for example, a 1920-wide screen
    /// gives per_x 1.5. Each public method except Update recomputes them first.
    /// </summary>
    private float per_x;
    private float per_y;
    /// <summary>
    /// True from viewdetail until closedetail; Update spins the child only while it is set.
    /// </summary>
    private bool detailnow;
    
    public virtual void Start() {
        this.ww = Screen.width;
        this.per_x = this.ww / 1280;
        this.hh = Screen.height;
        this.per_y = this.hh / 800;
        // Start moves the camera into its thumbnail slot and resets the child before any detail
        // view is opened.
        this.closedetail();
        this.detailnow = false;
    }
    
    public virtual void viewdetail() {
        this.ww = Screen.width;
        this.per_x = this.ww / 1280;
        this.hh = Screen.height;
        this.per_y = this.hh / 800;
        AudioSource sound;
        // Width and height are set before the centre because assigning Rect.center moves the rect
        // using its current size; the result is the full viewport (0,0,1,1).
        Rect rect = this.camera.rect;
        rect.width = 1;
        this.camera.rect = rect;
        rect = this.camera.rect;
        rect.height = 1;
        this.camera.rect = rect;
        rect = this.camera.rect;
        Vector2 center = rect.center;
        center.x = 0.5f;
        rect.center = center;
        this.camera.rect = rect;
        rect = this.camera.rect;
        center = rect.center;
        center.y = 0.5f;
        rect.center = center;
        this.camera.rect = rect;
        this.detailnow = true;
        // Passes the first child's name to the ui_smi object found directly under this object's
        // grandparent. Unlike closedetail, this method does not check childCount before calling
        // GetChild(0).
        this.transform.parent.parent.FindChild("ui_smi").gameObject.SendMessage("itemdetailsmi", this.transform.GetChild(0).gameObject.name);
        // The first child must carry a spot_geticommon component; when its havesound flag is true,
        // the child's AudioSource plays.
        if (((spot_geticommon)this.transform.GetChild(0).gameObject.GetComponent(typeof(spot_geticommon))).havesound == true) {
            Debug.Log("!have sound!");
            sound = this.transform.GetChild(0).gameObject.GetComponent<AudioSource>();
            sound.Play();
        }
    }
    
    public virtual void closedetail() {
        this.detailnow = false;
        this.ww = Screen.width;
        this.per_x = this.ww / 1280;
        this.hh = Screen.height;
        this.per_y = this.hh / 800;
        AudioSource sound;
        Rect rect;
        Vector2 center;
        // Only objects named north, mider or south get a thumbnail rect; any other name keeps its
        // current rect. For north, width 0.1875 centred at 0.90625 spans x 0.8125 to 1.0, and
        // centre y 0.85 spans 0.75625 to 0.94375.
        if (this.gameObject.name == "north") {
            rect = this.camera.rect;
            rect.width = 0.1875f;
            this.camera.rect = rect;
            rect = this.camera.rect;
            rect.height = 0.1875f;
            this.camera.rect = rect;
            rect = this.camera.rect;
            center = rect.center;
            center.x = 0.90625f;
            rect.center = center;
            this.camera.rect = rect;
            rect = this.camera.rect;
            center = rect.center;
            center.y = 0.85f;
            rect.center = center;
            this.camera.rect = rect;
        }
        if (this.gameObject.name == "mider") {
            rect = this.camera.rect;
            rect.width = 0.1875f;
            this.camera.rect = rect;
            rect = this.camera.rect;
            rect.height = 0.1875f;
            this.camera.rect = rect;
            rect = this.camera.rect;
            center = rect.center;
            center.x = 0.7665f;
            rect.center = center;
            this.camera.rect = rect;
            rect = this.camera.rect;
            center = rect.center;
            center.y = 0.85f;
            rect.center = center;
            this.camera.rect = rect;
        }
        // south uses size 0.187 instead of 0.1875; centred at 0.6265 it spans x 0.533 to 0.72.
        if (this.gameObject.name == "south") {
            rect = this.camera.rect;
            rect.width = 0.187f;
            this.camera.rect = rect;
            rect = this.camera.rect;
            rect.height = 0.187f;
            this.camera.rect = rect;
            rect = this.camera.rect;
            center = rect.center;
            center.x = 0.6265f;
            rect.center = center;
            this.camera.rect = rect;
            rect = this.camera.rect;
            center = rect.center;
            center.y = 0.85f;
            rect.center = center;
            this.camera.rect = rect;
        }
        if (this.transform.childCount != 0) {
            // Restores the child's resting orientation so the next detail view starts from the
            // same pose.
            this.transform.GetChild(0).gameObject.transform.eulerAngles = new Vector3(90, 180, 0);
            this.transform.parent.parent.FindChild("ui_smi").gameObject.SendMessage("thishide");
            if (((spot_geticommon)this.transform.GetChild(0).gameObject.GetComponent(typeof(spot_geticommon))).havesound == true) {
                Debug.Log("!have sound!");
                sound = this.transform.GetChild(0).gameObject.GetComponent<AudioSource>();
                sound.Stop();
            }
        }
    }
    
    public virtual void Update() {
        if (this.transform.childCount != 0 && this.detailnow == true) {
            Vector3 angles = this.transform.GetChild(0).gameObject.transform.eulerAngles;
            // Rotation is added once per frame rather than scaled by time, so at 60 frames per
            // second the yaw turns 36 degrees and the pitch 3 degrees each second.
            angles.y = angles.y + 0.6f;
            this.transform.GetChild(0).gameObject.transform.eulerAngles = angles;
            angles = this.transform.GetChild(0).gameObject.transform.eulerAngles;
            angles.x = angles.x + 0.05f;
            this.transform.GetChild(0).gameObject.transform.eulerAngles = angles;
        }
    }
}
