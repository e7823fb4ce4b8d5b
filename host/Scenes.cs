using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using EngineStandIn;
using UnityEngine;

/// <summary>
/// Builds the game's three scenes in code, as the editor's scene files would hold them: only the
/// objects that carry scripts, the children whose names or order the scripts rely on, the inspector
/// fields they dereference (blank placeholders), the clips' lengths and events, and the race track's
/// trigger points. Everything else the scripts look up by name is made blank by the engine stand-in.
/// </summary>
public static partial class Scenes
{
    public const string Start = "Start";

    /// <summary>Starts the game as a new run of the program: registers the scenes, the prefabs and the
    /// clips, and loads the start scene.</summary>
    public static void Boot()
    {
        Engine.Reset();
        FreshStatics();
        Facebook.Unity.FB.LogOut();
        Engine.Prefab("StartUpGameObject", g => g.AddComponent<BillingStandIn>());
        Engine.Scenes.Register(Start, BuildStart);
        Engine.Scenes.Register("Menu", BuildMenu);
        Engine.Scenes.Register("Play", BuildPlay);
        DefineClips();
        Engine.Scenes.LoadNow(Start);
    }

    static List<(FieldInfo field, object value)> startingStatics;

    /// <summary>Gives the game's static fields their starting values again, as a new process would (tests
    /// start the game several times in one process): they are noted before the game's first frame.</summary>
    static void FreshStatics()
    {
        if (startingStatics == null)
        {
            startingStatics = new List<(FieldInfo, object)>();
            foreach (var type in typeof(Manager).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition && !t.Name.StartsWith("<")))
                foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly))
                    startingStatics.Add((f, f.GetValue(null)));
        }
        foreach (var (field, value) in startingStatics)
            field.SetValue(null, value is Array a ? a.Clone() : value);
    }

    static GameObject Make(string name, Transform parent = null)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.parent = parent;
        return g;
    }

    /// <summary>A localised text: it turns its lines around when the language is Arabic.</summary>
    static GameObject Label(string name, Transform parent = null)
    {
        var g = Make(name, parent);
        g.AddComponent<TextMesh>();
        g.AddComponent<ArabianScript>();
        return g;
    }

    static void DefineClips()
    {
        // The intro turns the start screen into the menu: the menu scene is asked for early, the
        // intro waits for it, then the menu's play button and prompts come in.
        // Each language flag's place on the carousel is its time on this clip; the carousel wraps around.
        Engine.Clips.Define("JezikPrvi", 1f, WrapMode.Loop);
        Engine.Clips.Define("Intro", 1.5f);
        Engine.Clips.Event("Intro", 0.3f, "LoadMenuFunction");
        Engine.Clips.Event("Intro", 0.6f, "LoadPauseToLoad");
        Engine.Clips.Event("Intro", 1.2f, "LoadMenuFunction2");
        Engine.Clips.Define("ZoomPlanet", 1.5f);
        Engine.Clips.Event("ZoomPlanet", 0.7f, "LoadPlayFunction");
        Engine.Clips.Define("Vraca se u meni", 1.5f);
        Engine.Clips.Event("Vraca se u meni", 0.7f, "LoadMenuFunction3");
        Engine.Clips.Event("Loading start 1", 1f, "PlayLoading");
        Engine.Clips.Define("Loading", 1f, WrapMode.Loop);
        // The shop's cart rolls in, then idles; rolling back out puts it aside.
        Engine.Clips.Event("Inapp Dolazi", 0.01f, "Otvaranje");
        Engine.Clips.Event("Inapp Dolazi", 1f, "PlayAnim");
        Engine.Clips.Define("Inapp Idle", 1f, WrapMode.Loop);
        Engine.Clips.Event("Dolaze kolica", 1f, "banerIdle");
        Engine.Clips.Define("Baner idle", 1f, WrapMode.Loop);
        DefineRaceClips();
    }

    /// <summary>The start screen: the language carousel, the planet with the intro (kept for the whole
    /// run), the Facebook manager and the receiver of the phone's GetJar answers.</summary>
    static void BuildStart()
    {
        var planet = Make("PLANETA");
        var intro = Make("Intro", planet.transform);
        intro.AddComponent<Animation>();
        intro.AddComponent<LoadMenu>();
        Make("Camera", intro.transform).AddComponent<Camera>();
        var loading = Make("Loading", planet.transform);
        loading.AddComponent<Animation>();
        loading.AddComponent<LoadingStart>();
        Make("GetJarReciverManager", planet.transform).AddComponent<GetJarReciverManager>();

        var camera = Make("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<Animation>();

        var jezici = Make("Jezici");
        foreach (string code in new[] { "_ar", "_es", "_it", "_fr", "_en", "_de", "_pt", "_ru", "_swe", "_zh", "_en2", "_ko", "_jp", "_srb", "_po", "_tur" })
            Make(code, jezici.transform).AddComponent<Animation>();
        jezici.AddComponent<JeziciAnimacije>();

        Make("FacebookManager").AddComponent<FacebookManager>();
    }

    /// <summary>The menu: MenuScript and XMLParser on the camera, the privacy panel, the characters,
    /// the shop's cart, the banner and the achievement badges (whose label sits two levels down).</summary>
    static void BuildMenu()
    {
        var camera = Make("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<Animation>();
        camera.AddComponent<XMLParser>();
        var menu = camera.AddComponent<MenuScript>();
        menu.matOn = new Material { name = "achievement on" };
        menu.matOff = new Material { name = "achievement off" };
        menu.otherFont = new Font { name = "other font" };
        menu.otherFont2 = new Font { name = "other font 2" };

        for (int i = 0; i < 16; i++)
        {
            var badge = Make("Achievements" + i);
            Label("label", Make("badge", badge.transform).transform);
        }
        // The localised labels turn their lines around for Arabic.
        foreach (string label in new[] { "InvertoryText", "optionsText", "language", "login", "moreText", "privacyPolicyText", "rateappText", "HelpTextHolder", "achTextHolder" })
            Label(label);
        var claim = Make("Claimholder");
        claim.AddComponent<Collider>().enabled = false;
        // What the scripts only ever switch on starts switched off: the level pictures and the coin packs.
        foreach (string picture in new[] { "Slika1", "Slika2", "Slika3", "Slika4" })
            Make(picture).AddComponent<Renderer>().enabled = false;
        CoinPacks();
        var fps = Make("FPS");
        fps.AddComponent<GUIText>();
        fps.AddComponent<HUDFPS>();

        Make("Karakter telo").AddComponent<KarakterAnimacije>();
        Make("Baner").AddComponent<KarakterAnimacije>();
        Make("Inapp kolca", Make("Inapp holder").transform).AddComponent<IdleCica>();

        var panel = Make("PrivacyPolicyPanel");
        var privacy = panel.AddComponent<PrivacyPolicyLoader>();
        privacy.privacyPanel = panel.AddComponent<CanvasGroup>();
        privacy.privacyPolicyTitleText = Make("Policy title", panel.transform).AddComponent<UnityEngine.UI.Text>();
        privacy.contentHolder = Make("Policy content", panel.transform);
        privacy.privacyPolicyText = Make("Policy body", privacy.contentHolder.transform).AddComponent<UnityEngine.UI.Text>();
        privacy.privacyPolicyLink = Make("Policy link", privacy.contentHolder.transform).AddComponent<UnityEngine.UI.Text>();
        privacy.privacyPolicyEmail = Make("Policy email", privacy.contentHolder.transform).AddComponent<UnityEngine.UI.Text>();
        Engine.Button(privacy.privacyPolicyLink.gameObject, privacy.GoToSitePrivacyPolicy);
        Engine.Button(Make("Policy close", panel.transform), privacy.DisablePanel);
    }

    /// <summary>The shop's coin packs, which the shop swaps in for its items: hidden at first.</summary>
    static void CoinPacks()
    {
        foreach (string pack in new[] { "buy coins1", "buy coins2", "buy coins3", "buy coins4" })
        {
            var g = Make(pack);
            g.AddComponent<Collider>().enabled = false;
            g.AddComponent<Renderer>().enabled = false;
        }
    }
}
