// Level 1, walking, trying and carrying: two items that combine (their result waits under sourceready), a window to
// look through with a surprise ghost under it, and a storeroom door that the hoe opens and that gives a lunchbox.
using UnityEngine;

public static partial class Levels
{
    static partial void Walk(GameObject manager, GameObject yard, GameObject hall)
    {
        var sourceready = GameObject.FindGameObjectWithTag("sourceready");
        Geti("battery", yard, 7, "torchlit");
        Geti("torch", yard, 9, "torchlit");
        Geti("torchlit", sourceready, 0);

        // the window: a held look succeeds; the ghost under it appears (by difficulty) and leaves the player evading
        var window = Spot("spot_view_classwindow", yard, 12);
        window.tag = "view";
        window.Add<spot_viewcommon>();
        var ghost = Make("surprise_ghost_window", window);
        ghost.Clips(Clip("surprise", 1, (1, "animationend")));
        ghost.Add<surpriseghost>().ghostname = "littlegirl";
        Make("cam", ghost, null, 0, 1.5f, 1);
        Make("ghostbody", ghost).Mesh();

        // the storeroom door: its biped holds the hoe (the key item) in the right hand's sixth place
        var door = Spot("spot_bloc_storeroom", hall, 8);
        door.Clips(Clip("usei", 2));
        var bloc = door.Add<spot_bloccommon>();
        bloc.isremoveitem = true;
        bloc.comingitem = Geti("lunchbox", sourceready, 0);
        var neck = Biped(door);
        foreach (var side in new[] { "R", "L" })
        {
            var hand = Make("Bip001 " + side + " Hand", Make("Bip001 " + side + " Forearm",
                Make("Bip001 " + side + " UpperArm", Make("Bip001 " + side + " Clavicle", neck))));
            if (side == "R")
            {
                for (int i = 0; i < 5; i++) Make("Bip001 R Finger" + i, hand);
                Make("item_hoe", hand).Mesh();
            }
        }
    }
}
