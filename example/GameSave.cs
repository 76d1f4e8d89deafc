// Level 1, the save pillar: a trigger box on the hall road that tells ui_foot to show the save button.
using UnityEngine;

public static partial class Levels
{
    static partial void Save(GameObject manager, GameObject yard, GameObject hall)
    {
        // A 1 by 2 by 1 trigger placed three units left of the hall road's origin.
        var pillar = Make("savepillar", hall, null, -3);
        var box = pillar.Add<BoxCollider>();
        box.size = new Vector3(1, 2, 1);
        box.isTrigger = true;
        pillar.Add<savepillar>();
    }
}
