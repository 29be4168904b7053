/*
 * Builds the objects the game's scripts expect at load and fills in their fields, then sends
 * OnEnable to every object and after that Start to every object, each pass in order of creation.
 * Run turns one host command line into a call. Tap fires a button's down and up, or its click.
 * Scroll moves a shop's content. Frames steps the clock, each active object's Update and the
 * tweens by 1/60 s a frame. Away pauses and resumes the game across a clock jump, and Show prints
 * the text and material of each active object. The clock, PlayerPrefs, EventSystem.current and the
 * tween list are static, so every Scene in one process shares them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: builds the scene that the engine would load, sends OnEnable and Start,
/// then has one method per host event.
/// </summary>
public class Scene
{
    /// <summary>
    /// One simulated frame, about 0.0167 s, so "frames 60" advances the clock by one second.
    /// </summary>
    public const float FrameTime = 1f / 60f;

    /// <summary>
    /// Every object in order of creation; this order drives OnEnable, Start, Update and Show.
    /// </summary>
    public readonly List<GameObject> objects = new List<GameObject>();
    public readonly GameScript game;

    public Scene()
    {
        // Game is created first, so its OnEnable and Start run before any other object's, and
        // GameScript.Start initialises the localizer and shops before their own Start runs.
        this.game = this.Add("Game", null, typeof(GameScript), typeof(CustomIAP)).GetComponent<GameScript>();
        // The EventSystem's OnEnable sets EventSystem.current, which Tap needs.
        this.Add("EventSystem", null, typeof(EventSystem));

        CustomLocalizer localizer = this.Add("Localizer", null, typeof(CustomLocalizer)).GetComponent<CustomLocalizer>();
        localizer.fallbackFont = new Font { name = "fallback" };
        // Score has an empty key, and LocalizerTest expects it to keep "0" after Init.
        foreach ((string name, string key) in new[] { ("Best", "best"), ("HowToPlay", "how_to_play"), ("Score", "") })
        {
            CustomLocalizedField field = this.Add(name, null, typeof(Text), typeof(CustomLocalizedField)).GetComponent<CustomLocalizedField>();
            field.key = key;
            field.localizer = localizer;
            field.GetComponent<Text>().text = "0";
        }

        CustomSoundManager sound = this.Add("Sound", null, typeof(CustomSoundManager), typeof(AudioSource)).GetComponent<CustomSoundManager>();
        // GetComponent returns the first AudioSource, the one made with the object, so the default
        // source stays apart from the two pitch sources appended next.
        sound.sourceDefault = sound.GetComponent<AudioSource>();
        sound.pitchSources = new List<AudioSource> { sound.gameObject.AddComponent<AudioSource>(), sound.gameObject.AddComponent<AudioSource>() };
        // One clip per CustomSoundEntry, named after the entry and in value order, so a clip's
        // index equals the entry's value and playing it prints e.g. "sound RUBY_COLLECT".
        sound.sounds = Enum.GetNames(typeof(CustomSoundEntry)).Select(n => new AudioClip { name = n }).ToArray();
        sound.pianoSounds = Enumerable.Range(1, 8).Select(n => new AudioClip { name = "piano" + n }).ToArray();
        sound.enabledColor = Color.white;
        sound.disabledColor = Color.red;
        GameObject soundButton = this.AddButton("SoundButton", sound.ToggleSound);
        // Child 0 of the sound button is the Icon made by AddButton, so the Line hangs under it
        // and counts as active only while both of them are.
        sound.soundButtonLine = this.Add("Line", soundButton.transform.GetChild(0));

        CustomIAP iap = this.game.GetComponent<CustomIAP>();
        this.AddButton("NoAdsButton", () => iap.Purchase("com.telbetor.hop.remove_ads"));
        this.AddButton("RestoreButton", iap.Restore);

        this.game.localizer = localizer;
        this.game.soundManager = sound;
        this.game.ballShop = this.AddShop("BallShop", ShopController.ShopContentType.BALLS, "Random", "White", "Red", "Blue", "Floors", "Facebook", "Twitter");
        this.game.tileShop = this.AddShop("TileShop", ShopController.ShopContentType.TILES, "RandomTile", "Grass", "Sand", "Ice");
        // Replaces the empty list that AddShop set; each name resolves to an item just created in
        // the ball shop's content.
        this.game.ballShop.specialItems = new[] { "Floors", "Facebook", "Twitter" }.Select(this.Find).ToList();
        this.game.ball = this.Add("Ball", null, typeof(MeshRenderer)).GetComponent<MeshRenderer>();
        this.game.tile = this.Add("Tile", null, typeof(MeshRenderer)).GetComponent<MeshRenderer>();
        this.game.defaultBall = "White";
        this.game.defaultTile = "Grass";
        this.game.floorsBundle = "com.example.floors";
        this.game.secondsPerSocialActivity = 10;

        this.Add("Ruby", null, typeof(ParticleSystem), typeof(CustomParticleSystem)).GetComponent<CustomParticleSystem>().soundManager = sound;
        this.Add("Gift", this.Add("GiftHolder", null).transform, typeof(CustomPunchRotator));

        // Every OnEnable finishes before the first Start, as at scene load, so a Start may rely on
        // what any OnEnable set up.
        foreach (GameObject o in this.objects)
        {
            o.SendMessage("OnEnable");
        }
        foreach (GameObject o in this.objects)
        {
            o.SendMessage("Start");
        }
    }

    public GameObject Add(string name, Transform parent, params Type[] components)
    {
        GameObject o = new GameObject(name, components);
        // A null parent leaves the object at the root.
        if (parent)
        {
            o.transform.SetParent(parent);
        }
        this.objects.Add(o);
        return o;
    }

    private GameObject AddButton(string name, UnityAction onClick)
    {
        GameObject button = this.Add(name, null, typeof(Image), typeof(Button), typeof(CustomButton));
        CustomButton custom = button.GetComponent<CustomButton>();
        custom.icon = this.Add("Icon", button.transform);
        // onDownCallback starts with no listener; callers such as the tests add their own.
        custom.onClickCallback = new UnityEvent();
        custom.onClickCallback.AddListener(onClick);
        custom.onDownCallback = new UnityEvent();
        return button;
    }

    // A panel holding the shop's label, the shop (child 0 a viewport 300 wide with the content, child 1
    // a text) and a scroll bar 300 wide with a pad of 60; items are 100 wide.
    private ShopController AddShop(string name, ShopController.ShopContentType type, params string[] items)
    {
        GameObject panel = this.Add(name + "Panel", null);
        this.Add("shop_Label", panel.transform, typeof(Text));
        GameObject shopObject = this.Add(name, panel.transform, typeof(RectTransform), typeof(ScrollRect), typeof(ShopController));
        RectTransform viewport = this.Add(name + "Viewport", shopObject.transform, typeof(RectTransform)).GetComponent<RectTransform>();
        // Content is 100 per item against this 300 viewport, so the scroll width is 100n − 300.
        // That is 400 for the seven ball items and 100 for the four tiles, and a position of 0.5
        // puts the ball content at x −200.
        viewport.sizeDelta = new Vector2(300, 0);
        this.Add(name + "Words", shopObject.transform, typeof(Text));
        RectTransform content = this.Add(name + "Content", viewport, typeof(RectTransform)).GetComponent<RectTransform>();
        content.sizeDelta = new Vector2(100 * items.Length, 0);

        ShopController shop = shopObject.GetComponent<ShopController>();
        shop.contentType = type;
        shop.coreLink = this.game;
        shop.randomItemName = items[0];
        shop.defaultColor = Color.white;
        shop.selectedColor = Color.red;
        shop.specialItems = new List<GameObject>();
        shop.scrollBar = this.Add(name + "ScrollBar", panel.transform, typeof(RectTransform)).GetComponent<RectTransform>();
        shop.scrollBar.sizeDelta = new Vector2(300, 0);
        shop.scrollBarPad = this.Add(name + "ScrollPad", shop.scrollBar, typeof(RectTransform)).GetComponent<RectTransform>();
        shop.scrollBarPad.sizeDelta = new Vector2(60, 0);

        for (int i = 0; i < items.Length; i++)
        {
            GameObject item = this.Add(items[i], content, typeof(RectTransform), typeof(Image), typeof(Button));
            // Item i is centred at 100i + 50: 50 for the first, 650 for the seventh.
            item.GetComponent<RectTransform>().anchoredPosition = new Vector2(100 * i + 50, 0);
            item.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 0);
            // All items share one listener; Tap sets the tapped item as the EventSystem's selected
            // object before invoking it.
            item.GetComponent<Button>().onClick.AddListener(shop.SelectCallback);
            this.Add(items[i] + "Lock", item.transform);
            // The material is named after the item, which is what Show prints for the mesh.
            this.Add(items[i] + "Mesh", item.transform, typeof(MeshRenderer)).GetComponent<MeshRenderer>().material = new Material { name = items[i] };
        }

        ScrollRect scroll = shopObject.GetComponent<ScrollRect>();
        scroll.content = content;
        // Scroll sets horizontalNormalizedPosition, which invokes this listener with (x, 0).
        scroll.onValueChanged.AddListener(shop.OnScroll);
        return shop;
    }

    /// <summary>
    /// Gives the first object with the name, or null; "Icon" repeats, so Find("Icon") gives the
    /// sound button's icon.
    /// </summary>
    public GameObject Find(string name) => this.objects.Find(o => o.name == name);

    /// <summary>
    /// True only if the object and every ancestor are active; the recursion stops at an object with
    /// no parent.
    /// </summary>
    private static bool Active(GameObject o) => o.activeSelf && (!o.transform.parent || Active(o.transform.parent.gameObject));

    public void Run(string line)
    {
        // Extra spaces are dropped, so a blank or all-space line does nothing.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        // Only these two commands name an object; an unknown name prints a message rather than
        // reaching Find's null.
        if ((words[0] == "tap" || words[0] == "scroll") && !this.Find(words[1]))
        {
            Console.WriteLine("no object named " + words[1]);
            return;
        }
        switch (words[0])
        {
            case "tap": this.Tap(words[1]); break;
            // Invariant culture, so "0.5" parses the same under any locale.
            case "scroll": this.Scroll(words[1], float.Parse(words[2], CultureInfo.InvariantCulture)); break;
            case "frames": this.Frames(int.Parse(words[1])); break;
            case "away": this.Away(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
            case "show": this.Show(); break;
            default: Console.WriteLine("unknown command " + words[0]); break;
        }
    }

    public void Tap(string name)
    {
        GameObject target = this.Find(name);
        EventSystem.current.SetSelectedGameObject(target);
        CustomButton custom = target.GetComponent<CustomButton>();
        if (custom)
        {
            // Down and up come with no frame between them; an object without a CustomButton, such
            // as a shop item, gets its Button click instead, and one with neither does nothing.
            custom.onDown();
            custom.onUp();
        }
        else
        {
            target.GetComponent<Button>()?.onClick.Invoke();
        }
    }

    public void Scroll(string shop, float x)
    {
        this.Find(shop).GetComponent<ScrollRect>().horizontalNormalizedPosition = x;
    }

    public void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Time.deltaTime = FrameTime;
            Time.realtimeSinceStartup += FrameTime;
            // The active set is taken once per frame before any Update, so an object activated
            // during the frame waits for the next one.
            foreach (GameObject o in this.objects.Where(Active).ToList())
            {
                o.SendMessage("Update");
            }
            // Tweens advance after every Update, so a punch started in Update already moves one
            // frame's worth in that frame.
            DOTween.ManualUpdate(FrameTime, FrameTime);
        }
    }

    public void Away(float seconds)
    {
        // The game records the clock on pause, and on resume it hands the truncated whole seconds
        // to onAppResume: "away 12.5" gives 12.
        this.game.gameObject.SendMessage("OnApplicationPause", true);
        Time.realtimeSinceStartup += seconds;
        this.game.gameObject.SendMessage("OnApplicationPause", false);
    }

    public void Show()
    {
        // An object with both a Text and a MeshRenderer prints two lines; an object under an
        // inactive parent, such as a hidden Line, prints nothing.
        foreach (GameObject o in this.objects.Where(Active))
        {
            if (o.GetComponent<Text>())
            {
                Console.WriteLine(o.name + ": " + o.GetComponent<Text>().text);
            }
            if (o.GetComponent<MeshRenderer>())
            {
                Console.WriteLine(o.name + ": " + o.GetComponent<MeshRenderer>().material.name);
            }
        }
    }
}
