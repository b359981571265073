/*
 * These tests drive the scene that HorseScene.Load builds through Program.Run command lines:
 * clicks on named components' methods, frame steps, key holds and releases, and mouse moves. Each
 * test starts from EngineHost.Reset with its own temporary folder as the save location and with
 * Console output captured, so printed lines such as ad, exit and sound calls can be counted.
 * Helpers find objects by name, preferring active ones, and read the saved JSON file from disk.
 * Frames pins level generation to section 0 and obstacle set 0, so obstacles stand at the same z
 * in every run. Crash-based tests rely on that layout.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts share the engine's static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The scene as the example builds it, driven by the player's clicks, keys and frames.</summary>
public class GameTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance for each test, so every test gets a fresh folder, which Dispose
    /// deletes with its contents.
    /// </summary>
    readonly string folder = Directory.CreateTempSubdirectory().FullName;
    readonly StringWriter output = new StringWriter();
    /// <summary>
    /// Kept so Dispose can hand Console back to the runner's writer once the captured one is no
    /// longer needed.
    /// </summary>
    readonly TextWriter console = Console.Out;

    public GameTests()
    {
        EngineHost.Reset();
        Application.persistentDataPath = folder;
        // The capture lets Count check lines that scripts print, which is how ad requests,
        // activity exits and sounds become visible here.
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Directory.Delete(folder, true);
    }

    /// <summary>
    /// The file Load writes a profile into; Saved reads the same path through
    /// Application.persistentDataPath.
    /// </summary>
    string SaveFile { get { return Path.Combine(folder, "playerInfo.dat"); } }

    /// <summary>Builds the scene, with a saved profile if given, and runs its first frame.</summary>
    void Load(string profile = null)
    {
        // Written before the scene loads so the scene reads it at startup. With no profile no file
        // is written and the defaults apply (500 cash, Horse1, level 1, as later tests expect).
        if (profile != null) File.WriteAllText(SaveFile, profile);
        HorseScene.Load();
        // One frame is run so the menu texts already show the loaded profile when the test begins.
        Run("frames 1");
    }

    static void Run(params string[] lines)
    {
        // Order matters: "hold Space", "frames 1", "release Space" keeps a key down for exactly
        // one frame.
        foreach (string line in lines) Program.Run(line);
    }

    static GameObject Find(string name)
    {
        // A name can match several objects, e.g. a hidden prefab and its live copy. false sorts
        // before true, so active objects come first. FirstOrDefault gives null when nothing
        // matches, and callers then throw.
        return EngineHost.Objects.Where(o => o.name == name).OrderBy(o => !o.activeInHierarchy).FirstOrDefault();
    }

    static T Get<T>(string name) { return Find(name).GetComponent<T>(); }

    static bool Active(string name) { return Find(name).activeInHierarchy; }

    static JsonElement Saved(string field)
    {
        // The file is read afresh on each call, so asserts see what was last written to disk
        // rather than the in-memory SaveData.
        return JsonDocument.Parse(File.ReadAllText(Path.Combine(Application.persistentDataPath, "playerInfo.dat"))).RootElement.GetProperty(field);
    }

    /// <summary>
    /// Lines are trimmed before comparing, so a trailing carriage return does not stop a match.
    /// </summary>
    int Count(string printed) { return output.ToString().Split('\n').Count(l => l.Trim() == printed); }

    void Ride()
    {
        Load();
        // StartGame leaves time stopped behind the tutorial. Closing TutorialUI and calling
        // ResumeGame sets the ride going at time scale 1.
        Run("click GameManager StartGame", "click TutorialUI SetActive false", "click GameManager ResumeGame");
    }

    /// <summary>Every section not yet passed builds section 0 and obstacle set 0 (no spikes).</summary>
    static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            foreach (GameObject o in EngineHost.Objects)
            {
                ProceduralGeneration section = o.GetComponent<ProceduralGeneration>();
                // Only sections still waiting to build are pinned. Setting them before each single
                // frame means whichever section builds in that frame uses the fixed choice.
                if (section && !section.isCreated && o.activeInHierarchy) section.generateNum = section.generateRandomObstacle = 0;
            }
            Run("frames 1");
        }
    }

    /// <summary>Rides into the obstacle at z = 115 and lets the countdown run out.</summary>
    void Crash()
    {
        Ride();
        // The assert sits between the two runs so a missed crash fails here rather than as a
        // confusing error later.
        Frames(450);
        Assert.True(Get<Damaged>("Horse").gameOver);
        Frames(310);
    }

    [Fact]
    public void MenuShowsTheSavedProfileAndTheShopGetsIt()
    {
        // A non-default profile, so each shown value can only have come from the file.
        Load("{\"bestDistance\":42,\"cash\":900,\"activeHorse\":\"Horse3\",\"level\":1,\"tutScreen\":\"ON\",\"Ads\":\"ShowAds\",\"audioOn\":\"ON\"}");

        Assert.Equal("42", Get<Text>("BestDistance").text);
        Assert.Equal("900", Get<Text>("Cash").text);
        Assert.Equal("Horse3", Get<SelectionScreen>("SelectionScreen").activeHorse);
    }

    [Fact]
    public void StartGameStartsTheRunBehindTheTutorial()
    {
        Load();
        Run("click GameManager StartGame", "frames 1");

        Assert.False(Active("StartUI"));
        Assert.True(Active("IngameUI"));
        Assert.True(Active("TutorialUI"));
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Get<Animator>("Horse").GetBool("Run"));
        Assert.True(Get<Animator>("Rider").GetBool("Run"));
        Assert.Equal(1f, Get<Animator>("AIHorse").GetFloat("Forward"));
        // Starting a run with ads shown counts one ad, and that count is saved at once.
        Assert.Equal(1, Saved("adDisplayed").GetInt32());
    }

    [Fact]
    public void RidingRaisesTheDistanceAndSpaceJumps()
    {
        Ride();
        Run("frames 120");
        // The shown distance is a whole number while bestDistance keeps the fraction, hence "4"
        // against a bound just under it.
        Assert.Equal("4", Get<Text>("Distance").text);
        Assert.True(Get<SaveData>("SaveData").bestDistance > 3.9f);

        Run("hold Space", "frames 1", "release Space");
        Assert.True(Get<Animator>("Horse").GetBool("Jump"));
        Assert.False(Active("JumpButton"));
        // After 65 frames the jump has ended and the button is back.
        Run("frames 65");
        Assert.False(Get<Animator>("Horse").GetBool("Jump"));
        Assert.True(Active("JumpButton"));
    }

    [Fact]
    public void LevelRisesAtItsTarget()
    {
        Ride();
        Run("frames 1");
        // Counted from where the horse stands (z = 40), not from the origin.
        Assert.Equal(0f, Get<Slider>("LevelSlider").value, 2);
        Run("frames 150");
        Assert.Equal(5f, Get<Slider>("LevelSlider").value, 1);

        Run("frames 160");
        // 310 frames in all reach the level-1 target, and the new level is saved and shown.
        Assert.Equal(2, Saved("level").GetInt32());
        Assert.Equal("2", Get<Text>("NextLevel").text);
    }

    [Fact]
    public void RidingIntoASectionBuildsTheNextAtItsEnd()
    {
        Ride();
        Frames(70);

        GameObject next = Find("Section0(Clone)");
        // The new section starts where the first ended (z = 100), and its end point is 50 further
        // on.
        Assert.Equal(100f, next.transform.position.z);
        Assert.Equal(150f, next.GetComponent<ProceduralGeneration>().endPoint.position.z);
        Assert.Equal(100f, Find("ObstacleSet0(Clone)").transform.position.z);
    }

    [Theory]
    [InlineData(7)]
    [InlineData(10)]
    [InlineData(11)]
    public void SectionsSevenTenAndElevenGetNoObstacles(int section)
    {
        Ride();
        Run("frames 1");
        // Frames is not used here, so the obstacle set stays random; the test checks that these
        // section numbers get none whichever set is drawn.
        Get<ProceduralGeneration>("Section").generateNum = section;
        Run("frames 70");

        Assert.NotNull(Find("Section" + section + "(Clone)"));
        Assert.DoesNotContain(EngineHost.Objects, o => o.name.StartsWith("ObstacleSet") && o.activeInHierarchy);
    }

    [Fact]
    public void AnObstacleEndsTheRun()
    {
        Ride();
        Frames(450);

        Assert.True(Active("GameOverUI"));
        Assert.True(Get<Text>("CountDown").enabled);
        Assert.True(Get<Animator>("AIHorse").GetBool("Idle"));
        // DeathTrap is hidden at game over; the Continue test checks that it comes back.
        Assert.False(Active("DeathTrap"));
        Frames(310);
        Assert.Equal(0f, Time.timeScale);
        // The neigh is printed once over the whole countdown, not once per frame.
        Assert.Equal(1, Count("Play Neigh"));
    }

    [Fact]
    public void ContinueShieldsTheHorseAndSetsTheAIGoing()
    {
        Crash();
        Run("click GameManager Continue");
        Frames(31);
        Assert.False(Get<Animator>("AIHorse").GetBool("Idle"));
        Assert.True(Active("DeathTrap"));

        // The obstacles at z = 165 and 185 are passed under the shield.
        Frames(150);
        // 186 is just past the second shielded obstacle at z = 185.
        Assert.True(Get<Transform>("Horse").position.z > 186f);
        Assert.False(Get<Damaged>("Horse").gameOver);
        Assert.True(Active("IngameUI"));
    }

    [Fact]
    public void AfterSixSecondsTheShieldIsDown()
    {
        Crash();
        Run("click GameManager Continue");
        Frames(362);
        Assert.False(Get<Damaged>("Horse").gameOver);
        // cont false with gameOver false means the shield has ended while the run goes on.
        Assert.False(Get<Damaged>("Horse").cont);

        // The obstacle at z = 235.
        Frames(80);
        Assert.True(Get<Damaged>("Horse").gameOver);
    }

    [Fact]
    public void PauseStopsTimeAndAsksForAnAd()
    {
        Ride();
        Run("frames 10", "click GameManager PauseGame");
        Assert.True(Active("PauseUI"));
        Assert.Equal(0f, Time.timeScale);
        // The pause request reaches the Android activity as a printed call.
        Assert.Equal(1, Count("currentActivity.ShowAD()"));

        Run("click GameManager ResumeGame");
        Assert.False(Active("PauseUI"));
        Assert.True(Active("IngameUI"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void RestartBuildsTheMenuAgainWithTheNewBest()
    {
        Crash();
        float best = Get<SaveData>("SaveData").bestDistance;
        // Two frames let the reloaded scene run its startup before the checks.
        Run("click GameManager Restart", "frames 2");

        Assert.True(Active("StartUI"));
        Assert.Equal(40f, Get<Transform>("Horse").position.z);
        // Objects kept across the reload must exist once, not once per load.
        Assert.Single(EngineHost.Objects, o => o.name == "Music");
        Assert.Single(EngineHost.Objects, o => o.name == "AdController");
        // F0 rounds to a whole number, as the menu shows it.
        Assert.Equal(best.ToString("F0"), Get<Text>("BestDistance").text);
    }

    [Fact]
    public void TheShopSwapsViewsSelectsAndBuys()
    {
        Load();
        Run("click SelectionScreen OpenSelectionScreen");
        Assert.True(Active("SelectionCamera") && Active("SelectionCanvas"));
        Assert.False(Active("MainCamera") || Active("MainMenuCanvas"));

        Run("click SelectionScreen SelectHorse2");
        Assert.Equal("Horse2", Saved("activeHorse").GetString());
        Assert.True(Active("MainCamera") && Active("MainMenuCanvas"));
        Assert.False(Active("SelectionCamera") || Active("SelectionCanvas"));

        Run("click SelectionScreen BuyHorse3");
        // Horse3 costs exactly the 500 default cash, and buying it also selects it.
        Assert.Equal(0, Saved("cash").GetInt32());
        Assert.Equal("Horse3", Saved("activeHorse").GetString());
    }

    [Fact]
    public void APurchaseIsRefusedWhenCashIsShort()
    {
        Load();
        Run("click SelectionScreen BuyHorse4");

        // With too little cash, neither the cash nor the selected horse changes.
        Assert.Equal(500, Saved("cash").GetInt32());
        Assert.Equal("Horse1", Saved("activeHorse").GetString());
    }

    [Fact]
    public void TheCarouselStepsWithButtonsAndKeysAndStopsAtBothEnds()
    {
        Load();
        Run("click SelectionScreen OpenSelectionScreen", "click Showcase ChangeLeft");
        // ChangeLeft on the first horse stays on horse 1.
        Assert.True(Active("ShowHorse1"));

        // One ChangeRight gives horse 2; Alpha8 steps right once more, to horse 3.
        Run("click Showcase ChangeRight", "hold Alpha8", "frames 1", "release Alpha8");
        Assert.True(Active("ShowHorse3") && Active("Horse3Buttons"));
        Assert.False(Active("ShowHorse2") || Active("Horse2Buttons"));

        Run("hold Alpha7", "frames 1", "release Alpha7");
        Assert.True(Active("ShowHorse2"));

        // Five more steps from horse 2 would pass the last horse; the carousel stops at 5, and
        // Alpha8 does not move it further.
        for (int i = 0; i < 5; i++) Run("click Showcase ChangeRight");
        Run("hold Alpha8", "frames 1", "release Alpha8");
        Assert.True(Active("ShowHorse5") && Active("Horse5Buttons"));
    }

    [Fact]
    public void OneTrackPlaysUnlessAudioIsOff()
    {
        Load();
        Run("frames 1");
        Assert.Single(EngineHost.Objects, o => o.name.StartsWith("Track") && o.activeInHierarchy && o.GetComponent<AudioSource>().enabled);

        // Changed only in memory; the next frame must silence every track.
        Get<SaveData>("SaveData").audioOn = "OFF";
        Run("frames 1");
        Assert.DoesNotContain(EngineHost.Objects, o => o.name.StartsWith("Track") && o.GetComponent<AudioSource>().enabled);
    }

    [Fact]
    public void ThePointerMovesItsTargetOntoTheGround()
    {
        Load();
        Run("mouse 3 10", "frames 1");

        Vector3 pointer = Get<Transform>("Pointer").position;
        // The pointer's x and z follow the two numbers of the mouse command.
        Assert.Equal(3f, pointer.x, 2);
        Assert.Equal(10f, pointer.z, 2);
    }

    [Fact]
    public void SpikesGoAndComeBackAndTheSpinnerTurns()
    {
        Load();
        GameObject[] sets = Get<ProceduralGeneration>("Section").obstacleSets;
        // Sets 5 and 6 are placed at the origin so the spikes and the spinner start at known
        // positions.
        UnityEngine.Object.Instantiate(sets[5], Vector3.zero, Quaternion.identity);
        UnityEngine.Object.Instantiate(sets[6], Vector3.zero, Quaternion.identity);
        Run("frames 120");

        Transform spikes = EngineHost.Objects.First(o => o.GetComponent<Spikes>() && o.activeInHierarchy).transform;
        // After 120 frames the spikes are at x = 6, and after 120 more they are back at 0.
        Assert.Equal(6f, spikes.position.x, 1);
        Run("frames 120");
        Assert.Equal(0f, spikes.position.x, 1);
        // A w other than 1 means the rotation has moved away from identity.
        Assert.NotEqual(1f, EngineHost.Objects.First(o => o.GetComponent<RotateObject>() && o.name == "Obstacle" && o.activeInHierarchy).transform.rotation.w);
    }

    [Fact]
    public void EscapeAsksTheActivityToExitAndInstagramOpensItsPage()
    {
        Load();
        Run("click GameManager Instagram", "hold Escape", "frames 1");
        Assert.Equal(1, Count("OpenURL https://www.instagram.com/examplestudio/"));
        Assert.Equal(1, Count("currentActivity.exit()"));

        // Cleared so the next check sees only the effect of the second press.
        EngineHost.quitRequested = false;
        Get<myAdController>("AdController").pingce = true;
        // Escape is released and held again so it counts as a new press, which with pingce set
        // quits instead of calling the activity a second time.
        Run("release Escape", "frames 1", "hold Escape", "frames 1");
        Assert.True(EngineHost.quitRequested);
        Assert.Equal(1, Count("currentActivity.exit()"));
    }

    [Fact]
    public void TheThirdStartWithAdsOnlyResetsTheCount()
    {
        // A profile already at two ads, with ads on and the tutorial off.
        Load("{\"adDisplayed\":2,\"Ads\":\"ShowAds\",\"level\":1,\"tutScreen\":\"OFF\"}");
        Run("click GameManager StartGame");
        // The third start only resets the count and leaves the menu up.
        Assert.True(Active("StartUI"));
        Assert.Equal(0, Saved("adDisplayed").GetInt32());
    }

    [Fact]
    public void WithNoAdsTheRunStartsWithoutCounting()
    {
        Load("{\"adDisplayed\":2,\"Ads\":\"NoAds\",\"level\":1,\"tutScreen\":\"OFF\"}");
        Run("click GameManager StartGame");
        Assert.False(Active("StartUI"));
        // With ads off, the run starts and the count is left as it was.
        Assert.Equal(2, Saved("adDisplayed").GetInt32());
    }

    [Fact]
    public void ASaveFileThatIsNotJsonLeavesTheDefaults()
    {
        Load("not json");

        Assert.Equal("500", Get<Text>("Cash").text);
        // An unreadable file leaves the defaults in place, and the next save writes valid JSON.
        Assert.Equal(1, Saved("level").GetInt32());
    }
}
