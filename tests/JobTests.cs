// One short test for each thing a player does, then the rules those rest on; each plays the start's own
// scenes through the stand-in's loop, as typed commands.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Engine's object list, clock and key state are static and shared between tests. Each test begins
/// with Load, whose scene change destroys every object left over from an earlier test.
/// </summary>
public class JobTests
{
    readonly StringWriter output = new StringWriter();

    public JobTests()
    {
        // xUnit creates a new instance for each test, so output holds only that test's lines.
        Console.SetOut(output);
        Game.Register();
    }

    // Loads a build-index scene, then runs the frame that starts its scripts.
    static void Load(int scene)
    {
        // Both frames have zero length, so nothing moves and Time.time does not advance. The
        // second frame runs Update right after Start.
        SceneManager.LoadScene(scene);
        Engine.Frame(0);
        Engine.Frame(0);
    }

    /// <summary>
    /// Each string goes through Game.Command as a typed line, and each accepted command reprints
    /// the screen into output.
    /// </summary>
    static void Play(params string[] commands) => Array.ForEach(commands, Game.Command);

    static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);

    static T Get<T>(string name) where T : Component => Find(name).GetComponent<T>();

    /// <summary>
    /// Positions are compared as text with two decimals, which absorbs float rounding.
    /// </summary>
    static string At(string name) => Find(name).transform.position.ToString();

    /// <summary>
    /// Shows each active rune by name and each inactive one by its scale.
    /// </summary>
    static string Runes() => string.Join(" ", new[] { "Lift", "Place", "Turn", "Revert" }
        .Select(n => Get<ButtonActivate>(n).runeActive ? n : Find(n).transform.localScale.ToString()));

    [Fact]
    public void PlayFromMenuFadesOutToTheCutscene()
    {
        Load(0);
        Play("click Play");
        Assert.Contains("Animator LevelFade: trigger FadeOut", output.ToString());
        // The load happens at the end of the frame that follows the click, so the scene number has
        // already changed here.
        Assert.Equal(1, Engine.scene);
    }

    [Fact]
    public void QuitFromMenuEndsTheProgram()
    {
        Load(0);
        // Engine.quit is static, so a value left by an earlier test would make this pass without
        // the click.
        Engine.quit = false;
        Play("click Quit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void CutsceneLoadsTheRepairOnlyAfter27_45Seconds()
    {
        Load(1);
        // 27.4 s runs 1644 frames, still short of the load; the 6 frames of 0.1 s below cross
        // 27.45 s.
        Play("wait 27.4");
        Assert.Equal(1, Engine.scene);
        Play("wait 0.1");
        Assert.Equal(2, Engine.scene);
    }

    [Fact]
    public void RuneButtonTogglesAndScales()
    {
        Load(2);
        Play("click Place");
        Assert.True(Get<ButtonActivate>("Place").runeActive);
        Assert.Equal("(1.20, 1.20, 1.20)", Find("Place").transform.localScale.ToString());
        Play("click Place");
        Assert.False(Get<ButtonActivate>("Place").runeActive);
        Assert.Equal("(1.00, 1.00, 1.00)", Find("Place").transform.localScale.ToString());
    }

    [Fact]
    public void RuneKeysToggleTheirButtons()
    {
        Load(2);
        // Each press releases its key in its second frame, so the second press toggles the rune
        // back.
        foreach (var (key, rune) in new[] { ("Q", "Lift"), ("E", "Place"), ("R", "Turn"), ("T", "Revert") })
        {
            Play("press " + key);
            Assert.True(Get<ButtonActivate>(rune).runeActive);
            Play("press " + key);
            Assert.False(Get<ButtonActivate>(rune).runeActive);
        }
    }

    [Fact]
    public void OnlyTheFirstActiveRuneInPriorityOrderStays()
    {
        Load(2);
        var one = "(1.00, 1.00, 1.00)";
        // With Turn and Revert both clicked, only Turn stays. A later click on Revert is undone,
        // while Place and then Lift each take over.
        Play("click Revert", "click Turn");
        Assert.Equal($"{one} {one} Turn {one}", Runes());
        Play("click Revert");
        Assert.Equal($"{one} {one} Turn {one}", Runes());
        Play("click Place");
        Assert.Equal($"{one} Place {one} {one}", Runes());
        Play("click Lift");
        Assert.Equal($"Lift {one} {one} {one}", Runes());
    }

    [Fact]
    public void LiftMovesThePieceWithinBoundsAndSpacePutsItBack()
    {
        Load(2);
        // The lifted gem jumps to its spawn (6, 2, 0) and turns 270 degrees about y.
        Play("press Q", "click gem");
        Assert.Equal("(6.00, 2.00, 0.00)", At("gem"));
        Assert.Equal("(0.00, 270.00, 0.00)", Find("gem").transform.eulerAngles.ToString());
        Play("hold W 1");
        // W raises the piece 2 units a second, capped at 12: five more seconds would reach 14. S
        // lowers it to a floor of 1.
        Assert.Equal("(6.00, 4.00, 0.00)", At("gem"));
        Play("hold W 5");
        Assert.Equal("(6.00, 12.00, 0.00)", At("gem"));
        Play("hold S 6");
        Assert.Equal("(6.00, 1.00, 0.00)", At("gem"));
        Play("hold A 1", "hold D 0.5");
        // A moves the piece toward +x and D toward -x, at 2 a second: 6 + 2 - 1 = 7.
        Assert.Equal("(7.00, 1.00, 0.00)", At("gem"));
        Play("hold A 1");
        // x is capped at 8.43 and, below, 0.97. Space returns the piece to its ground spot and
        // rotation.
        Assert.Equal("(8.43, 1.00, 0.00)", At("gem"));
        Play("hold D 4");
        Assert.Equal("(0.97, 1.00, 0.00)", At("gem"));
        Play("press Space");
        Assert.Equal("(4.00, 1.00, -3.00)", At("gem"));
        Assert.Equal("(0.00, 0.00, 0.00)", Find("gem").transform.eulerAngles.ToString());
        Assert.False(Get<Lift>("gem").laser);
    }

    [Fact]
    public void LaserEndsAtTheFirstColliderOrFiveUnitsWithOneMarker()
    {
        Load(2);
        var laser = Get<LineRenderer>("gem");
        Play("press Q", "click gem");
        Assert.True(laser.enabled);
        // Facing -x from (6, 2, 0), with nothing in the way, the laser ends 5 units off at (1, 2,
        // 0).
        Assert.Equal("(6.00, 2.00, 0.00) (1.00, 2.00, 0.00)", $"{laser.GetPosition(0)} {laser.GetPosition(1)}");
        Play("hold W 1");
        // At height 4, the ray meets the gem slot's collider at x = 2.5, short of the slot center
        // (2, 4, 0). Exactly one marker copy sits at that end.
        Assert.Equal("(2.50, 4.00, 0.00)", laser.GetPosition(1).ToString());
        Assert.Equal("(2.50, 4.00, 0.00)", Engine.objects.Single(o => o.name == "point(Clone)").transform.position.ToString());
        Play("press Space");
        Assert.False(laser.enabled);
        Assert.Null(Find("point(Clone)"));
    }

    [Fact]
    public void ConnectorAlignmentStaysOnceSeen()
    {
        Load(2);
        var connector = Get<ModuleConnector>("gem");
        Play("press Q", "click gem");
        // At height 2 the ray passes below the slot at height 4.
        Assert.False(connector.isPlaceHit);
        Play("hold W 1");
        Assert.True(connector.isPlaceHit);
        Play("hold W 1");
        // Raised to height 6, the ray no longer meets the slot, yet the flag stays set.
        Assert.True(connector.isPlaceHit);
    }

    [Fact]
    public void ConnectorSeesOnlyTheFirstCollider()
    {
        Load(2);
        // The hilt now sits between the gem at (6, 4, 0) and the gem slot, so the ray hits the
        // hilt first.
        Find("hiltPiece").transform.position = new Vector3(4, 4, 0);
        Play("press Q", "click gem", "hold W 1");
        Assert.False(Get<ModuleConnector>("gem").isPlaceHit);
    }

    [Fact]
    public void ConnectorGizmosDrawItsAxesAndASphere()
    {
        Load(2);
        Play("gizmos");
        // With the gem unturned at (4, 1, -3), blue points +z, red points both ways along x, and
        // green points up.
        Assert.Contains(string.Join(Environment.NewLine,
            "Gizmos: RGBA(0.000, 0.000, 1.000, 1.000) line (4.00, 1.00, -3.00) to (4.00, 1.00, -2.00)",
            "Gizmos: RGBA(1.000, 0.000, 0.000, 1.000) line (4.00, 1.00, -3.00) to (3.00, 1.00, -3.00)",
            "Gizmos: RGBA(1.000, 0.000, 0.000, 1.000) line (4.00, 1.00, -3.00) to (5.00, 1.00, -3.00)",
            "Gizmos: RGBA(0.000, 1.000, 0.000, 1.000) line (4.00, 1.00, -3.00) to (4.00, 2.00, -3.00)",
            "Gizmos: RGBA(1.000, 0.920, 0.016, 1.000) sphere at (4.00, 1.00, -3.00), radius 0.125"), output.ToString());
    }

    [Fact]
    public void PlaceShowsThePartAndRemovesThePiece()
    {
        Load(2);
        // "press Q E" holds both keys in one frame, toggling both runes: Lift goes off and Place
        // comes on.
        Play("press Q", "click gem", "hold W 1", "press Q E");
        Assert.Contains("AudioSource gem: play", output.ToString());
        Assert.True(Find("gemPart").activeSelf);
        Assert.True(Get<RepairManager>("RepairManager").gemDone);
        Assert.Null(Find("gem"));
        Assert.Null(Find("point(Clone)"));
    }

    [Fact]
    public void TurnShowsTheArrowForTwoSecondsFromTheLastClick()
    {
        Load(2);
        var arrow = Find("arrow");
        Play("press R", "click screw", "wait 1.9");
        Assert.True(arrow.activeSelf);
        Assert.NotEqual(0, arrow.transform.eulerAngles.z);
        // The second click, 1.9 s after the first, restarts the two-second timer, so the arrow is
        // still shown at 3.8 s and hides only after the 0.2 s wait below.
        Play("click screw", "wait 1.9");
        Assert.True(arrow.activeSelf);
        Assert.False(Get<RepairManager>("RepairManager").screwDone);
        Play("wait 0.2");
        Assert.False(arrow.activeSelf);
        Assert.True(Get<RepairManager>("RepairManager").screwDone);
    }

    [Fact]
    public void RevertHidesTheNick()
    {
        Load(2);
        Play("press T", "click nick");
        Assert.False(Find("nick").activeSelf);
        Assert.True(Get<RepairManager>("RepairManager").nickDone);
    }

    [Fact]
    public void AClickWithTheWrongRuneOrNoneDoesNothing()
    {
        Load(2);
        // Clicks each target with no rune, then with each wrong rune; "press Q R" and "press R T"
        // switch runes by toggling both keys in one frame.
        Play("click gem", "click screw", "click nick", "press Q", "click screw", "click nick",
            "press Q R", "click gem", "click nick", "press R T", "click gem", "click screw");
        Assert.Equal("(4.00, 1.00, -3.00)", At("gem"));
        Assert.False(Find("arrow").activeSelf);
        Assert.True(Find("nick").activeSelf);
    }

    [Fact]
    public void NextShowsWhenAllFourRepairsAreDoneAndLoadsTheMenu()
    {
        Load(2);
        // The hilt needs only 0.5 s of W, since its slot is 1 unit above its spawn. The 2.1 s wait
        // lets the screw's arrow expire before Revert is chosen.
        Play("press Q", "click gem", "hold W 1", "press Q E", "press Q", "click hiltPiece", "hold W 0.5", "press Q E",
            "press E R", "click screw", "wait 2.1", "press R T");
        Assert.False(Find("Next").activeSelf);
        Play("click nick");
        Assert.True(Find("Next").activeSelf);
        Play("click Next");
        Assert.Equal(0, Engine.scene);
    }

    [Fact]
    public void NextStaysHiddenWhileAnyRepairIsMissing()
    {
        Load(2);
        var repair = Get<RepairManager>("RepairManager");
        for (int missing = 0; missing < 4; missing++)
        {
            (repair.gemDone, repair.hiltDone, repair.screwDone, repair.nickDone) = (missing != 0, missing != 1, missing != 2, missing != 3);
            Engine.Frame(0);
            Assert.False(Find("Next").activeSelf);
        }
    }

    [Fact]
    public void ArrowKeysTurnTheSwordByStepsOf45Degrees()
    {
        Load(2);
        Play("press LeftArrow");
        // Two frames of 1/60 s turn the sword 6 degrees, which is 180 degrees a second. 0.3 s more
        // reaches 45 and stops there.
        Assert.Equal(6, Find("sword").transform.eulerAngles.y, 2);
        Play("wait 0.3");
        Assert.Equal(45, Find("sword").transform.eulerAngles.y, 2);
        // Two RightArrow presses step down twice from 45, to -45, which eulerAngles reads as 315.
        Play("press RightArrow", "press RightArrow", "wait 0.5");
        Assert.Equal(315, Find("sword").transform.eulerAngles.y, 2);
    }
}
