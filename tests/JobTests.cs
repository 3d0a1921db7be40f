using System.IO;
using System.Linq;
using Soomla.Store;
using Soomla.Store.Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A test a job of shared/JOBS.md, run by the stand-in's frame loop on the scenes as the example builds them.
/// </summary>
public class JobTests : System.IDisposable
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test saves into its own empty folder,
    /// which Dispose deletes.
    /// </summary>
    private readonly string _folder = Directory.CreateTempSubdirectory().FullName;

    public JobTests()
    {
        // Reset drops the scene builders as well, so Build must be subscribed again afterwards.
        Engine.Reset();
        Engine.SceneLoaded += Scenes.Build;
        // Drops handlers that an earlier test's scripts attached, which would otherwise still run
        // when this test's market answers paid.
        StoreEvents.OnMarketPurchase = null;
        Application.persistentDataPath = _folder;
        DataController.Level = DataController.MapIndex = 0;
        DataController.BStep = DataController.Animation = DataController.CopyrightAccepted = false;
    }

    public void Dispose()
    {
        StoreInventory.MarketAnswersPaid = false;
        Directory.Delete(_folder, true);
    }

    /// <summary>
    /// Reading throws when nothing was saved, so a Contains check on it also proves that a save
    /// happened.
    /// </summary>
    private string Saved => File.ReadAllText(Path.Combine(_folder, "SF.time"));

    /// <summary>
    /// Searches every object, active or not, in creation order, and throws when none has the
    /// component.
    /// </summary>
    private static T Find<T>() => Engine.Objects.Select(o => o.GetComponent<T>()).First(c => c != null);

    // Loads the scene and runs the frame of its scripts' Start.
    private static void Open(string scene)
    {
        SceneManager.LoadScene(scene);
        // Two frames: the first builds the scene at its end, waking active scripts as they are
        // added, and the second calls Start.
        Engine.Run(2 / 60f);
    }

    [Fact]
    public void BootReadsWhatSaveWroteAndOpensLogo()
    {
        DataController.Level = 4;
        DataController.BStep = DataController.CopyrightAccepted = true;
        DataController.Save();
        // The defaults are put back after saving, so the check can pass only if the boot read the
        // file.
        DataController.Level = 0;
        DataController.BStep = DataController.CopyrightAccepted = false;
        new GameObject("Boot").AddComponent<DataController>();
        // In this one frame the script reads the file and asks for Logo, which is built at the end
        // of the same frame.
        Engine.Run(1 / 60f);
        Assert.Equal((4, true, true, "Logo"), (DataController.Level, DataController.BStep, DataController.CopyrightAccepted, Engine.Scene));
        Assert.Contains(Engine.Objects, o => o.name == "Boot");
    }

    [Fact]
    public void BootIgnoresAnUnreadableSave()
    {
        File.WriteAllText(Path.Combine(_folder, "SF.time"), "not a save");
        new GameObject("Boot").AddComponent<DataController>();
        Engine.Run(1 / 60f);
        Assert.Equal((0, false, "Logo"), (DataController.Level, DataController.CopyrightAccepted, Engine.Scene));
    }

    [Fact]
    public void CopyrightPanelShowsAfterFiveSecondsAndAcceptOpensMap()
    {
        Open("Logo");
        var logo = Find<LogoScript>();
        // 294 frames after Start leave the panel hidden and 12 more show it, so it appears near
        // five seconds.
        Engine.Run(4.9f);
        Assert.False(logo.Acception.activeSelf);
        Engine.Run(0.2f);
        Assert.True(logo.Acception.activeSelf);
        logo.Accept();
        Engine.Run(1);
        Assert.True(logo.Acception.GetComponent<Animator>().Parameters["FadeOut"]);
        Assert.Contains("\"Acpd\":true", Saved);
        Assert.Equal("Map", Engine.Scene);
    }

    [Fact]
    public void AcceptedCopyrightOpensMapWithoutThePanel()
    {
        DataController.CopyrightAccepted = true;
        Open("Logo");
        var panel = Find<LogoScript>().Acception;
        Engine.Run(5.1f);
        Assert.Equal("Map", Engine.Scene);
        Assert.False(panel.activeSelf);
    }

    [Fact]
    public void MapMarksTheDoneLessonsAndEnablesTheNext()
    {
        // Level 3 counts lessons 0 to 2 as done and enables one button past them; MapIndex 2 picks
        // which done mark idles and where the selection settles.
        DataController.Level = 3;
        DataController.MapIndex = 2;
        Open("Map");
        var map = Find<MapCotrollerV2>();
        Assert.Equal(new[] { true, true, true, false }, map.Done.Take(4).Select(d => d.activeSelf));
        Assert.Equal(new[] { true, true, true, true, false }, map.Btns.Take(5).Select(b => b.interactable));
        Assert.True(map.Done[2].GetComponent<Animator>().Parameters["Idle"]);
        Assert.True(map.LockLayer.activeSelf);
        Engine.Run(1);
        Assert.Equal(2, map.Index);
    }

    [Fact]
    public void MapAtLevelZeroMarksNoneAndAtTheLastLevelEnablesAll()
    {
        Open("Map");
        var map = Find<MapCotrollerV2>();
        Assert.DoesNotContain(map.Done, d => d.activeSelf);
        Assert.Equal(1, map.Btns.Count(b => b.interactable));
        DataController.Level = 23;
        DataController.MapIndex = 22;
        DataController.Animation = true;
        // Opening Map again replaces the first one, so Find must be called again; at the last
        // lesson, Animation does not move the selection past 22.
        Open("Map");
        Engine.Run(1);
        map = Find<MapCotrollerV2>();
        Assert.All(map.Btns, b => Assert.True(b.interactable));
        Assert.Equal(22, map.Index);
    }

    [Fact]
    public void DoneAnimationMovesTheSelectionOnAndTheFullVersionHidesTheLock()
    {
        DataController.Level = 3;
        DataController.MapIndex = 2;
        DataController.Animation = DataController.BStep = true;
        Open("Map");
        Engine.Run(1);
        var map = Find<MapCotrollerV2>();
        // With Animation set the mark gets no Idle, and within a second the selection moves on
        // from 2 to 3.
        Assert.Equal(new[] { "Animation" }, map.Done[2].GetComponent<Animator>().Parameters.Keys);
        Assert.Equal(3, map.Index);
        Assert.False(DataController.Animation);
        Assert.False(map.LockLayer.activeSelf);
    }

    [Fact]
    public void NavigationStaysWithinTheLessonsAndTheCameraFollows()
    {
        Open("Map");
        var ui = Find<MapUIController>();
        var camera = Camera.main.transform;
        // Thirty presses are more than the 23 lessons, so the index must stop at each end.
        for (int i = 0; i < 30; i++)
        {
            ui.NextBtn();
        }
        Assert.Equal(22, ui.Map.Index);
        Engine.Run(1);
        Assert.InRange(camera.position.y, 5, 21.3f);
        for (int i = 0; i < 30; i++)
        {
            ui.PreviousBtn();
        }
        Assert.Equal(0, ui.Map.Index);
    }

    [Fact]
    public void ZoomTogglesTheCameraSizeAndTheButtonSprite()
    {
        Open("Map");
        var ui = Find<MapUIController>();
        ui.Zoom();
        Engine.Run(1.1f);
        // 1.1 seconds is 66 frames, and sizes are compared after rounding to two places.
        Assert.Equal((4.6, ui.Plus), (System.Math.Round(Camera.main.orthographicSize, 2), ui.BtnImage.sprite));
        ui.Zoom();
        Engine.Run(1.1f);
        Assert.Equal((3, ui.Minus), (System.Math.Round(Camera.main.orthographicSize, 2), ui.BtnImage.sprite));
    }

    [Fact]
    public void LockedLessonOpensThePaymentWindowAndFreeLessonItsScene()
    {
        Open("Map");
        var lessons = Find<LessonsBtn>();
        // Without BStep, lesson 7 opens the payment windows and no scene, while lesson 6 loads
        // after a second.
        lessons.OnClickBtn(7);
        Engine.Run(1);
        Assert.True(lessons.Payment.activeSelf && lessons.PaymentAnimation.activeSelf);
        Assert.Equal("Map", Engine.Scene);
        lessons.PaymentBackBtn();
        Assert.False(lessons.Payment.activeSelf || lessons.PaymentAnimation.activeSelf);
        Assert.True(lessons.LockLayer.activeSelf);
        lessons.OnClickBtn(6);
        Engine.Run(1);
        Assert.Equal("Lesson6", Engine.Scene);
    }

    [Fact]
    public void OnlyAPaidMarketPurchaseTurnsTheFullVersionOn()
    {
        Open("Map");
        var store = Find<Bazzar>();
        var lessons = Find<LessonsBtn>();
        store.Payment();
        Assert.False(DataController.BStep);
        StoreInventory.MarketAnswersPaid = true;
        store.Payment();
        Assert.True(DataController.BStep);
        Assert.Contains("\"Bs\":true", Saved);
        lessons.PaymentBackBtn();
        Assert.False(lessons.LockLayer.activeSelf);
        lessons.OnClickBtn(7);
        Engine.Run(1);
        Assert.Equal("Lesson7", Engine.Scene);
    }

    [Fact]
    public void FinishingALessonRecordsItAndReturnsToTheMap()
    {
        Open("Lesson2");
        var pages = Find<PageManager>();
        // Lesson 2 is even, so PageManager pages it; the third NextPage, on the last of three
        // pages, finishes the lesson, and from level 0 the level becomes 3, one past the lesson.
        pages.NextPage();
        pages.NextPage();
        Assert.Equal(new[] { false, false, true }, pages.Pages.Select(p => p.activeSelf));
        pages.NextPage();
        Assert.Equal((3, 2, true), (DataController.Level, DataController.MapIndex, DataController.Animation));
        Assert.Contains("\"Level\":3", Saved);
        Engine.Run(1.1f);
        Assert.Equal("Map", Engine.Scene);
    }

    [Fact]
    public void EarlierLessonKeepsTheLevelAndBackReturnsWithoutAnimation()
    {
        DataController.Level = 5;
        Open("Lesson0");
        var pages = Find<PageManager>();
        pages.NextPage();
        pages.NextPage();
        pages.NextPage();
        // Finishing lesson 0 at level 5 keeps the level and sets no Animation.
        Assert.Equal((5, 0, false), (DataController.Level, DataController.MapIndex, DataController.Animation));
        Open("Lesson2");
        DataController.Animation = true;
        // BackPage on the first page leaves the lesson and clears the Animation flag.
        Find<PageManager>().BackPage();
        Assert.False(DataController.Animation);
        Engine.Run(1.1f);
        Assert.Equal(("Map", 2), (Engine.Scene, DataController.MapIndex));
    }

    [Fact]
    public void FastLessonShowsTheHintsOnTheFirstPageOnly()
    {
        Open("Lesson1");
        var fast = Find<FastController>();
        Assert.Equal((fast.NextColor, fast.BackColor), (fast.Next.color, fast.Back.color));
        fast.NextPage();
        Engine.Run(1 / 60f);
        Assert.Equal((Color.clear, Color.clear), (fast.Next.color, fast.Back.color));
        // Lesson 1 is odd, so FastController pages it; the first BackPage returns to page 0 and
        // the second leaves for the map.
        fast.BackPage();
        fast.BackPage();
        Engine.Run(1.1f);
        Assert.Equal(("Map", 1), (Engine.Scene, DataController.MapIndex));
    }

    [Fact]
    public void FNumberLabelFollowsTheSliderSteps()
    {
        Scenes.Demo(0, new GameObject("Page"));
        var demo = Find<TextSlider>();
        // Select is lazy, so each value is set and its frame run only as Assert.Equal walks the
        // sequence; step 9 keeps f/22, the label of step 8.
        var steps = Enumerable.Range(0, 10).Select(step =>
        {
            demo.GetComponent<Slider>().value = step;
            Engine.Run(1 / 60f);
            return demo.Text.GetComponent<Text>().text;
        });
        Assert.Equal(new[] { "f/1.4", "f/2", "f/2.8", "f/4", "f/5.6", "f/8", "f/11", "f/16", "f/22", "f/22" }, steps);
    }

    [Fact]
    public void TextShowsTheStringOfTheSliderStep()
    {
        Scenes.Demo(1, new GameObject("Page"));
        var demo = Find<TextChange>();
        demo.Slider.value = 2;
        Engine.Run(1 / 60f);
        Assert.Equal(demo.Text[2], demo.TextObj.text);
    }

    [Fact]
    public void PrismShowsTheFrameOfTheSliderStep()
    {
        Scenes.Demo(2, new GameObject("Page"));
        var demo = Find<SpriteAnime>();
        demo.AnimationSlider.value = 3;
        Engine.Run(1 / 60f);
        Assert.Same(demo.Prism[3], demo.GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void SpriteOpacityFollowsTheSlider()
    {
        Scenes.Demo(3, new GameObject("Page"));
        var demo = Find<SliderToOpacity>();
        demo.OpacitySlider.value = 0.25f;
        Engine.Run(1 / 60f);
        Assert.Equal(new Color(1, 1, 1, 0.25f), demo.GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void FlashLightMovesWithTheSliderAndTheBlueSpriteShows()
    {
        Scenes.Demo(4, new GameObject("Page"));
        var demo = Find<OpacityAndPosition>();
        demo.Slider.value = 1;
        Engine.Run(1 / 60f);
        Assert.Equal(-1.4f, demo.FlashLight.transform.position.x, 3);
        Assert.Equal(new Color(.3f, .7f, 1, 1), demo.OpacityGameObject.GetComponent<SpriteRenderer>().color);
    }
}
