// Level 1, the locks read from hints in the rooms: four rooms off the hall (doors at x=16, 18, 20, 22), each with
// its number lock (a spot_numl_ spot whose `puzzle` child holds the puzzle on its camera and overlay stage) and the
// hint group the puzzle finds by tag and paints (each numbered child's texture).
using UnityEngine;

public static partial class Levels
{
    /// <summary>
    /// The rooms sit at z 50, 55, 60 and 65, away from the hall at z 10. Each room gets a pair of
    /// paths to its hall door.
    /// </summary>
    static partial void HintLocks(GameObject manager, GameObject yard, GameObject hall)
    {
        var advise = HintRoom<uicamera_numl_adviseroom>("adviseroom", hall, 16, 50, "adviceroom", 8);
        Make("mesh_adviseroom001", advise, null, 3, 0, 1).Mesh();   // the drawer the lock opens
        HintRoom<uicamera_numl_bossroom>("bossroom", hall, 18, 55, "bossroom", 4);
        HintRoom<uicamera_numl_drumroom>("drumroom", hall, 20, 60, "drumpost", 6);
        var play = HintRoom<uicamera_numl_playroom>("playroom", hall, 22, 65, "maze", 10);
        // the key the playroom lock gives, kept out of the world until then
        var toykey = Geti("toykey", GameObject.FindGameObjectWithTag("sourceready"), 0);
        // The toykey hangs under sourceready until the lock hands it out. This lookup relies on
        // the lock being named "spot_numl_" plus the room name.
        play.transform.FindChild("spot_numl_playroom").GetComponent<spot_numlcommon>().comingitem = toykey;
    }

    static GameObject HintRoom<T>(string name, GameObject hall, float door, float z, string hint, int hints) where T : Component
    {
        var room = Road("road_preschool1f_" + name, z);
        Path("path_ext_" + name, hall, door);
        Path("path_int_" + name, room, 0);
        var group = Make("hint_" + hint, room, "hint_" + hint, 1, 0, 1);
        // Hints step 0.2 along x, so ten hints span 0 to 1.8.
        for (int i = 0; i < hints; i++) Make(hint + i, group, null, i * 0.2f, 1.5f).Mesh();
        Lock<T>(name, room, 3);
        return room;
    }
}
