/*
 * Builds scene content from code through static helpers that each create one GameObject or
 * component and hand it back for the caller to wire. The helpers stack: Btn builds on Img, which
 * builds on UI and Art, and SpriteObj builds on Obj. Every sprite made here goes through Art,
 * whose cache makes equal requests return one shared Sprite, across scenes as well.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// What the editor gives a scene file: objects, components, placeholder art and sound, and the wiring of
/// buttons and triggers. The scene builders use these to write in code what the scene files held.
/// </summary>
public static class Build
{
    /// <summary>
    /// Keyed by name, width, height and pivot together; nothing here removes entries, so a sprite
    /// asked for in one scene is handed back again in the next.
    /// </summary>
    static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

    /// <summary>Project settings: the physics layers the scripts name.</summary>
    public static void ProjectSettings()
    {
        LayerMask.Define(8, "Friendly");
        LayerMask.Define(9, "Enemy");
        LayerMask.Define(11, "Rescue");
    }

    /// <summary>A blank placeholder sprite, standing on its pivot at the bottom centre unless told otherwise.</summary>
    public static Sprite Art(string name, float width = 1f, float height = 1.2f, float pivotY = 0f)
    {
        // Floats go through default string conversion, so Art("Coin", 0.6f, 0.6f, 0.5f) gives a
        // key like Coin/0.6/0.6/0.5; the same name at another size is a separate sprite.
        string key = name + "/" + width + "/" + height + "/" + pivotY;
        // Pivot x is fixed at 0.5, so every sprite is centred horizontally; pivotY 0 stands it on
        // its base and 0.5 centres it.
        if (!sprites.TryGetValue(key, out Sprite sprite))
            sprites[key] = sprite = Sprite.Create(name, new Vector2(width, height), new Vector2(0.5f, pivotY));
        return sprite;
    }

    /// <summary>
    /// Frames are named name_0 to name_{count-1}, so Frames("TakeOff", 5, ...) gives TakeOff_0 to
    /// TakeOff_4, each cached like any Art call; a count of zero returns an empty list.
    /// </summary>
    public static List<Sprite> Frames(string name, int count, float width = 1f, float height = 1.2f, float pivotY = 0f)
    {
        List<Sprite> list = new List<Sprite>();
        for (int i = 0; i < count; i++) list.Add(Art(name + "_" + i, width, height, pivotY));
        return list;
    }

    /// <summary>
    /// The position goes into localPosition, so x, y and z are relative to the parent when one is
    /// given and world coordinates otherwise.
    /// </summary>
    public static GameObject Obj(string name, Transform parent = null, float x = 0f, float y = 0f, float z = 0f)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    public static SpriteRenderer SpriteObj(string name, Transform parent, Sprite sprite, float x = 0f, float y = 0f)
    {
        SpriteRenderer renderer = Obj(name, parent, x, y).AddComponent<SpriteRenderer>();
        renderer.sprite = sprite;
        return renderer;
    }

    public static SpriteObject Pair(SpriteRenderer renderer) { return new SpriteObject(renderer, renderer.transform); }

    /// <summary>Takes a built object out of the scene so pools can clone it.</summary>
    public static T Prefab<T>(T component) where T : Component
    {
        Engine.MakePrefab(component.gameObject);
        return component;
    }

    /// <summary>
    /// The two cameras share position and size, so the UI camera frames the same area as the main
    /// one; the tuple is main first, UI second.
    /// </summary>
    public static (Camera main, Camera ui) Cameras()
    {
        GameObject main = Obj("Main Camera", null, 0f, 0f, -10f);
        main.tag = "MainCamera";
        Camera mainCamera = main.AddComponent<Camera>();
        mainCamera.orthographicSize = 11f;
        Camera uiCamera = Obj("UI Camera", null, 0f, 0f, -10f).AddComponent<Camera>();
        uiCamera.orthographicSize = 11f;
        return (mainCamera, uiCamera);
    }

    public static RectTransform Canvas(Camera uiCamera)
    {
        GameObject go = new GameObject("Canvas", typeof(RectTransform));
        go.AddComponent<Canvas>().worldCamera = uiCamera;
        return (RectTransform)go.transform;
    }

    public static RectTransform UI(string name, Transform parent, float x = 0f, float y = 0f)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        RectTransform rect = (RectTransform)go.transform;
        rect.anchoredPosition = new Vector2(x, y);
        return rect;
    }

    public static Text Label(string name, Transform parent, string text, float x = 0f, float y = 0f)
    {
        Text label = UI(name, parent, x, y).gameObject.AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// The sprite is a 1 by 1 centred Art keyed on the object's name, so images that share a name
    /// also share one sprite.
    /// </summary>
    public static Image Img(string name, Transform parent, float x = 0f, float y = 0f)
    {
        Image image = UI(name, parent, x, y).gameObject.AddComponent<Image>();
        image.sprite = Art(name, 1f, 1f, 0.5f);
        return image;
    }

    /// <summary>
    /// The Button sits on the image built by Img; Program.Click invokes onClick only while the
    /// button is enabled.
    /// </summary>
    public static Button Btn(string name, Transform parent, Action onClick, float x = 0f, float y = 0f)
    {
        Image image = Img(name, parent, x, y);
        Button button = image.gameObject.AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>An EventTrigger with pointer down and up entries.</summary>
    public static void Trigger(GameObject go, Action down, Action up)
    {
        // An EventTrigger already on the object is reused, so a second call appends another
        // down/up pair instead of adding a second component.
        EventTrigger trigger = go.GetComponent<EventTrigger>() ?? go.AddComponent<EventTrigger>();
        trigger.triggers.Add(Entry(EventTriggerType.PointerDown, down));
        trigger.triggers.Add(Entry(EventTriggerType.PointerUp, up));
    }

    static EventTrigger.Entry Entry(EventTriggerType type, Action call)
    {
        EventTrigger.Entry entry = new EventTrigger.Entry { eventID = type };
        // The event data is dropped, so callers pass a plain Action.
        entry.callback.AddListener(data => call());
        return entry;
    }

    /// <summary>The music and effect player with a placeholder clip for every name the scripts play.</summary>
    public static void Audio()
    {
        GameObject go = Obj("AudioManager");
        AudioManager audio = go.AddComponent<AudioManager>();
        // Both sources live on one object: the first added becomes the music channel, the second
        // the effect channel.
        audio.bgmChannel = go.AddComponent<AudioSource>();
        audio.effectChannel = go.AddComponent<AudioSource>();
        audio.clipList = new List<AudioClip>();
        string[] names = { "bgm", "bgm_battle", "button", "hotairballoon_takeoff", "loading_clound", "coin_bag", "a_sound", "k_sound", "k_sound_voice",
            "d_sound", "f_sound", "q_sound", "t_sound", "p_sound", "s_sound", "m_sound", "m_sound_2", "w_sound_cloud", "w_sound_rainbow",
            "dictionary_sound", "dustenemy_1", "dustenemy_2", "dust_enemy_die", "die_dust_1", "stoneboss_sound", "foot_boss",
            "foot_boss_dead", "tougue_boss_sound", "tougue_boss_die" };
        // Names starting with bgm get 44100 * 60 = 2,646,000 samples at 44100 Hz, one minute;
        // every other clip gets 22050 samples, half a second; all are mono and not streamed.
        foreach (string name in names)
            audio.clipList.Add(AudioClip.Create(name, name.StartsWith("bgm") ? 44100 * 60 : 22050, 1, 44100, false));
    }
}
