// Plays the engine's part: builds the scenes that the scripts load, runs the frames and turns typed taps into button presses.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Soomla.Store.Example;
using UnityEngine;
using UnityEngine.UI;

// Subscribed first because Engine.Run passes a scene's name to SceneLoaded only at the end of the
// frame in which a script asked for it, after the objects not kept are dropped.
Engine.SceneLoaded += Scenes.Build;
// The only object made by hand; as the boot tests check, its script loads Logo in its first frame
// and its object outlives the change, so later scenes all come from Build.
new GameObject("DataController").AddComponent<DataController>();
Scenes.Show();
// Each typed line, blank ones too, is followed by six simulated seconds (360 frames) and a
// listing; the loop ends when ReadLine gives null.
for (string line; (line = Console.ReadLine()) != null; Scenes.Show())
{
    // "OnClickBtn 7" taps OnClickBtn with 7, a bare "NextBtn" gets "0", and repeated spaces give
    // no empty words.
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length > 0)
    {
        Scenes.Tap(words[0], words.Length > 1 ? words[1] : "0");
    }
}

/// <summary>
/// The scenes of the app, built from the real scripts with empty art, and what a player sees and taps in them.
/// </summary>
public static class Scenes
{
    public static void Build(string scene)
    {
        if (scene == "Logo")
        {
            var logo = Add("Logo").AddComponent<LogoScript>();
            logo.SceneCamera = Add("Main Camera").AddComponent<Camera>();
            logo.SceneCamera.orthographicSize = 5;
            logo.Acception = Add("Acception", active: false);
            logo.Acception.AddComponent<Animator>();
        }
        else if (scene == "Map")
        {
            Map();
        }
        else
        {
            // Any other name must be Lesson followed by digits: Lesson12 leaves "12" after the six
            // letters.
            Lesson(int.Parse(scene.Substring("Lesson".Length)));
        }
    }

    private static void Map()
    {
        var map = Add("Map").AddComponent<MapCotrollerV2>();
        map.Dark = new Color(0.1f, 0.2f, 0.4f, 1);
        map.Blue = new Color(0.3f, 0.7f, 1, 1);
        map.Path = Add("Path").AddComponent<RectTransform>();
        // The four arrays run parallel over the 23 lessons, index i being lesson i, as do the
        // scene names given to LessonsBtn below.
        map.ActiveCircle = new RectTransform[23];
        map.CenterCircle = new Image[23];
        map.Done = new GameObject[23];
        map.Btns = new Button[23];
        for (int i = 0; i < 23; i++)
        {
            var circle = Add("Circle" + i);
            map.ActiveCircle[i] = circle.AddComponent<RectTransform>();
            map.CenterCircle[i] = circle.AddComponent<Image>();
            map.Btns[i] = circle.AddComponent<Button>();
            // Buttons start disabled for the map script to enable from the level; in the tests,
            // Level 3 gives four enabled buttons.
            map.Btns[i].interactable = false;
            map.Done[i] = Add("Done" + i, circle, false);
            map.Done[i].AddComponent<Animator>();
        }
        map.LockLayer = Add("LockLayer");
        var camera = Add("Main Camera");
        camera.AddComponent<Camera>().orthographicSize = 3;
        var follow = camera.AddComponent<MapCam>();
        follow.Map = map;
        follow.YMutiplier = 1;
        var ui = Add("MapUI").AddComponent<MapUIController>();
        ui.Plus = new Sprite { name = "Plus" };
        ui.Minus = new Sprite { name = "Minus" };
        ui.BtnImage = Add("ZoomBtn").AddComponent<Image>();
        // The sprites are empty but named so that Show prints them; Minus goes with the starting
        // camera size of 3.
        ui.BtnImage.sprite = ui.Minus;
        ui.Map = map;
        var lessons = Add("Lessons").AddComponent<LessonsBtn>();
        lessons.LessonsScene = Enumerable.Range(0, 23).Select(i => "Lesson" + i).ToArray();
        lessons.Payment = Add("Payment", active: false);
        lessons.PaymentAnimation = Add("PaymentAnimation", active: false);
        lessons.Fader = Add("Fader").AddComponent<Animator>();
        lessons.LockLayer = map.LockLayer;
        Add("Store").AddComponent<Bazzar>();
    }

    // Even lessons are paged by PageManager, odd ones by FastController; each page holds one slider demo.
    private static void Lesson(int lesson)
    {
        // Only the first page starts active, so the demo scripts of the other two do not wake
        // before a pager shows their page.
        var pages = Enumerable.Range(0, 3).Select(k => Add("Page" + k, active: k == 0)).ToArray();
        for (int k = 0; k < pages.Length; k++)
        {
            // Kinds wrap at five: lesson 7 gets kinds 2, 3 and 4, and lesson 4 gets 4, 0 and 1.
            Demo((lesson + k) % 5, pages[k]);
        }
        var holder = Add("Pages");
        // dynamic binds the three assignments below at run time to whichever pager type was added.
        dynamic pager = lesson % 2 == 0 ? holder.AddComponent<PageManager>() : holder.AddComponent<FastController>();
        pager.Pages = pages;
        pager.Lesson = lesson;
        pager.Fader = Add("Fader").AddComponent<Animator>();
        if (pager is FastController fast)
        {
            fast.Next = Add("NextHint").AddComponent<Image>();
            fast.Back = Add("BackHint").AddComponent<Image>();
            fast.NextColor = new Color(0.3f, 0.7f, 1, 1);
            fast.BackColor = new Color(1, 1, 1, 0.5f);
        }
    }

    public static void Demo(int kind, GameObject page)
    {
        var slider = Add("Slider", page).AddComponent<Slider>();
        var shown = Add(new[] { "FNumber", "Caption", "Prism", "Photo", "Blue" }[kind], page);
        switch (kind)
        {
            case 0:
                slider.gameObject.AddComponent<TextSlider>().Text = shown;
                shown.AddComponent<Text>();
                break;
            case 1:
                var change = page.AddComponent<TextChange>();
                change.Text = new[] { "Near", "Middle", "Far" };
                change.Slider = slider;
                change.TextObj = shown.AddComponent<Text>();
                break;
            case 2:
                var anime = shown.AddComponent<SpriteAnime>();
                anime.Prism = Enumerable.Range(0, 4).Select(f => new Sprite { name = "Prism" + f }).ToArray();
                anime.AnimationSlider = slider;
                break;
            case 3:
                shown.AddComponent<SliderToOpacity>().OpacitySlider = slider;
                break;
            default:
                var flash = page.AddComponent<OpacityAndPosition>();
                flash.Slider = slider;
                flash.FlashLight = Add("FlashLight", page);
                flash.OpacityGameObject = shown;
                break;
        }
        // Added after the scripts, so on an active page a script's Awake, which AddComponent runs
        // at once, does not see it yet; it is there by Start, in the next frame.
        if (kind > 1)
        {
            shown.AddComponent<SpriteRenderer>();
        }
    }

    /// <summary>
    /// A null parent puts the object at the root; an inactive object holds back the Awake of
    /// scripts added to it later.
    /// </summary>
    private static GameObject Add(string name, GameObject parent = null, bool active = true)
    {
        var created = new GameObject(name);
        created.transform.parent = parent?.transform;
        created.SetActive(active);
        return created;
    }

    // A slider of that name is dragged, else a script's public method of that name is called.
    public static void Tap(string name, string number)
    {
        // A number that does not parse leaves value at 0; the invariant culture reads 0.5 with a
        // dot on any machine.
        float.TryParse(number, NumberStyles.Float, CultureInfo.InvariantCulture, out var value);
        var active = Engine.Objects.Where(o => o.activeInHierarchy).ToList();
        var slider = active.FirstOrDefault(o => o.name == name)?.GetComponent<Slider>();
        var flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
        // Only active objects count; DeclaredOnly keeps inherited methods such as StartCoroutine
        // from matching, and the first script in creation order that declares the name wins.
        var script = active.SelectMany(o => o.GetComponents<MonoBehaviour>()).FirstOrDefault(s => s.GetType().GetMethod(name, flags) != null);
        if (slider != null)
        {
            slider.value = value;
        }
        else if (script != null)
        {
            var method = script.GetType().GetMethod(name, flags);
            // Each parameter gets the same number converted to its type, so OnClickBtn 7 receives
            // the int 7; a method without parameters ignores the number.
            method.Invoke(script, method.GetParameters().Select(p => Convert.ChangeType(value, p.ParameterType)).ToArray());
        }
        else
        {
            Console.WriteLine(name + ": no slider or button of that name in this scene");
        }
    }

    public static void Show()
    {
        Engine.Run(6);
        Console.WriteLine("Scene " + Engine.Scene);
        foreach (var shown in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            Console.WriteLine(string.Join(" ", shown.GetComponents<Component>().Select(Describe).Where(d => d != null).Prepend("  " + shown.name + ":")));
        }
    }

    /// <summary>
    /// The first matching case wins, so RectTransform must stay above Transform, its base; the
    /// plain Transform every object gets shows only off the origin, and unlisted components such as
    /// scripts give null and are left out.
    /// </summary>
    private static string Describe(Component part) => part switch
    {
        Text text => $"text \"{text.text}\"",
        Image image => $"colour {image.color} {image.sprite?.name}",
        SpriteRenderer sprite => $"colour {sprite.color} {sprite.sprite?.name}",
        Slider slider => $"slider {slider.value}",
        Camera camera => $"camera size {camera.orthographicSize:0.00}",
        Button button => button.interactable ? "enabled" : "disabled",
        Animator animator => "animator " + string.Join(" ", animator.Parameters.Select(p => p.Key + "=" + p.Value)),
        RectTransform rect => $"size {rect.sizeDelta}",
        Transform at when at.position != default => $"at {at.position}",
        _ => null
    };
}
