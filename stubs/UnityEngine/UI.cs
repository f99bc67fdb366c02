// Stand-in for Unity's UI, scene management and analytics: plain data with nothing drawn; analytics
// events are printed with their values.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : Component
    {
        public float fillAmount = 1f;
        public Color color = Color.white;
    }

    public class ScrollRect : Component { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static int Pending = -1;
        internal static readonly Dictionary<int, Action> Builders = new Dictionary<int, Action>();

        /// <summary>Not Unity's API: the host registers the code that builds scene n.</summary>
        public static void Register(int index, Action build) { Builders[index] = build; }

        /// <summary>Takes effect at the next frame: every object not kept goes, and scene n is built.</summary>
        public static void LoadSceneAsync(int index) { Pending = index; }
    }
}

namespace UnityEngine.Analytics
{
    public class AnalyticsTracker : MonoBehaviour
    {
        public void TriggerEvent() { Debug.Log("analytics: " + name); }
    }

    public static class Analytics
    {
        public static void CustomEvent(string name, IDictionary<string, object> data)
        {
            Debug.Log("analytics: " + name + " " + string.Join(" ", data.Select(kv => kv.Key + "=" + kv.Value)));
        }
    }
}
