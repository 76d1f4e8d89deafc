// Level 1, the game: the player spot and its cameras, the manager and its UI children, the ghosts, the roads
// with their spots and paths, and the prefabs the scripts load. Roads run along x, each at its own z.
using UnityEngine;

public static partial class Levels
{
    /// <summary>
    /// Builds the whole level as a tree of objects. The scripts find each other by tag or by child
    /// name, so the names and tags given here are the ones they look up.
    /// </summary>
    public static void Game()
    {
        // the player spot, with the view camera and the cameras it follows (built first: the manager's Start uses them)
        var playerspot = Make("playerspot", null, "playerspot");
        // at.Start calls setpoint(startroad), so startroad has to be assigned further down before
        // the first frame.
        var at = playerspot.Add<at>();
        playerspot.Add<BoxCollider>().size = new Vector3(0.3f, 2, 0.3f);
        var viewcamera = Make("viewcamera", playerspot, "viewcamera", 0, 1.6f, -3);
        viewcamera.Add<Camera>();
        viewcamera.Add<viewcameraact>();
        Make("indoorcam", playerspot, "indoorcam", 0, 1.6f, -2.5f);
        Make("outdoorcam", playerspot, "outdoorcam", 0, 2.2f, -4);
        Make("getitemcam", playerspot, "getitemcam", 0, 1, -1.5f);
        // at.roadjackcreat puts a road jack at this child's x and z and at its y minus 1.25. With
        // y at 1.25, the jack stands level with the player spot.
        Make("movetarget", playerspot, null, 2.5f, 1.25f, 0);

        // the manager and its UI
        var manager = Make("gamemanager", null, "gamemanager");
        var ui_hand = Make("ui_hand", manager, "ui_hand").Overlay();
        ui_hand.Add<uicamera_handcircle>();
        Make("sensor", ui_hand).Add<Camera>();
        var ui_foot = Make("ui_foot", manager, "ui_foot").Overlay();
        ui_foot.Add<uicamera_footcircle>();
        Make("joystick", ui_foot, "joystick").Add<joystick>();
        var ui_item = Make("ui_item", manager, "ui_item").Overlay();
        ui_item.Add<uicamera_item>();
        // gamemanager looks these slots up by name. A try on an item spot is refused when all
        // three already hold a child.
        foreach (var slot in new[] { "north", "mider", "south" })
        {
            var camera = Make(slot, ui_item, slot, 0, 0, -20);
            camera.Add<Camera>();
            camera.Add<previewframecamera>();
        }
        var ui_struggle = Make("ui_struggle", manager).Overlay();
        var figurestage = Make("figurestage", ui_struggle);
        figurestage.SetActive(false);
        ui_struggle.Add<struggle_arrow>().figurestage = figurestage;
        // Starts off. gamemanager.strugglego enables it only when it picks the repeat struggle.
        ui_struggle.Add<struggle_repeat>().enabled = false;
        Make("ui_screen", manager, "ui_screen").Overlay();
        var ui_smi = Make("ui_smi", manager).Overlay();
        ui_smi.Add<uicamera_smi>();
        var ui_save = Make("ui_save", manager).Overlay();
        ui_save.Add<uicamera_save>();
        // gamemanager.escapepress reads this camera's enabled flag as "save panel open", so it has
        // to start off.
        ui_save.camera.enabled = false;
        Make("swipepad", manager, "swipepad").Add<swipepad>().ui_struggle = ui_struggle;
        manager.Add<gamemanager>();
        var keys = manager.Add<keyboardcontrol>();
        keys.ui_hand = ui_hand; keys.ui_foot = ui_foot; keys.ui_struggle = ui_struggle; keys.ui_smi = ui_smi; keys.ui_save = ui_save;

        Make("struggle1cam", null, "struggle1cam").Add<Camera>();
        Make("playerface", null, "playerface");
        // Parked 20 below the roads, so anything hung under it stays out of the world until it is
        // handed out.
        Make("sourceready", null, "sourceready", 0, -20, 0);

        // the ghosts, out of sight until a struggle
        foreach (var ghost in new[] { "littlegirl", "eunjin", "pianist" }) Ghost(ghost);

        // the roads: the yard outside and the preschool's hall, with a path between them
        var yard = Road("road_outdoor_yard", 0);
        var hall = Road("road_preschool1f_hall", 10);
        // The yard's name continues with "outdoor" after "road_". gamemanager.run raises no road
        // jack on such roads.
        at.startroad = yard;
        manager.GetComponent<gamemanager>().localroad = yard;
        // Spot names keep their kind at characters 5 to 8, so "spot_geti_scissor" gives "geti".
        // The scripts read this to choose what a spot does.
        Geti("scissor", yard, 2);
        // "int" at characters 5 to 7 marks an inner path. Only inner paths can raise a path jack
        // in gamemanager.moverequest.
        Path("path_ext_preschoolgate", yard, 5);
        Path("path_int_preschoolgate", hall, 0);
        Geti("hoe", hall, 3);

        // the parts of the scene, each in a file of its own
        Walk(manager, yard, hall);
        Ghosts(manager, yard, hall);
        Save(manager, yard, hall);
        HintLocks(manager, yard, hall);
        KeyLocks(manager, yard, hall);
        Scenery(manager, yard, hall);

        // the player's costumes, loaded by the manager
        foreach (var costume in new[] { "player_cos_default", "player_cos_school", "player_cos_police", "player_cos_training" })
            Engine.RegisterPrefab("prefab/" + costume, Player(costume));
    }

    static partial void Walk(GameObject manager, GameObject yard, GameObject hall);     // items, view, block and use spots, inner paths
    static partial void Ghosts(GameObject manager, GameObject yard, GameObject hall);   // jacks, heri, cinema
    static partial void Save(GameObject manager, GameObject yard, GameObject hall);     // the save pillar
    static partial void HintLocks(GameObject manager, GameObject yard, GameObject hall); // the locks read from hints in the rooms
    static partial void KeyLocks(GameObject manager, GameObject yard, GameObject hall);  // the safe, the piano and the crane locks
    static partial void Scenery(GameObject manager, GameObject yard, GameObject hall);  // developer GUI, the ending, scene scripts

    /// <summary>
    /// Roads are tagged "road". at.setpoint hides every road's display child and shows only the
    /// current one.
    /// </summary>
    static GameObject Road(string name, float z)
    {
        var road = Make(name, null, "road", 0, 0, z);
        Make("display", road).Mesh();
        return road;
    }

    static GameObject Geti(string item, GameObject road, float x, string combine = "")
    {
        var spot = Make("spot_geti_" + item, road, null, x).Mesh();
        spot.Add<spot_geticommon>().combineobject = combine;
        return spot;
    }

    // A spot of any kind: its mark where the player stands, its target to look at and its view for the camera.
    static GameObject Spot(string name, GameObject road, float x)
    {
        // at measures a spot's distance from _spotmark, and Playeranim turns the player toward
        // _spottarget.
        var spot = Make(name, road, null, x);
        Make("_spotmark", spot).Mesh();
        Make("_spottarget", spot, null, 0, 1, 1).Mesh();
        Make("_spotview", spot, null, 0, 1.5f, -1.5f);
        return spot;
    }

    /// <summary>
    /// at measures from _pathmark and movesuccess places the player there. Playeranim plays this
    /// object's "path" clip during the move.
    /// </summary>
    static GameObject Path(string name, GameObject road, float x)
    {
        var path = Make(name, road, "path", x);
        Make("_pathmark", path).Mesh();
        Make("_pathview", path, null, 0, 1.5f, -2);
        path.Clips(Clip("path", 1));
        path.Add<path_commonstate>();
        return path;
    }

    // A ghost, tagged by its name.
    static GameObject Ghost(string name)
    {
        // Tagged by its name and placed 10 below the ground, hidden. The front and back clips
        // match the direction pauseset chooses.
        var ghost = Make(name, null, name, 0, -10, 0);
        ghost.Clips(Clip("struggle_front"), Clip("struggle_back"), Clip("escape_front"), Clip("escape_back"));
        Make("Camera001", ghost, null, 0.8f, 1.5f, 1.5f);
        Make("Camera001.Target", ghost, null, 0, 1.2f, 0);
        Make("body", ghost).Mesh();
        ghost.Add<strugglefigure>();
        ghost.Add<blacking>();
        return ghost;
    }

    /// <summary>
    /// The costume names become prefab paths, which gamemanager.figureset loads as numbers 1 to 4
    /// in list order.
    /// </summary>
    static GameObject Player(string costume)
    {
        var player = Make(costume);
        // The named events match Playeranim methods: rest, walksound and runsound.
        player.Clips(Clip("idle", 2, (2, "rest")), Clip("walk", 1, (0.5f, "walksound"), (1, "walksound")),
            Clip("run", 0.6f, (0.3f, "runsound"), (0.6f, "runsound")), Clip("view"), Clip("bloc"), Clip("numl"),
            Clip("tryitem"), Clip("gain_idle"), Clip("jackevade"), Clip("die"));
        player.Add<Playeranim>();
        // Playeranim.Start follows the Bip001 chain down to Bip001 Head to tag it, so the player
        // needs that hierarchy.
        Biped(player);
        Make("body_" + costume, player).Mesh();
        return player;
    }
}
