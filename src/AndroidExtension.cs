/*
 * Forwards calls from Unity to Java methods on the current Android activity: each overload reads
 * UnityPlayer's static currentActivity, calls the named method with no argument, a string or an
 * int, then disposes both Java handles.
 */
using UnityEngine;

public class AndroidExtension : MonoBehaviour {
	void Start () {
	}

	// Actual magic happens here. Call out to android plugin
	public static bool CallMethod(string methodName, string value)
	{
		try
		{    
			using(AndroidJavaClass pluginClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				// The using blocks release the Java references even when the call throws.
				using(AndroidJavaObject pluginInstance = pluginClass.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					pluginInstance.Call(methodName, value);
				}
			}
			return true;
		}
		catch
		{
			// Any exception from the lookup or the call is swallowed here, so callers only see
			// false.
			Debug.Log("Error Contacting Android!");
			return false;
		}
	}

	// Actual magic happens here. Call out to android plugin
	public static bool CallMethod(string methodName)
	{
		try
		{    
			using(AndroidJavaClass pluginClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using(AndroidJavaObject pluginInstance = pluginClass.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					pluginInstance.Call(methodName);
				}
			}
			return true;
		}
		catch
		{
			Debug.Log("Error Contacting Android!");
			return false;
		}
	}

	public static bool CallMethod(string methodName, int v)
	{
		try
		{    
			using(AndroidJavaClass pluginClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using(AndroidJavaObject pluginInstance = pluginClass.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					// The Java method is matched using this int argument, so the activity needs a
					// method with that name taking an int.
					pluginInstance.Call(methodName, v);
				}
			}
			return true;
		}
		catch
		{
			Debug.Log("Error Contacting Android!");
			return false;
		}
	}
}
