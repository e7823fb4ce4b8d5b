// Stand-in for the phone's Android activity reached through the Java bridge. Every call is logged
// ("android: name(args)") and does nothing else; nothing here throws.
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public void Call(string methodName, params object[] args)
        {
            Debug.Log("android: " + methodName + "(" + string.Join(", ", args.Select(a => a is string s ? "\"" + s + "\"" : a)) + ")");
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new() { return new T(); }
    }
}

namespace UnityEngine.UI
{
    /// <summary>Stand-in for a UI text label: it keeps its text.</summary>
    public class Text : Component
    {
        string value;
        public string text { get { return value; } set { this.value = value; EngineStandIn.Engine.Screen.TextSet(this); } }
        public bool supportRichText;
    }
}

// The game imports these namespaces but calls nothing in them.
namespace UnityEngine.SceneManagement { static class SceneManager { } }
namespace UnityEngine.SocialPlatforms { static class Social { } }
