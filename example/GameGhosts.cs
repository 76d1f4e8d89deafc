// Level 1, the ghosts' part: Heri and her trigger box, the jacks that the manager and the player spot load, a cinema
// spot, and the attic (an indoor road at z=30, through a path from the yard) where the road jack and Heri come.
using UnityEngine;

public static partial class Levels
{
    static partial void Ghosts(GameObject manager, GameObject yard, GameObject hall)
    {
        Ghost("heri");
        var attic = Road("road_preschool2f_attic", 30);
        Path("path_ext_ghostattic", yard, -2);
        Path("path_int_ghostattic", attic, 0);
        var heribox = Make("heribox", attic, null, -2.5f);
        heribox.Add<BoxCollider>().isTrigger = true;
        heribox.Add<tempboxcollider>();

        // the cinema: a figure of the player with its camera plays its clip, then the doll it hid comes up
        var cinemaspot = Make("spot_cinema_yardgate", yard, null, -6);
        Make("_spotmark", cinemaspot).Mesh();
        cinemaspot.Add<AudioSource>();
        var cinema = Make("cinema", cinemaspot);
        cinema.Clips(Clip("cinema", 3));
        Biped(cinema);
        Make("cam001", cinema, null, 1, 1.5f, -2);
        Make("cam001.Target", cinema, null, 0, 1, 0);
        var state = cinemaspot.Add<spot_cinemacommonstate>();
        state.ishaveobject = true;
        state.aftergameobject = Make("doll", yard, null, -6.5f).Mesh();

        // the jacks: the hand at an item, the one on the road ahead and the one at rest
        var hand = Make("itemjack_left", null, "jacks").Mesh();
        hand.Clips(Clip("itemjack_a"));
        hand.Add<wraithhand>();
        Engine.RegisterPrefab("prefab/itemjack_left", hand);

        var road = Make("roadjack", null, "roadjack");
        road.Clips(Clip("roadidle", 3));
        road.Add<BoxCollider>().isTrigger = true;
        var roadjack = road.Add<roadjack>();
        roadjack.body = Make("body", road).Mesh();
        roadjack.face = Make("face", road).Mesh();
        Engine.RegisterPrefab("prefab/roadjack", road);

        var rest = Make("restjack", null, "restjack");
        rest.Clips(Clip("restjack", 3));
        var restjack = rest.Add<restjack>();
        restjack.body = Make("body", rest).Mesh();
        restjack.face = Make("face", rest).Mesh();
        Engine.RegisterPrefab("prefab/restjack", rest);
    }
}
