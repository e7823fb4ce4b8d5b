using EngineStandIn;
using UnityEngine;

public static partial class Scenes
{
    static void DefineRaceClips() { }

    static void BuildPlay()
    {
        var camera = Make("Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<XMLParser>();
        camera.AddComponent<Manager>();
    }
}
