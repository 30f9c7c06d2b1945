/*
 * Loads the Prototype scene and checks that the fire buttons set the player's animator flags and
 * that the joystick or the axes move the player.
 */
using UnityEngine;
using Xunit;

public class PrototypeTests : GameTest
{
    [Fact]
    public void FireButtonsSetThePlayersTriggersAndTheJoystickOrAxesMoveIt()
    {
        Run("load Prototype");
        Animator animator = Host.Object("Player").GetComponent<Animator>();
        Run("press Fire1");
        Run("wait 0.5");
        Assert.True(animator.GetBool("FlamethrowerShoot"));
        // Holding Fire1 sets only the flamethrower flag; Fire2 sets the flashbomb flag.
        Assert.False(animator.GetBool("FlashbombThrow"));
        Run("release Fire1");
        Run("press Fire2");
        Assert.True(animator.GetBool("FlashbombThrow"));

        Vector3 start = Host.Object("Player").transform.position;
        Run("touch Canvas/Joystick 100 50");
        Run("wait 1");
        // The joystick at (100, 50) moves the player 61/6 (about 10.17) units along x in one
        // second; the vertical axis gives the same speed along y.
        Assert.Equal(start.x + 61 / 6f, Host.Object("Player").transform.position.x, 3);
        Run("untouch Canvas/Joystick");
        Run("axis Vertical -1");
        Run("wait 1");
        Assert.Equal(start.y - 61 / 6f, Host.Object("Player").transform.position.y, 3);
    }
}
