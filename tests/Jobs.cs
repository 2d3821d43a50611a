/*
 * Drives the game end to end: each test starts the host, feeds it commands that either step frames
 * with a named button held or click a named object, then reads scenes, transforms, rigidbody state
 * and component flags back. The static helpers look their objects up again on every access, so
 * after a scene reload they return the new player rather than a stale one. Level() and then
 * Orbit() build on each other, putting the player on the first frame of Level1 and then into a
 * tethered circular orbit. Each command advances shared engine state, so the order of commands
 * decides what an assertion sees.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job, through the example's scenes, the engine loop, held buttons and clicks.
public class Jobs
{
    /// <summary>
    /// Each slide press is followed by an empty frame so that the next press reads as a new one;
    /// holding the button longer advances only one slide, and the third press loads Level1.
    /// </summary>
    static readonly string[] toLevel = { "click NewGameButton", "1 NextSlide", "1", "1 NextSlide", "1", "1 NextSlide" };
    /// <summary>
    /// Looked up fresh on each use, so it follows scene loads; EmptyFuelRestartsTheLevel relies on
    /// this to see a new player object.
    /// </summary>
    static string Scene => SceneManager.GetActiveScene().name;
    static Transform Player => Host.Get("PlayerPlanet").transform;
    static Rigidbody2D Body => Player.GetComponent<Rigidbody2D>();
    /// <summary>
    /// True only when every axis is locked, which is how the orbit tests detect the win.
    /// </summary>
    static bool Frozen => Body.constraints == RigidbodyConstraints2D.FreezeAll;
    static bool Sound => Player.GetComponent<AudioSource>().isPlaying;
    static bool Lit(string thruster) => Player.Find(thruster).GetComponent<ParticleSystem>().isPlaying;
    static string Slide => Host.Get("Slideshow").GetComponent<SpriteRenderer>().sprite.name;

    /// <summary>
    /// Commands run in order, each to completion, so each one sees the state the ones before it
    /// left.
    /// </summary>
    static void Play(params string[] commands)
    {
        foreach (string command in commands) Host.Command(command);
    }

    static void Level()
    {
        Host.Start();
        Play(toLevel);
    }

    /// <summary>
    /// Sets position and velocity directly and leaves rotation and spin as they are; z is set to
    /// zero to keep the player on the 2D plane.
    /// </summary>
    static void Place(float x, float y, float vx = 0, float vy = 0)
    {
        Player.position = new Vector3(x, y, 0);
        Body.velocity = new Vector2(vx, vy);
    }

    [Fact]
    public void NewGameLoadsIntro()
    {
        Host.Start();
        Play("click NewGameButton");
        Assert.Equal("Intro", Scene);
    }

    [Fact]
    public void ExitQuits()
    {
        Host.Start();
        Play("click ExitGameButton");
        Assert.True(Application.quitting);
    }

    [Fact]
    public void BackToMainMenuFromThePauseMenu()
    {
        Level();
        Play("1 Escape", "click BackToMainMenuButton");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void OneMusicPlayerSurvivesSceneLoads()
    {
        Host.Start();
        BackgroundAudioTrack music = Object.FindObjectOfType<BackgroundAudioTrack>();
        Play(toLevel);
        Play("1 Escape", "click BackToMainMenuButton");
        // The track found before any scene load must be the only one left after two loads, so a
        // second copy made when the menu reloads fails the check.
        Assert.Equal(new[] { music }, Object.FindObjectsOfType<BackgroundAudioTrack>());
    }

    [Fact]
    public void SlidesAdvanceAndTheLastPressLoadsTheLevel()
    {
        Host.Start();
        Play("click NewGameButton", "3 NextSlide");
        Assert.Equal("Slide2", Slide);
        Play("1", "1 NextSlide");
        Assert.Equal("Slide3", Slide);
        Play("1", "1 NextSlide");
        Assert.Equal("Level1", Scene);
    }

    [Fact]
    public void ThrustBurnsFuelPlaysAndPushesAwayFromTheRocket()
    {
        Level();
        Play("50 Thrust");
        // The press is read in Update, so the first of the 50 physics steps burns nothing.
        Assert.Equal(100 - 49 * Time.fixedDeltaTime * 10, Host.fuel.currentFuel, 3);
        // Each burning step takes 2 times dt off the vertical speed, which gives -98 times dt
        // after 49 steps.
        Assert.Equal(-49 * Time.fixedDeltaTime * 2, Body.velocity.y, 3);
        Assert.True(Sound && Lit("ThrusterParticleSystem"));
        Play("2");
        Assert.False(Sound || Lit("ThrusterParticleSystem"));
    }

    [Fact]
    public void ThrustWithNoFuelPlaysNoSoundAndAddsNoForce()
    {
        Level();
        Host.fuel.currentFuel = 0;
        Play("5 Thrust");
        Assert.False(Sound || Lit("ThrusterParticleSystem"));
        // Exactly zero: not a single step adds any force.
        Assert.Equal(0, Body.velocity.magnitude);
    }

    [Fact]
    public void SideThrustersTurnThePlanet()
    {
        Level();
        Play("10 CwThrust");
        Assert.True(Player.eulerAngles.z < 0 && Lit("ThrusterParticleSystemCw") && !Lit("ThrusterParticleSystemCcw"));
        Play("20 CcwThrust");
        // Twenty counterclockwise frames outweigh the ten clockwise ones, so the net spin becomes
        // positive.
        Assert.True(Body.angularVelocity > 0 && Lit("ThrusterParticleSystemCcw") && !Lit("ThrusterParticleSystemCw"));
    }

    [Fact]
    public void EmptyFuelRestartsTheLevel()
    {
        Level();
        Transform player = Player;
        Host.fuel.currentFuel = 0.1f;
        // Three held frames are enough to burn away 0.1 fuel, and an empty tank reloads Level1
        // with a new player and a full 100.
        Play("3 Thrust");
        Assert.Equal("Level1", Scene);
        Assert.NotSame(player, Player);
        Assert.Equal(100, Host.fuel.currentFuel);
    }

    [Fact]
    public void AStarPullsInsideItsRadiusOfInfluence()
    {
        Level();
        Star star = Host.Get("Star").GetComponent<Star>();
        // A second star, out of range and updated later, leaves the tether alone.
        Star far = new GameObject("FarStar").AddComponent<Star>();
        far.gameObject.AddComponent<LineRenderer>();
        // At x 50 with radius 8, its reach is far from every position the player takes here.
        far.transform.position = new Vector3(50, 0, 0);
        far.RadiusOfInfluence = 8;
        Play("10");
        // From its starting position the player is outside the star's radius, so nothing tethers,
        // the line stays off and the player stays still.
        Assert.Null(Player.GetComponent<PlayerPlanetController>().TetheredStar);
        Assert.False(star.GetComponent<LineRenderer>().enabled);
        Assert.Equal(0, Body.velocity.magnitude);
        Place(0, 7);
        Play("2");
        Assert.Same(star, Player.GetComponent<PlayerPlanetController>().TetheredStar);
        Assert.True(star.GetComponent<LineRenderer>().enabled);
        // At distance 7 the pull is 50/7², that is 50/49, times dt per step; of the two frames,
        // only one adds pull.
        Assert.Equal(-50 / 49f * Time.fixedDeltaTime, Body.velocity.y, 4);
        // Paused frames add no pull: the frames either side of the pause give one step each.
        Play("1 Escape", "20", "1 Escape", "1");
        Assert.Equal(3 * -50 / 49f * Time.fixedDeltaTime, Body.velocity.y, 3);
    }

    [Fact]
    public void ArrowPointsAtTheStarUntetheredAndTheTrailShowsTethered()
    {
        Level();
        Place(-6, 10);
        Play("1");
        Vector3 arrow = (Player.Find("DirectionArrow").position - Player.position).normalized;
        // Exact equality: the arrow's offset from the player must point straight at the star at
        // the origin.
        Assert.True(arrow == (Vector3.zero - Player.position).normalized);
        Assert.False(Player.GetComponent<TrailRenderer>().enabled);
        Place(0, 7);
        Play("2");
        // Once tethered, the arrow hides and the trail shows in its place.
        Assert.False(Player.Find("DirectionArrow").GetComponent<SpriteRenderer>().enabled);
        Assert.True(Player.GetComponent<TrailRenderer>().enabled);
    }

    // A circular orbit of radius 2 takes about 126 frames; a short burn while tethered starts the count.
    static void Orbit()
    {
        Level();
        // Speed 5 at radius 2 matches the pull: 50/2² = 12.5 = 5²/2, so the path stays circular.
        Place(2, 0, 0, 5);
        Play("2 Thrust", "1");
    }

    [Fact]
    public void AFullUnpoweredOrbitWins()
    {
        Orbit();
        // 115 frames into the count falls short of a full turn; ten more pass it, and the win
        // freezes the body.
        Play("115");
        Assert.False(Frozen);
        Play("10");
        Assert.True(Frozen);
        Assert.True(Host.Get("DialogueBox").GetComponent<Animator>().GetBool("IsOpen"));
        // The win opens the dialogue box showing the trigger's first sentence.
        Assert.Equal(Player.GetComponent<DialogueTrigger>().dialogue.sentences[0], Host.Get("DialogueText").GetComponent<Text>().text);
    }

    [Fact]
    public void ReversingTheOrbitRestartsTheCount()
    {
        Orbit();
        Play("60");
        // Reversing the velocity sends the planet back the way it came, so the 60 frames already
        // counted no longer count.
        Body.velocity = Body.velocity * -1;
        Play("100");
        Assert.False(Frozen);
        Play("40");
        Assert.True(Frozen);
    }

    [Fact]
    public void ThrustingWhileTetheredRestartsTheCount()
    {
        Orbit();
        // A second short burn at frame 80 restarts the count, so 80 more frames still fall short
        // of a turn, while 60 beyond those complete it.
        Play("80", "2 Thrust", "1", "80");
        Assert.False(Frozen);
        Play("60");
        Assert.True(Frozen);
    }

    [Fact]
    public void DialogueShowsSentencesInOrderThenTheNextSceneLoads()
    {
        Level();
        DialogueTrigger trigger = Player.GetComponent<DialogueTrigger>();
        Animator box = Host.Get("DialogueBox").GetComponent<Animator>();
        Text text = Host.Get("DialogueText").GetComponent<Text>();
        trigger.TriggerDialogue();
        // A single Continue leaves this first run part way through its sentences.
        Play("click Continue");
        // A restarted dialogue starts over, with no leftover sentence.
        trigger.TriggerDialogue();
        foreach (string sentence in trigger.dialogue.sentences)
        {
            Assert.Equal(sentence, text.text);
            Play("click Continue");
        }
        Assert.False(box.GetBool("IsOpen"));
        // After the last sentence the box closes and MainMenu loads.
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void HittingAPlanetBounces()
    {
        Level();
        Vector3 planet = Host.Get("Planet").transform.position;
        // Starting 0.9 units right of the planet's centre overlaps it, so the collision throws the
        // player out along +x.
        Place(planet.x + 0.9f, planet.y);
        Play("3");
        Assert.True(Body.velocity.x > 0.9f);
    }

    [Fact]
    public void TouchingTheStarRestartsTheCount()
    {
        Level();
        Place(0, 3);
        Play("1");
        // Grazing the star in a tight orbit: the touch alone starts the count, and one turn wins.
        Place(0.9f, 0, 0, Mathf.Pow(50 / 0.9f, 0.5f));
        Play("60");
        Assert.True(Frozen);
    }

    [Fact]
    public void ANebulaRefuelsUpToMaxFuel()
    {
        Level();
        Place(0, 6);
        Host.fuel.currentFuel = 50;
        Play("10");
        // Ten frames in the nebula raise 50 to 54, still below the full tank.
        Assert.Equal(54, Host.fuel.currentFuel, 3);
        Host.fuel.currentFuel = 99.9f;
        Play("10");
        // Refuelling from 99.9 stops at exactly 100 and doesn't go past it.
        Assert.Equal(100, Host.fuel.currentFuel);
    }

    [Fact]
    public void TheFuelBarWidthFollowsFuel()
    {
        Level();
        Host.fuel.currentFuel = 30;
        Play("1");
        // 30 fuel gives a bar 60 wide, so the width is twice the fuel.
        Assert.Equal(60, Host.Get("FuelBar").GetComponent<RectTransform>().sizeDelta.x, 3);
    }

    [Fact]
    public void TheCameraFollowsFramesTheStarAndZoomsToRestSize()
    {
        Level();
        Transform camera = Host.Get("Main Camera").transform;
        Camera lens = camera.GetComponent<Camera>();
        Place(4, 12);
        Play("100");
        Assert.True(camera.position.x > 3.5f && camera.position.y > 11.5f);
        // With the player frozen, gravity no longer moves it and the camera settles on a fixed
        // view.
        Body.constraints = RigidbodyConstraints2D.FreezeAll;
        Place(0, 6);
        Play("200");
        // With the player at (0,6) and the star at the origin, the camera centres halfway at y 3
        // and sizes to 6 to frame both.
        Assert.Equal(3, camera.position.y, 1);
        Assert.Equal(6, lens.orthographicSize, 1);
        Place(0, 20);
        Play("200");
        // Far from the star, the camera goes back to a rest size of 5.
        Assert.Equal(5, lens.orthographicSize, 1);
    }

    [Fact]
    public void EscapePausesAndResumes()
    {
        Level();
        Transform planet = Host.Get("Planet").transform;
        Play("1 Escape");
        Vector3 paused = planet.position;
        Play("20");
        // Pausing sets the time scale to zero, shows the menu and holds the orbiting planet where
        // it was.
        Assert.True(Time.timeScale == 0 && Host.Get("GameMenuCanvas").activeSelf && planet.position == paused);
        Play("1 Escape", "1");
        Assert.True(Time.timeScale == 1 && !Host.Get("GameMenuCanvas").activeSelf && planet.position != paused);
    }

    [Fact]
    public void BodiesSpinInPlayMode()
    {
        Level();
        Transform star = Host.Get("Star").transform;
        float before = star.eulerAngles.z;
        Play("50");
        // The star turns 10/60 times 360 degrees a second, times dt, on each of the 50 steps.
        Assert.Equal(before + 50 * 10 / 60f * 360 * Time.fixedDeltaTime, star.eulerAngles.z, 4);
    }

    [Fact]
    public void PlanetsOrbitTheirStar()
    {
        Level();
        Transform planet = Host.Get("Planet").transform;
        Vector3 before = planet.position;
        Play("50");
        // The distance stays 4, so the planet moves on a circle around the origin.
        Assert.Equal(4, planet.position.magnitude, 3);
        // That is 18 degrees a second of simulated time, and a positive cross product z means the
        // motion is counterclockwise.
        Assert.Equal(360 / 20f * 50 * Time.fixedDeltaTime, Vector3.Angle(before, planet.position), 2);
        Assert.True(Vector3.Cross(before, planet.position).z > 0);
    }

    [Fact]
    public void TheEditorRegeneratesPlanetsAndLaysThemOut()
    {
        // Runs the editor path with a planet count of 3, without starting play mode.
        Planet[] planets = Host.Editor(3);
        Assert.Equal(3, planets.Length);
        foreach (Planet planet in planets)
        {
            Assert.InRange(planet.Radius, 0.25f, 3);
            Assert.InRange(planet.distanceFromStar, 0, 50);
            Assert.Equal(planet.Color1, planet.GetComponent<SpriteRenderer>().color);
            Assert.Equal(planet.Radius, planet.transform.localScale.x);
            // Each planet sits 1 plus its distance above its parent on local y.
            Assert.Equal(1 + planet.distanceFromStar, planet.transform.localPosition.y, 4);
        }
        // An unchanged planetCount keeps the planets.
        Engine.Frame();
        // The same instances, in the same order, remain after another frame.
        Assert.Equal(planets, Host.Get("StarSystem").transform.GetComponentsInChildren<Planet>());
    }
}
