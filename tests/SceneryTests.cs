/*
 * Checks the camera, parallax layers, car, depth sorting, level dressing and choppers. Camera and
 * At read positions by scene path. Most tests play a level, wait out the six-second opening, move
 * the player with axes or the joystick, and compare positions and sorting orders against fixed
 * limits.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering;
using Xunit;

public class SceneryTests : GameTest
{
    static Transform Camera
    {
        get { return Game.cameraObj.transform; }
    }

    static Vector3 At(string path)
    {
        return Host.Object(path).transform.position;
    }

    [Fact]
    public void TheCameraTakesTheCarInAndThePlayerOnWithTheBackgroundsBehind()
    {
        Play(0, 1);
        Run("wait 0.1");
        // At the start the camera frames the car at y -12, z -10. After the opening it follows the
        // player, and the car's sorting order is 4.
        Assert.Equal(new Vector3(At("Car").x, -12, -10), Camera.position);
        Assert.Contains("Environment/Road [Road1] at (0.00, 0.00)", Run("show"));
        Run("wait 6");
        Assert.Equal(Game.playerObj, Game.cameraFollow.target);
        Assert.Equal(4, Game.carObj.GetComponent<SortingGroup>().sortingOrder);
        Vector3 camera = Camera.position;
        Vector3 sky = At("Environment/Sky");
        Vector3 background = At("Environment/Background");
        Run("axis Horizontal 1");
        Run("wait 1");
        float moved = Camera.position.x - camera.x;
        Assert.Equal(Game.playerObj.transform.position.x, Camera.position.x, 3);
        Assert.True(moved > 2);
        // The sky moves as far as the camera, the background half as far, and the road stays at x
        // 0.
        Assert.Equal(moved, At("Environment/Sky").x - sky.x, 1);
        Assert.Equal(moved / 2, At("Environment/Background").x - background.x, 1);
        Assert.Equal(0, At("Environment/Road").x);
    }

    [Fact]
    public void DrivingOffTheCarMovesUpAndDownWithinItsBoundsAndTheCameraKeepsAhead()
    {
        Play(0, 1);
        Run("wait 6");
        // Putting the car into the Go state lets the joystick drive it.
        Game.car.currentCarState = Car.CarState.Go;
        Run("touch Canvas/Controls/Joystick 50 100");
        Run("wait 3");
        // Pushing up holds the car at -12, its top limit, with the camera 5 units ahead. Pushing
        // down brings it to -17, its bottom limit.
        Assert.Equal(-12, At("Car").y);
        Assert.Equal(new Vector3(At("Car").x + 5, -12, -10), Camera.position);
        Run("touch Canvas/Controls/Joystick 50 0");
        Run("wait 2");
        Assert.Equal(-17, At("Car").y);
    }

    [Fact]
    public void TheCameraFollowsThePlayerOnlyWithinItsLimits()
    {
        Play(0, 0);
        Run("wait 6");
        Run("axis Horizontal -1");
        Run("wait 8");
        // The player reaches x -11, but the camera stops between -3.5 and -3. Vertically it stays
        // between about -14.1 and -11.8.
        Assert.Equal(-11, Game.playerObj.transform.position.x, 1);
        Assert.InRange(Camera.position.x, -3.5f, -3f);
        Run("axis Horizontal 0");
        Run("axis Vertical -1");
        Run("wait 3");
        Assert.InRange(Camera.position.y, -14.14f, -13.5f);
        Run("axis Vertical 1");
        Run("wait 3");
        Assert.InRange(Camera.position.y, -12.2f, -11.8f);
    }

    [Fact]
    public void TheCameraWaitsAtItsLeftLimitAndFollowsThePlayerBackAcrossTheRoad()
    {
        Play(0, 0);
        Run("wait 6");
        // Starting at y -13.5 lets the final check confirm that the camera takes the player's
        // height.
        Game.playerObj.transform.position = new Vector3(Game.playerObj.transform.position.x, -13.5f, 0);
        Run("axis Horizontal -1");
        WaitUntil(() => Game.playerObj.transform.position.x < -9, 10);
        Assert.InRange(Camera.position.x, -3.6f, -3.4f);
        Run("axis Horizontal 1");
        WaitUntil(() => Game.playerObj.transform.position.x > 11, 20);
        // Once the player is back past x 11 the camera again tracks the player's x.
        Assert.Equal(Game.playerObj.transform.position.x, Camera.position.x, 1);
        Assert.Equal(-13.5f, Camera.position.y, 1);
    }

    [Fact]
    public void TheShakerShakesTheCameraAndPutsItBack()
    {
        Play(0, 0);
        Run("wait 6");
        // The follow script is turned off so that only the shake moves the camera.
        Game.cameraFollow.enabled = false;
        Vector3 before = Camera.position;
        CameraShaker shaker = Game.cameraObj.GetComponent<CameraShaker>();
        shaker.StartCoroutine(shaker.Shake(0.5f, 0.3f));
        Run("wait 0.2");
        // During the shake only x moves, within ±0.3. Afterwards the camera returns exactly to
        // where it was.
        Assert.InRange(Camera.position.x, -0.3f, 0.3f);
        Assert.Equal(before.y, Camera.position.y);
        Run("wait 0.5");
        Assert.Equal(before, Camera.position);
    }

    /// <summary>
    /// When the player is 1 unit above the objects, they sort in front: car 6, decoration 15,
    /// support 6. When the player is 1 unit below, they sort behind: 4, -5, 4.
    /// </summary>
    [Theory]
    [InlineData(1, 6, 15, 6)]
    [InlineData(-1, 4, -5, 4)]
    public void DepthPutsWhoIsLowerInFront(float playerAbove, int car, int box, int friend)
    {
        Play(0, 0);
        Run("wait 6");
        Vector3 player = Game.playerObj.transform.position;
        // Uses the first scene object with a Depth component as the decoration.
        GameObject decoration = Engine.SceneObjects().First(go => go.GetComponent<Depth>() != null);
        decoration.transform.position = player + new Vector3(3, -playerAbove, 0);
        Game.carObj.transform.position = player + new Vector3(8, -playerAbove, 0);
        GameObject support = new GameObject("Support");
        support.transform.position = player + new Vector3(-2, -playerAbove, 0);
        // The support character's sorting group has to be assigned by hand here, since the object
        // is built from nothing.
        support.AddComponent<SupportCharacterDepth>().supportCharacterSortingGroup = support.AddComponent<SortingGroup>();
        Run("wait 0.1");
        Assert.Equal(car, Game.carObj.GetComponent<SortingGroup>().sortingOrder);
        Assert.Equal(box, decoration.GetComponent<SortingGroup>().sortingOrder);
        Assert.Equal(friend, support.GetComponent<SortingGroup>().sortingOrder);
    }

    /// <summary>
    /// Each world uses its own sky. Every level lays 6 ordinary decorations, and levels 4 and 6 add
    /// 5 of their special item and drop another.
    /// </summary>
    [Theory]
    [InlineData(0, 0, "", "")]
    [InlineData(0, 4, "SlotMachine(Clone)", "Television(Clone)")]
    [InlineData(0, 6, "TNT(Clone)", "LetterBox(Clone)")]
    [InlineData(1, 0, "", "")]
    public void TheEnvironmentDressesEachWorldAndMission(int world, int level, string special, string leftOut)
    {
        Play(world, level);
        Run("wait 0.1");
        Assert.Contains("Environment/Sky [Sky" + (world + 1) + "]", Run("show"));
        // Laid decorations are the clones that carry a Depth component.
        GameObject[] laid = Engine.SceneObjects().Where(go => go.name.EndsWith("(Clone)") && go.GetComponent<Depth>() != null).ToArray();
        Assert.Equal(6, laid.Count(go => go.name != special));
        Assert.Equal(special == "" ? 0 : 5, laid.Count(go => go.name == special));
        Assert.DoesNotContain(laid, go => go.name == leftOut);
        for (int i = 1; i < laid.Length; i++)
        {
            // Neighbours stay at least 3 units apart, except for TNT, and all sit between y -18
            // and -13.
            Assert.True(laid[i].name == "TNT(Clone)" || Vector2.Distance(laid[i - 1].transform.position, laid[i].transform.position) >= 3);
            Assert.InRange(laid[i].transform.position.y, -18, -13);
        }
    }

    [Fact]
    public void TheChopperComesDownItsSecondRisesAndItFliesOffStoppingTime()
    {
        Play(0, 5);
        Run("wait 6");
        // The chopper stays off until it is activated, and activating it starts its sound.
        Assert.False(Host.Object("Chopper").activeSelf);
        Run("call Chopper GameObject.SetActive true");
        AudioSource sound = Array.Find(AudioManager._instance.sounds, s => s.name == "Chopper").source;
        Assert.True(sound.isPlaying);
        Run("wait 0.5");
        Assert.False(Host.Object("Chopper/Gfx").activeSelf);
        Run("wait 1.5");
        // About 2 s after activation the portal opens and the mission text changes.
        Assert.True(Host.Object("Chopper/Portal").activeSelf);
        Assert.Contains("Canvas/MissionPanel/Text: 任务已经完成。请返回UFO逃跑", Run("show"));
        Assert.Equal(0, Host.Object("Chopper/Gfx").GetComponent<SpriteRenderer>().sortingOrder);
        Game.playerObj.transform.position = new Vector3(-10, -12, 0);
        Run("wait 0.1");
        // Once the player is moved to (-10, -12), the fan and the glow sort at 7 and 6.
        Assert.Equal(7, Host.Object("Chopper/Gfx/Fan").GetComponent<SpriteRenderer>().sortingOrder);
        Assert.Equal(6, Host.Object("Chopper/Portal/Glow").GetComponent<SpriteRenderer>().sortingOrder);

        Run("call ChopperSecond GameObject.SetActive true");
        Run("wait 1");
        // The second chopper comes down to y -13.5 within a second, with its portal and fan
        // running.
        Assert.Equal(-13.5f, At("ChopperSecond").y, 1);
        Assert.True(Host.Object("ChopperSecond/Portal").activeSelf);
        Assert.True(Host.Object("ChopperSecond/Gfx/Fan").GetComponent<Animator>().enabled);

        float down = At("Chopper").y;
        Player.ChopperUp();
        // ChopperUp moves the chopper up by 5 × deltaTime in the same call.
        Assert.Equal(down + 5 * Time.deltaTime, At("Chopper").y, 3);
        ChopperUp up = Host.Object("Chopper").GetComponent<ChopperUp>();
        up.enabled = true;
        // Steps up to 600 frames until the ChopperUp component turns itself off. By then the
        // chopper is above y 11, time has stopped and the sound has ended.
        for (int frame = 0; up.enabled && frame < 600; frame++)
        {
            Engine.Step();
        }
        Assert.True(At("Chopper").y > 11);
        Assert.Equal(0, Time.timeScale);
        Assert.False(sound.isPlaying);
    }

    [Fact]
    public void ParticleDestroyRemovesItsEffect()
    {
        Play(0, 0);
        Run("wait 0.1");
        // The effect is taken from the coin prefab that the coin spawner uses.
        GameObject effect = UnityEngine.Object.Instantiate(Get<GameObject>("Car/CoinSpawner", "CoinSpawner.coinPrefab").GetComponent<CoinPickUp>().effect);
        Run("wait 0.9");
        // The effect is still there at 0.9 s and gone by 1.1 s.
        Assert.False(effect == null);
        Run("wait 0.2");
        Assert.True(effect == null);
    }
}
