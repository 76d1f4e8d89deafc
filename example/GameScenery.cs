// The scenery's part of the levels: the developer GUI (turned on by the item bar's touch order), the end trigger
// with the screw, and the scene scripts: lamps, windows, the direct light, the demo block, the item sign, the scream
// spot, the item preview camera (level 1), the heroine's eyes (level 0).
using UnityEngine;

public static partial class Levels
{
    static partial void Scenery(GameObject manager, GameObject yard, GameObject hall)
    {
        var devgui = Make("developgui");
        devgui.SetActive(false);
        devgui.Add<developgui>().manager = manager;
        var ui_item = manager.transform.FindChild("ui_item");
        ui_item.GetComponent<uicamera_item>().devgui = devgui;

        Geti("screw", yard, 23);
        var scream = Make("spot_view_outdoorscream", yard, "view", 21);
        Make("_spotmark", scream).Mesh();
        scream.Add<spot_sounds>();
        var end = Make("endgocollider", yard, null, 19);
        var trigger = end.Add<BoxCollider>();
        trigger.isTrigger = true;
        trigger.size = new Vector3(0.5f, 2, 2);
        var endgo = end.Add<endgocollider>();
        endgo.north = ui_item.FindChild("north").gameObject;
        endgo.south = ui_item.FindChild("south").gameObject;

        foreach (var lamp in new[] { "lamp1", "lamp2" })
        {
            var light = Make(lamp, null, null, 18, 3, 95).Mesh();
            light.Add<Light>();
            light.Add<landoff>();
        }
        var windows = Make("outdoorwindow", null, null, 22, 1, 95);
        foreach (var window in new[] { "display_window1", "display_window2" })
            Make(window, windows).Mesh().renderer.enabled = false;
        windows.Add<outdoorwindowfix>();
        var direct = Make("directlight", null, null, 0, 10, 95);
        direct.Add<Light>();
        direct.Add<directlightdead>();
        Make("demobloc", null, null, 25, 0, 95).Mesh().Add<demobloc>();
        var preview = Make("previewitemcamera", null, null, 0, 0, 99);
        preview.Add<Camera>();
        preview.Add<previewitemcamera>();

        var sign = Make("itemsign").Mesh();
        sign.Add<itemsign>();
        Engine.RegisterPrefab("prefab/itemsign", sign);
    }

    // The intro's heroine before the view camera: her eyes follow her clip's events.
    static partial void TitleScenery(GameObject viewcamera)
    {
        var gain = Make("introgain", viewcamera, null, 0, 0, 1);
        var eyes = gain.Add<introgain>();
        eyes.gaineyeleft = Make("gaineyeleft", gain, null, -0.03f).Mesh();
        eyes.gaineyeright = Make("gaineyeright", gain, null, 0.03f).Mesh();
        gain.Clips(Clip("intro", 4, (1, "eyes_right"), (2, "eyes_left"), (3, "eye_close"), (4, "eyes_normal")));
    }
}
