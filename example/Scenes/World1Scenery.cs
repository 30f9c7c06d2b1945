/*
 * Sets up the World 1 scenery: the car's depth sorting against the player, the camera's arrow, the
 * parallax backgrounds, depth sorting for the environment prefabs, and two choppers. Build does
 * this wiring on objects found by path, then Choppers creates both choppers through Chopper.
 * Chopper builds each chopper's graphics, fan and portal renderers. The first chopper's graphics
 * and portal are assigned to both the chopper and the player, while the second chopper keeps its
 * own.
 */
using UnityEngine;
using UnityEngine.Rendering;
using Make = Build;

public static class World1Scenery
{
    public static void Build()
    {
        GameObject player = Engine.Find("Player");
        GameObject car = Engine.Find("Car");
        CarDepth carDepth = car.AddComponent<CarDepth>();
        carDepth.player = player;
        carDepth.sortingGroup = car.AddComponent<SortingGroup>();
        Engine.Find("MainCamera").GetComponent<CameraFollow>().arrow = Engine.Find("Canvas/RightArrow");
        Parallax parallax = Make.Add<Parallax>("Environment");
        // Sky is placed at z 20 and Background at z 10, so Sky lies farther back.
        parallax.backgrounds = new[] { Background("Environment/Sky", 20), Background("Environment/Background", 10) };
        // The smoothing values pair with backgrounds by index, giving Sky 3 and Background 3.
        parallax.smoothing = new[] { 3f, 3f };
        EnvManager env = Engine.Find("Environment").GetComponent<EnvManager>();
        foreach (GameObject prefab in new[] { env.cylinderPrefab, env.plasticTrashCanPrefab, env.letterBoxPrefab, env.televisionPrefab, env.slotMachinePrefab, env.tntBoxPrefab })
        {
            // Depth reuses the SortingGroup already on each prefab; a prefab without one would get
            // a null sortingGroup, because GetComponent returns null for a missing component.
            prefab.AddComponent<Depth>().sortingGroup = prefab.GetComponent<SortingGroup>();
        }
        Choppers(player.GetComponent<PlayerController>(), Engine.Find("Canvas/MissionPanel"));
    }

    static Transform Background(string path, float z)
    {
        Transform background = Engine.Find(path).transform;
        background.position = new Vector3(0, 0, z);
        return background;
    }

    static void Choppers(PlayerController player, GameObject panel)
    {
        Chopper chopper = Chopper("Chopper", new Vector3(-12, -4, 0)).AddComponent<Chopper>();
        chopper.chopperSpeed = 5;
        // The first chopper's graphics and portal go to both the chopper and the player, so both
        // refer to the same objects.
        chopper.chopperGfx = player.chopperGfx = Engine.Find("Chopper/Gfx");
        chopper.chopperPortal = player.chopperPortal = Engine.Find("Chopper/Portal");
        chopper.mainMissionCompletePanel = panel;
        chopper.chopperAnim = chopper.GetComponent<Animator>();
        player.chopper = chopper.gameObject;
        ChopperUp up = chopper.gameObject.AddComponent<ChopperUp>();
        up.chopperSpeed = 5;
        up.chopperAnim = chopper.chopperAnim;
        // ChopperUp shares the chopper's Animator and speed 5, but it starts disabled, so it does
        // nothing until it is enabled.
        up.enabled = false;
        // The second chopper starts 14 units below the first, at (-12, -18), and gets a stop
        // position of -13.5.
        ChopperSecond second = Chopper("ChopperSecond", new Vector3(-12, -18, 0)).AddComponent<ChopperSecond>();
        second.chopperSpeed = 5;
        second.chopperStopPosition = -13.5f;
        second.chopperGfx = Engine.Find("ChopperSecond/Gfx");
        second.chopperPortal = Engine.Find("ChopperSecond/Portal");
        second.mainMissionSuccessPanel = panel;
        second.chopperAnim = second.GetComponent<Animator>();
        second.animator = Make.Add<Animator>("ChopperSecond/Gfx/Fan");
        // The fan animator is disabled, so the fan stays still until something enables it.
        second.animator.enabled = false;
    }

    static GameObject Chopper(string name, Vector3 position)
    {
        GameObject go = Make.Obj(name, false);
        go.transform.position = position;
        go.AddComponent<Animator>();
        ChopperDepth depth = go.AddComponent<ChopperDepth>();
        Make.Obj(name + "/Gfx", false);
        depth.chopper = World1Scene.Renderer(name + "/Gfx", "Chopper");
        depth.fan = World1Scene.Renderer(name + "/Gfx/Fan", "ChopperFan");
        // The portal sits 2 right and 0.5 below the chopper's origin, and its glow renderer hangs
        // beneath it.
        Make.Obj(name + "/Portal", false).transform.localPosition = new Vector3(2, -0.5f, 0);
        depth.portal = World1Scene.Renderer(name + "/Portal", "Portal");
        depth.portal1 = World1Scene.Renderer(name + "/Portal/Glow", "PortalGlow");
        return go;
    }
}
