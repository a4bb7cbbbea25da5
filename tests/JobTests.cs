/*
 * Checks the scripts end to end: each case types lines into Start and then reads the resulting
 * objects straight from Engine.objects, looking at whether they are shown, animator flags, sound
 * state, sprite names, sizes and positions. Cases about the placed model get there through Place.
 * Time is counted in frames of 1/30 s, so a wait of 1 is 30 frames. Touch lines with no wait
 * between them keep one finger held, while a wait lifts it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test drives the start with a user's lines; the stand-in's state is static, so they run one at a time.</summary>
public class JobTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every case starts from a freshly built menu
    /// scene with quit cleared.
    /// </summary>
    public JobTests() => Start.Begin();

    static void Run(params string[] lines)
    {
        foreach (string line in lines) Start.Do(line);
    }

    /// <summary>
    /// Goes from the menu to the model scene, then presses the done button.
    /// </summary>
    static void Place() => Run("click MenuButton", "click OnDoneButton");

    /// <summary>
    /// First throws when no object has the name. Unlike GameObject.Find, it also finds inactive
    /// objects.
    /// </summary>
    static GameObject Get(string name) => Engine.objects.First(o => o.name == name);

    static void Shown(bool shown, params string[] names)
    {
        // activeSelf is checked rather than activeInHierarchy, so a child of a hidden parent can
        // pass as shown. The name is used as the failure message.
        foreach (string name in names) Assert.True(Get(name).activeSelf == shown, name);
    }

    /// <summary>
    /// The indexer throws if no script has set Out yet.
    /// </summary>
    static bool Out() => Get("Exploded").GetComponent<Animator>().bools["Out"];

    /// <summary>
    /// Part panels end in " Panel"; Cam1Panel and Cam2Panel have no space before Panel, so they are
    /// not counted.
    /// </summary>
    static string[] OpenPanels() => Engine.objects.Where(o => o.name.EndsWith(" Panel") && o.activeSelf).Select(o => o.name).ToArray();

    static float TouchAreaWidth() => Get("Touch Area").GetComponent<RectTransform>().sizeDelta.x;

    static string SwitchSprite() => Get("Switch").GetComponent<Image>().sprite.name;

    static bool Playing(string name) => Get(name).GetComponent<AudioSource>().isPlaying;

    [Fact]
    public void MenuOpensTheModelAndTheVideo()
    {
        Run("click MenuButton");
        Assert.NotNull(GameObject.Find("Main(Clone)"));
        // Begin rebuilds the menu, so the second button is pressed from a fresh start.
        Start.Begin();
        Run("click testButton");
        Assert.NotNull(GameObject.Find("Cube"));
    }

    [Fact]
    public void RestartRebuildsTheScene()
    {
        Place();
        Run("click restartButton");
        Shown(true, "Done", "Focus");
        Shown(false, "Parts", "Cam1Panel");
    }

    [Fact]
    public void DonePlacesTheModel()
    {
        Place();
        Shown(false, "Done", "Focus", "Half", "Exploded", "Turbine");
        Shown(true, "Switch", "Whole", "Cam1Panel", "Parts");
    }

    [Fact]
    public void ViewsShowHalfExplodedAndWholeAfterTheCollapse()
    {
        Place();
        Run("click halfButton");
        Shown(true, "Half");
        Shown(false, "Whole", "Exploded");
        Run("click ExplodeButton");
        Shown(true, "Exploded");
        Shown(false, "Half");
        Assert.True(Out());
        Run("click ExplodeButton");
        Assert.False(Out());
        Run("click ExplodeButton", "click originalButton");
        Assert.False(Out());
        // One second is 30 frames and 1.1 is 33 more. The view must therefore still be Exploded 30
        // frames after originalButton, and Whole by frame 63.
        Run("wait 1");
        Shown(true, "Exploded");
        Run("wait 1.1");
        Shown(true, "Whole");
        Shown(false, "Exploded", "Half");
        Run("click ExplodeButton", "click originalButton", "click halfButton", "wait 2.1");
        Shown(true, "Half");
        Shown(false, "Whole");
        Run("click ExplodeButton", "click originalButton", "click ExplodeButton", "wait 2.1");
        Shown(true, "Exploded");
    }

    [Fact]
    public void ExplodeToggleFlipsOut()
    {
        Run("click MenuButton", "click onAnimationButton");
        Assert.True(Out());
        Run("click onAnimationButton");
        Assert.False(Out());
    }

    [Fact]
    public void TappedPartOpensItsPanelAlone()
    {
        Place();
        // After onPointerDown, a tap at (100, 300) lands on Anemometer, three frames without
        // fingers lift it, and a new tap at (150, 300) lands on Controller. Only Controller's
        // panel is expected to be open.
        Run("click onPointerDown", "touch 100 300", "wait 0.1", "touch 150 300");
        Assert.Equal(new[] { "Controller Panel" }, OpenPanels());
        Shown(true, "Close");
        Assert.Equal(560, TouchAreaWidth());
        Run("click OnCloseButton");
        Assert.Empty(OpenPanels());
        Shown(false, "Close");
        Assert.Equal(800, TouchAreaWidth());
        Run("wait 0.1", "touch 700 300", "click OnSwitchButton", "click OnSwitchButton", "click OnBackButton");
        Assert.Empty(OpenPanels());
        Assert.Equal("Set", SwitchSprite());
    }

    [Fact]
    public void NoPanelOffTheTouchAreaForTwoFingersOrOnEmptySpace()
    {
        Place();
        Run("touch 150 300");
        Assert.Empty(OpenPanels());
        // Two fingers put down in the same frame both begin together.
        Run("wait 0.1", "click onPointerDown", "touch 150 300 200 300");
        Assert.Empty(OpenPanels());
        // (150, 500) is 200 above the part row at y 300, well past the 20 half height of each box,
        // so it hits nothing.
        Run("wait 0.1", "touch 150 500");
        Assert.Empty(OpenPanels());
        Shown(false, "Close");
    }

    [Fact]
    public void SwitchAlternatesViewsAndTurnsThePowerOff()
    {
        Place();
        Run("click OnPowerButton", "click OnSwitchButton");
        Shown(true, "Parts", "Cam1Panel");
        Shown(false, "Turbine", "Cam2Panel", "Power Particles");
        Assert.Equal("Set", SwitchSprite());
        Assert.False(Playing("Power"));
        Run("click OnSwitchButton");
        Shown(true, "Turbine", "Cam2Panel");
        Shown(false, "Parts", "Cam1Panel");
        Assert.Equal("Detailed", SwitchSprite());
    }

    [Fact]
    public void PowerButtonTogglesSoundAndParticles()
    {
        Place();
        Run("click OnPowerButton");
        Assert.True(Playing("Power"));
        Shown(true, "Power Particles");
        Run("click OnPowerButton");
        Assert.False(Playing("Power"));
        Shown(false, "Power Particles");
    }

    [Fact]
    public void ExitQuits()
    {
        Run("click MenuButton", "click OnExitButton");
        Assert.True(Start.quit);
    }

    [Fact]
    public void TwoFingersMovingRightTurnTheModel()
    {
        Run("click MenuButton", "touch 100 100 200 100", "touch 110 100 210 100");
        // The fingers move 10 units right, so Mouse X reads (110 - 100) * 0.1 = 1 in the second
        // frame. The expected angle is -1 * 100 * Deg2Rad, about -1.745, checked to 4 places.
        Assert.Equal(-10 * 0.1f * 100 * Mathf.Deg2Rad, Get("Main(Clone)").transform.eulerAngles.y, 4);
    }

    [Fact]
    public void PinchDoublesTheScale()
    {
        // The gap between the fingers grows from 100 to 200, and the expected scale is the model's
        // 0.5 doubled.
        Run("click MenuButton", "touch 100 100 200 100", "touch 50 100 250 100");
        Assert.Equal(new Vector3(1, 1, 1), Get("Main(Clone)").transform.localScale);
    }

    [Fact]
    public void SliderZoomsTheCamera()
    {
        Run("click MenuButton", "slide 8");
        Assert.Equal(new Vector3(0, 0, -8), Get("Main Camera").transform.position);
    }

    [Fact]
    public void BladesSpinAtTheirSpeed()
    {
        Run("click MenuButton", "wait 1");
        // 30 frames at 90 per second give 90 about z.
        Assert.Equal(90, Get("Blades").transform.eulerAngles.z, 2);
    }

    [Fact]
    public void SparkPatrolsAtTheModelScaleAndJumpsBackAfterTheLast()
    {
        Place();
        Run("click OnPowerButton", "wait 1");
        Vector3 spark = Get("Spark").transform.position;
        // Point 1 is at x 1, so x 0.5 with y 0 is half way along the first leg after one second.
        Assert.Equal(0.5f, spark.x, 2);
        Assert.Equal(0, spark.y);
        Run("wait 3.2");
        spark = Get("Spark").transform.position;
        Assert.InRange(spark.x, 0, 0.1f);
        Assert.Equal(0, spark.y);
    }

    [Fact]
    public void ScrollbarStartsAtOne()
    {
        Run("click MenuButton");
        Assert.Equal(1, Get("Scrollbar").GetComponent<Scrollbar>().value);
    }

    [Fact]
    public void CubeTapsPlayAndPauseAndTheEndOpensThePuzzle()
    {
        VideoPlayer video() => Get("Cube").GetComponent<VideoPlayer>();
        Run("click testButton", "touch 700 50", "click BackButton");
        Assert.False(video().isPlaying);
        Shown(true, "Click_Icon");
        // Two touch lines with no wait between them are one finger held for two frames, Began then
        // Moved, so they count as a single tap.
        Run("wait 0.1", "touch 400 300", "touch 400 300");
        Assert.True(video().isPlaying);
        Shown(false, "Click_Icon");
        Run("wait 0.1", "touch 400 300");
        Assert.False(video().isPlaying);
        Shown(true, "Click_Icon");
        // The clip is 3 s long. Counting the few frames played earlier, 2.5 s more stays short of
        // the end, and another 0.5 s passes it.
        Run("wait 0.1", "touch 400 300", "wait 2.5");
        Shown(false, "Puzzle Panel");
        Run("wait 0.5");
        Shown(true, "Puzzle Panel");
    }

    [Fact]
    public void SkipOpensThePuzzleAndBackClosesIt()
    {
        Run("click testButton", "touch 700 50");
        Shown(true, "Puzzle Panel");
        Run("click BackButton");
        Shown(false, "Puzzle Panel");
    }

    [Fact]
    public void PieceDroppedOnTheTargetSolvesThePuzzle()
    {
        // The touch at (600, 300) follows the skip tap with no wait in between, so the same finger
        // is Moved to the target's place rather than tapping anew.
        Run("click testButton", "touch 700 50", "touch 600 300", "click MoveUI", "wait 0.1");
        Shown(true, "Color Image", "Success Image");
        // Object.Destroy takes an object out of Engine.objects, so this passes only if the piece
        // was destroyed.
        Assert.DoesNotContain(Engine.objects, o => o.name == "Piece");
    }
}
