using System.Collections.Generic;
using System.Linq;
using EngineStandIn;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>The race track's trigger colliders, as positions on a racer's path clip (frames of the
    /// 4080-frame main path, or the end of a shortcut clip). Region themes and vehicle changes lie off
    /// the stretches the shortcuts skip, so every racer meets them.</summary>
    static readonly (string clip, float frame, string trigger)[] Track =
    {
        ("Animacija Putanje", 300, "JAmerika"), ("Animacija Putanje", 400, "Avionce"),
        ("Animacija Putanje", 550, "Precica1"), ("Animacija Putanje", 1100, "Azija"),
        ("Animacija Putanje", 1150, "Kola"), ("Animacija Putanje", 1300, "Kompas 3d"),
        ("Animacija Putanje", 1390, "Precica2"), ("Animacija Putanje", 1940, "Evropa"),
        ("Animacija Putanje", 1960, "Voz"), ("Animacija Putanje", 1990, "Precica3"),
        ("Animacija Putanje", 2750, "Brodic"), ("Animacija Putanje", 2900, "Afrika"),
        ("Animacija Putanje", 2950, "Casino"), ("Animacija Putanje", 3150, "Avionce"),
        ("Animacija Putanje", 3280, "Precica4"), ("Animacija Putanje", 3700, "Kola"),
        ("Animacija Putanje", 3800, "SAmerika11"), ("Animacija Putanje", 4080, "Kraj"),
        ("Precica1", 4080, "EndPrecica"), ("Precica2", 4080, "EndPrecica"),
        ("Precica3", 4080, "EndPrecica"), ("Precica4", 4080, "EndPrecica"),
    };

    /// <summary>The tokens lying on the track (the race shows one of them).</summary>
    static readonly float[] Tokens = { 1050, 2800, 3900 };

    static readonly string[] Racers = { "Nosi animaciju Putanje", "Nosi animaciju Putanje2", "Nosi animaciju Putanje3", "Nosi animaciju Putanje4" };

    static readonly Dictionary<(GameObject racer, Collider trigger), bool> met = new Dictionary<(GameObject, Collider), bool>();
    static readonly List<(string clip, float at, Collider trigger)> triggers = new List<(string, float, Collider)>();

    static void DefineRaceClips()
    {
        Engine.Clips.Event("Vraca se u meni", 1.4f, "LoadMenuFunction2");
        Engine.Clips.Event("Promena Vozila", 0.5f, "ChangeMesh");
        Engine.Clips.Event("KRAJ flip kartice", 0.5f, "flipKartice");
        Engine.Clips.OnTimeChanged = Moved;
    }

    /// <summary>What the editor's clips and colliders do beyond events: the continue button can be
    /// tapped once its clip brings it in, the countdown's tick shows it, an answer panel can be tapped
    /// while it is in, and a racer whose path clip passes a trigger enters it.</summary>
    static void Moved(Animation a, AnimationState state, float before, float after)
    {
        if (state.name == "VelikoPlayDugme") a.GetComponent<Collider>().enabled = state.speed > 0;
        if (a.name == "Timer") a.GetComponent<Renderer>().enabled = true;
        if (state.name == "Odgovori odlaze" || state.name == "Odgovori dolaze") a.transform.GetChild(0).GetComponent<Collider>().enabled = state.name == "Odgovori dolaze";
        if (!Racers.Contains(a.name) || !state.enabled || after <= before || after - before > 0.03f) return;
        foreach (var (clip, at, trigger) in triggers)
        {
            if (clip != state.name || at <= before || at > after || trigger == null || !trigger.enabled || met.ContainsKey((a.gameObject, trigger))) continue;
            met[(a.gameObject, trigger)] = true;
            a.transform.GetChild(0).SendMessage("OnTriggerEnter", trigger, SendMessageOptions.DontRequireReceiver);
        }
    }

    static Collider Trigger(string name, Transform parent = null)
    {
        var g = Make(name, parent);
        g.AddComponent<Animation>();
        return g.AddComponent<Collider>();
    }

    /// <summary>The race: Manager and XMLParser on the camera with its answer panels, the following
    /// camera rig, the four racers (path carrier, vehicle, body), the panels whose parents the scripts
    /// move, the end card, the casino, and the track's triggers.</summary>
    static void BuildPlay()
    {
        met.Clear();
        triggers.Clear();
        var camera = Make("Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<XMLParser>();
        var manager = camera.AddComponent<Manager>();
        manager.stop = Make("stop mesh").AddComponent<MeshFilter>();
        manager.speed = Make("speed mesh").AddComponent<MeshFilter>();
        manager.slow = Make("slow mesh").AddComponent<MeshFilter>();
        manager.token = Make("token mesh").AddComponent<MeshFilter>();
        manager.remov = Make("remove mesh").AddComponent<MeshFilter>();
        manager.shortcut = Make("shortcut mesh").AddComponent<MeshFilter>();
        manager.coins = Make("coins mesh").AddComponent<MeshFilter>();
        manager.PitanjaFont = new Font { name = "question font" };
        manager.JosJedanFont = new Font { name = "another font" };
        manager.otherFont = new Font { name = "other font" };
        var answers = Make("Odgovor", camera.transform);
        for (int i = 1; i <= 4; i++)
        {
            var panel = Make("Odgovor " + i, answers.transform);
            panel.AddComponent<Animation>();
            Label("pitanje", Make("odgovor " + i, panel.transform).transform);
        }
        Label("Pitanje jezik pozadina", Make("Pitanje knjiga", Make("Pitanja nosi", camera.transform).transform).transform);
        // The race's localised texts turn their lines around for Arabic, as the menu's do.
        foreach (string label in new[] { "raceTekst", "removeText", "shareFace", "New Text33", "ZetonTeks2", "rateappText", "mainText", "tutorialplayTekst", "HelpTextHolder", "LevelText", "gamesText", "questionsText" })
            Label(label);
        Make("Dugme veliko play").AddComponent<Collider>().enabled = false;
        CoinPacks();

        var follow = Make("Follow").AddComponent<FollowScript>();
        var rig = Make("par1").AddComponent<CameraScript>();
        rig.follow = follow.gameObject;
        rig.zoomToWhere = Make("zoomToWhere");
        Make("Camera", Make("Arm", rig.transform).transform).AddComponent<Camera>();

        foreach (string racer in Racers)
        {
            var carrier = Make(racer);
            carrier.AddComponent<Animation>();
            var car = Make("Auto", carrier.transform);
            car.transform.localPosition = new Vector3(0, 0, 1);
            car.AddComponent<AuticScript>();
            var body = Make("Kolca", Make("Kolca holder", car.transform).transform);
            body.AddComponent<KolcaScript>();
            Make("Pozicija", body.transform).AddComponent<ParticleSystem>();
        }

        var markers = Make("Dugmici pozicija igraca");
        foreach (string marker in new[] { "Plane11", "Plane64", "Plane65", "Plane66" }) Make(marker, markers.transform).AddComponent<Animation>();
        Make("Dugme pauza", Make("Pauza holder").transform);
        Make("Tutorial text", Make("Tutorial holder").transform);
        Make("Inapp kolca", Make("Inapp holder").transform).AddComponent<IdleCica>();
        var card = Make("KRAJ kartica");
        card.AddComponent<flipkartica>();
        Make("winnerName", card.transform);
        Label("winnertext", card.transform);
        Label("pickReward", card.transform).AddComponent<Renderer>().enabled = false;

        var end = Trigger("Kraj");
        end.enabled = false;
        end.transform.position = new Vector3(0, 0, 100);
        var tokens = Make("zetonHolder");
        foreach (float frame in Tokens) triggers.Add(("Animacija Putanje", frame / 4080f, Trigger("Zeton 3d", tokens.transform)));
        foreach (var (clip, frame, name) in Track) triggers.Add((clip, frame / 4080f, name == "Kraj" ? GameObject.Find("Kraj").GetComponent<Collider>() : Trigger(name)));
    }
}
