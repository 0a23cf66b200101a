/*
 * Holds the helpers the scene builders use to create objects, add components and set their fields.
 * Each helper returns what it made so callers can fill in more fields. Button also records each
 * button under a command name in Commands, which Program uses to turn typed words into taps.
 * Register maps the two scene names to their build methods.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// What the scene files and the inspector would hold: objects, components and their field values.
public static class SceneBuilder
{
    // The buttons behind each typed command, filled anew by every scene build.
    public static readonly Dictionary<string, List<Button>> Commands = new Dictionary<string, List<Button>>();

    public static void Register()
    {
        Engine.AddScene("mainMenu", MainMenuScene.Build);
        Engine.AddScene("gamePlay", GamePlayScene.Build);
    }

    // The ads manager with the thresholds an ad waits for; each scene holds one.
    public static void AdManager()
    {
        ADDisplayManager manager = Add<ADDisplayManager>(Obj("ADDisplayManager"));
        manager.score_Threshold = 5;
        manager.noOfTimesPlayed_Threshold = 2;
    }

    public static GameObject Obj(string name, GameObject parent = null, bool active = true, float x = 0f, float y = 0f)
    {
        GameObject go = new GameObject(name);
        // The position is set before parenting, so x and y are world coordinates that SetParent
        // keeps by default.
        go.transform.position = new Vector2(x, y);
        if (parent != null) go.transform.SetParent(parent.transform);
        go.SetActive(active);
        return go;
    }

    public static T Add<T>(GameObject go) where T : Component, new()
    {
        return go.AddComponent<T>();
    }

    public static Button Button(string name, GameObject parent, string command, UnityAction click)
    {
        Button button = Add<Button>(Obj(name, parent));
        button.onClick.AddListener(click);
        // The first button for a command creates its list.
        if (!Commands.ContainsKey(command)) Commands[command] = new List<Button>();
        Commands[command].Add(button);
        return button;
    }

    public static Text Text(string name, GameObject parent, string text)
    {
        Text t = Add<Text>(Obj(name, parent));
        t.text = text;
        return t;
    }

    public static Image Image(string name, GameObject parent, bool active = true)
    {
        return Add<Image>(Obj(name, parent, active));
    }

    public static BoxCollider2D Box(GameObject go, float width, float height, float offsetX = 0f, float offsetY = 0f)
    {
        BoxCollider2D box = Add<BoxCollider2D>(go);
        box.size = new Vector2(width, height);
        // The offset is relative to the object's transform.
        box.offset = new Vector2(offsetX, offsetY);
        return box;
    }

    public static Animator Animator(GameObject go, bool enabled = true)
    {
        Animator animator = Add<Animator>(go);
        animator.enabled = enabled;
        return animator;
    }

    // A sprite with a blank image, as no art exists here.
    public static GameObject Sprite(string name, GameObject parent = null, bool active = true, float x = 0f, float y = 0f)
    {
        GameObject go = Obj(name, parent, active, x, y);
        Add<SpriteRenderer>(go);
        return go;
    }

    public static AudioClip Clip(string name)
    {
        // The clip carries only a name.
        return new AudioClip { name = name };
    }
}
