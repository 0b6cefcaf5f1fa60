/*
 * Register stores one builder per scene name in Engine.Scenes, and the engine runs a builder when
 * that scene loads. Each builder makes its scripts with Script<T>, which puts every script on its
 * own object named after its type and adds an AudioSource. It then sets by hand the fields that
 * need a particular shape: parents, colours, row templates and prices. Fill runs after that and
 * gives every public engine-typed field that is still null a placeholder named Type.field. Host
 * finds these placeholders by those names. Fill only fills nulls, so a field set by hand before it
 * is kept.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's four scenes, built in code with the objects that their scripts use. A field of an
/// engine type that no scene joins gets a blank placeholder named Type.field or Type.field[i].
/// </summary>
public static class Scenes
{
    /// <summary>
    /// These two colours are given as the active and inactive colours of Shop, Leaderboard,
    /// Tutorial and Main.
    /// </summary>
    static readonly Color green = new Color(0, 1, 0), grey = new Color(0.5f, 0.5f, 0.5f);

    public static void Register()
    {
        Engine.Scenes["Menu"] = MenuScene;
        Engine.Scenes["Tutorial"] = TutorialScene;
        Engine.Scenes["Main"] = MainScene;
        Engine.Scenes["About"] = () =>
        {
            Script<forAbout>();
            var about = Script<About>();
            about.panel = Obj("About.panel", about.transform).transform;
            // The About row template has no root component and two RawImage children, named
            // About.element.0 and About.element.1.
            about.element = Row("About.element", about.panel, null, typeof(RawImage), typeof(RawImage));
        };
    }

    static void MenuScene()
    {
        Script<forAbout>();
        Script<server>();
        Script<CountryController>();
        Script<Music>();
        // The bonus placeholder starts inactive.
        Fill(Script<addcoins>(), null, "bonus");
        var menu = Script<Menu>();
        menu.canvasStart = Obj("Menu.canvasStart", menu.transform);
        // The registration canvas starts hidden, so only canvasStart is active when Menu opens.
        menu.canvasRegistration = Obj("Menu.canvasRegistration", menu.transform, false);
        var registration = Script<Registration>(menu.canvasRegistration.transform);
        Fill(registration);
        // This runs after Fill has made ip and txtname, so the InputField draws into the Text that
        // the script holds. Text typed through Host then reaches both.
        registration.ip.textComponent = registration.txtname;

        menu.panelShop = Obj("Menu.panelShop", null, false);
        var shop = menu.panelShop.AddComponent<Shop>();
        shop.gameObject.AddComponent<AudioSource>();
        shop.active = green;
        shop.disactive = grey;
        // The prices run 100, 200 … 1200. This needs Shop to have already made pricefan at least
        // 12 long.
        for (int i = 0; i < 12; i++)
        {
            shop.pricefan[i] = 100 * (i + 1);
        }
        Fill(shop);

        menu.panelLeaderboard = Obj("Menu.panelLeaderboard", null, false);
        var leaderboard = menu.panelLeaderboard.AddComponent<Leaderboard>();
        leaderboard.clActive = green;
        leaderboard.clDisActive = grey;
        foreach (string list in new[] { "world", "local", "friends" })
        {
            // For "world" the names are contentWorld, panelworld and elementworld. They must match
            // Leaderboard's field names exactly, or GetField returns null and SetValue throws.
            var content = Obj("Leaderboard.content" + char.ToUpper(list[0]) + list.Substring(1), leaderboard.transform);
            var panel = Obj("Leaderboard.panel" + list, content.transform).transform;
            var element = Row("Leaderboard.element" + list, panel, typeof(Image), typeof(Text), typeof(Text), typeof(Text));
            typeof(Leaderboard).GetField("content" + char.ToUpper(list[0]) + list.Substring(1)).SetValue(leaderboard, content);
            typeof(Leaderboard).GetField("panel" + list).SetValue(leaderboard, panel);
            typeof(Leaderboard).GetField("element" + list).SetValue(leaderboard, element);
        }
        Fill(leaderboard);

        menu.panelLeaderboardCountry = Obj("Menu.panelLeaderboardCountry", null, false);
        var countries = menu.panelLeaderboardCountry.AddComponent<LeaderboardCountry>();
        countries.panel = Obj("LeaderboardCountry.panel", countries.transform).transform;
        // This row has no root component. Its children are Text, Image, Text and Text, named .0
        // through .3 in that order.
        countries.element = Row("LeaderboardCountry.element", countries.panel, null, typeof(Text), typeof(Image), typeof(Text), typeof(Text));
        // Menu's placeholders go under canvasStart instead of the Menu object, and the six fields
        // named here start inactive.
        Fill(menu, menu.canvasStart.transform, "star", "Loading", "baner", "btnClose", "custombaner", "imgCountryflag");

        var strip = Script<banerline>();
        strip.Panelbaner = Obj("banerline.Panelbaner", strip.transform).transform;
        // The strip element is an inactive template holding one RawImage.
        strip.element = Obj("banerline.element", strip.Panelbaner, false, typeof(RawImage)).transform;
        Script<scriptFB>();
        Script<forVideo>();
        Script<Purchaser>();
        Script<push>();
        Fill(Script<script_for_leaderboard>());
    }

    static void TutorialScene()
    {
        var tutorial = Script<Tutorial>();
        Script<Music>();
        // Players and opponents each get their own x lane. Their y runs from -80 up by 35 for
        // players (-80, -45, -10, 25, 60) and from 100 down by 35 for opponents (100, 65, 30, -5,
        // -40).
        float[] lanes = { 0, -20, 40, -40, -70.5f }, opponentLanes = { -40, 40, -20, 20, -60 };
        for (int i = 0; i < 5; i++)
        {
            // The fifth player gets Player4Tutorial and the other four get PlayerTutorial.
            // Opponents get no script, so no collider, and cannot be dragged. Both arrays must
            // already hold five slots.
            tutorial.players[i] = Figure("Tutorial.players[" + i + "]", lanes[i], -80 + 35 * i, i < 4 ? typeof(PlayerTutorial) : typeof(Player4Tutorial));
            tutorial.opponents[i] = Figure("Tutorial.opponents[" + i + "]", opponentLanes[i], 100 - 35 * i, null);
        }
        tutorial.clGoal = green;
        tutorial.clMiss = grey;
        // Fill comes after the figures are placed, so their array slots are no longer null and are
        // kept.
        Fill(tutorial, null, "hand1", "hand2", "hand3", "square1", "square2", "panelGoal", "panelFail", "ball");
    }

    static void MainScene()
    {
        var main = Script<Main>();
        Script<Music>();
        Script<server>();
        Fill(Script<addcoins>(), null, "bonus");
        for (int i = 0; i < 5; i++)
        {
            main.players[i] = Figure("Main.players[" + i + "]", -70.5f, -80 + 35 * i, typeof(Player));
            main.opponents[i] = Figure("Main.opponents[" + i + "]", -20, 100 - 35 * i, typeof(Opponent));
            // Every Main opponent starts hidden, all five in the same lane.
            main.opponents[i].SetActive(false);
        }
        main.clGoal = green;
        main.clMiss = grey;
        Fill(main, null, "fan", "fanopponent", "panelGoal", "panelFail", "panelTimeout", "canvasResult", "loading", "coinanim", "ball", "star1Result", "star2Result");
    }

    static GameObject Obj(string name, Transform parent = null, bool active = true, params Type[] components)
    {
        var o = new GameObject(name);
        // The object is parented before its active flag is set, and its components are added in
        // the order given.
        o.transform.SetParent(parent);
        o.SetActive(active);
        foreach (var type in components)
        {
            o.AddComponent(type);
        }
        return o;
    }

    static T Script<T>(Transform parent = null) where T : MonoBehaviour
    {
        // Because the object is named after the type, Host's "show Type" and its Script lookup
        // both find the script by its type name.
        var o = Obj(typeof(T).Name, parent, true, typeof(AudioSource));
        return o.AddComponent<T>();
    }

    /// <summary>A figure on a row of its own; a draggable one has a collider.</summary>
    static GameObject Figure(string name, float x, float y, Type script)
    {
        // Every figure has an Image, an Animator and an AudioSource. Only a figure with a script
        // gets a collider, and that script is passed through Fill.
        var o = Obj(name, null, true, typeof(Image), typeof(Animator), typeof(AudioSource));
        o.transform.position = new Vector3(x, y, 0);
        if (script != null)
        {
            o.AddComponent(typeof(BoxCollider2D));
            Fill((MonoBehaviour)o.AddComponent(script));
        }
        return o;
    }

    /// <summary>An inactive row template: a root, then one child a component, in order.</summary>
    static RectTransform Row(string name, Transform parent, Type root, params Type[] children)
    {
        // The root starts inactive and its children start active, so only the root's flag hides
        // the row.
        var row = Obj(name, parent, false);
        if (root != null)
        {
            row.AddComponent(root);
        }
        for (int i = 0; i < children.Length; i++)
        {
            Obj(name + "." + i, row.transform, true, children[i]);
        }
        return row.transform;
    }

    /// <summary>Gives every empty public field of an engine type a blank placeholder.</summary>
    static void Fill(MonoBehaviour script, Transform parent = null, params string[] inactive)
    {
        foreach (var field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            string name = script.GetType().Name + "." + field.Name;
            // Field names in the inactive list get hidden placeholders; all other placeholders
            // start active.
            bool active = !inactive.Contains(field.Name);
            // Each null slot of an existing array is filled on its own, as Type.field[i]. An array
            // field that is itself null falls to the next branch, where Placeholder returns null,
            // so it stays null. Texture2D fields and arrays are always left as they are.
            if (field.GetValue(script) is Array array && field.FieldType.GetElementType() != typeof(Texture2D))
            {
                for (int i = 0; i < array.Length; i++)
                {
                    if (array.GetValue(i) == null)
                    {
                        // Placeholders go under the given parent, or else under the script's own
                        // object.
                        array.SetValue(Placeholder(field.FieldType.GetElementType(), name + "[" + i + "]", parent ?? script.transform, active), i);
                    }
                }
            }
            else if (field.GetValue(script) == null && field.FieldType != typeof(Texture2D))
            {
                // Fields of value types are never null here, so they are never touched. A string
                // or other plain type gets null back from Placeholder and keeps null.
                field.SetValue(script, Placeholder(field.FieldType, name, parent ?? script.transform, active));
            }
        }
    }

    static object Placeholder(Type type, string name, Transform parent, bool active)
    {
        if (type == typeof(Sprite))
        {
            return new Sprite(name);
        }
        if (type == typeof(AudioClip))
        {
            return new AudioClip(name);
        }
        if (type == typeof(GameObject))
        {
            // A GameObject placeholder carries an Image and an Animator, and the Animator is
            // disabled.
            var o = Obj(name, parent, active, typeof(Image), typeof(Animator));
            o.GetComponent<Animator>().enabled = false;
            return o;
        }
        if (type == typeof(RectTransform))
        {
            return Obj(name, parent, active).transform;
        }
        if (typeof(Component).IsAssignableFrom(type))
        {
            var o = Obj(name, parent, active, type);
            if (type == typeof(Button))
            {
                o.AddComponent<Image>();
            }
            return o.GetComponent(type);
        }
        // Any type that is not an engine type listed above gets no placeholder.
        return null;
    }
}
