/*
 * Builds a minimal test scene with a MainCamera-tagged camera at z -10 and a canvas joystick with
 * a knob. The player stands at the origin with a sprite, an animator, a hidden melee object and a
 * gun object, and MovePlayer drives it through the joystick.
 */
using UnityEngine;
using Make = Build;

public static class PrototypeScene
{
    public static void Build()
    {
        Make.Obj("MainCamera", "MainCamera", new Vector3(0, 0, -10)).AddComponent<Camera>();
        Make.Add<RectTransform>("Canvas/Joystick");
        Make.Image("Canvas/Joystick", "JoystickBackground");
        Make.Add<RectTransform>("Canvas/Joystick/Knob");
        Make.Image("Canvas/Joystick/Knob", "JoystickKnob");
        GameObject go = Make.Obj("Player", "Player", Vector3.zero);
        go.AddComponent<SpriteRenderer>().sprite = Make.Sprite("Player");
        Player player = go.AddComponent<Player>();
        player.animator = go.AddComponent<Animator>();
        player.mele = Make.Obj("Player/Mele", false);
        player.gun = Make.Obj("Player/Gun");
        // Only Flamethrower starts active; Flashbomb is hidden and has sameHands false.
        player.gunData = new[]
        {
            new Player.GunData { gunName = "Flamethrower", sameHands = true, gun = Make.Obj("Player/Gun/Flamethrower") },
            new Player.GunData { gunName = "Flashbomb", sameHands = false, gun = Make.Obj("Player/Gun/Flashbomb", false) }
        };
        go.AddComponent<MovePlayer>().joystick = Make.Add<VirtualJoystick>("Canvas/Joystick");
    }
}
