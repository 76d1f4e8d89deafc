/*
 * Places a camera's viewport in a fixed lower-right slot at start and switches it to full screen
 * on viewdetail; closedetail only refreshes the screen-scale fields and leaves the viewport as
 * viewdetail set it.
 */
using UnityEngine;

[System.Serializable]
public class previewitemcamera : MonoBehaviour {
    private float ww;
    private float hh;
    private float per_x;
    private float per_y;
    
    public virtual void Start() {
        this.ww = Screen.width;
        this.per_x = this.ww / 1280;
        this.hh = Screen.height;
        this.per_y = this.hh / 800;
        // The later rect.y of 0.0545 replaces the first y value. Width 0.22 centred at x 0.891
        // spans 0.781 to 1.001, and the final rect spans y 0.0545 to 0.2745.
        Rect rect = this.camera.rect;
        rect.y = 0.218f;
        this.camera.rect = rect;
        rect = this.camera.rect;
        rect.width = 0.22f;
        this.camera.rect = rect;
        rect = this.camera.rect;
        rect.height = 0.22f;
        this.camera.rect = rect;
        rect = this.camera.rect;
        Vector2 center = rect.center;
        center.x = 0.891f;
        rect.center = center;
        this.camera.rect = rect;
        rect = this.camera.rect;
        rect.y = 0.0545f;
        this.camera.rect = rect;
    }
    
    public virtual void viewdetail() {
        this.ww = Screen.width;
        this.per_x = this.ww / 1280;
        this.hh = Screen.height;
        this.per_y = this.hh / 800;
        Rect rect = this.camera.rect;
        // Size is set before the centre so that centring at 0.5 yields the full viewport
        // (0,0,1,1).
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
    }
    
    public virtual void closedetail() {
        this.ww = Screen.width;
        this.per_x = this.ww / 1280;
        this.hh = Screen.height;
        this.per_y = this.hh / 800;
    }
}
