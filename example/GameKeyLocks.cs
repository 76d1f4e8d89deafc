// Level 1, the key locks: the safe and the piano toy in the store room, the crane's power and the crane game in the
// game room, each room reached by a path from the hall. The safe shows its open mesh when unlocked; the crane game
// gives the doll it holds, which waits in sourceready till then.
using UnityEngine;

public static partial class Levels
{
    static partial void KeyLocks(GameObject manager, GameObject yard, GameObject hall)
    {
        var store = Road("road_preschool1f_storeroom", 70);
        Path("path_ext_storeroom", hall, 24);
        Path("path_int_storeroom", store, 0);
        Lock<uicamera_numl_safebox>("safebox", store, 3);
        Make("mesh_safebox_op", store, null, 3).Mesh();
        Lock<uicamera_numl_pianotoy>("pianotoy", store, 6);

        var game = Road("road_preschool1f_gameroom", 80);
        Path("path_ext_gameroom", hall, 28);
        Path("path_int_gameroom", game, 0);
        Lock<uicamera_numl_cranepower>("cranepower", game, 3);
        Lock<uicamera_numl_cranegame>("cranegame", game, 6).GetComponent<spot_numlcommon>().comingitem =
            Geti("doll", GameObject.FindGameObjectWithTag("sourceready"), 0);
    }

    // A number lock: its spot, and the puzzle child with its own camera (off till the manager's puzzlego) and stage.
    static GameObject Lock<T>(string name, GameObject road, float x) where T : Component
    {
        var spot = Spot("spot_numl_" + name, road, x);
        spot.tag = "numl";
        spot.Add<spot_numlcommon>();
        var puzzle = Make("puzzle", spot).Overlay();
        puzzle.Add<T>();
        puzzle.camera.enabled = false;
        return spot;
    }
}
