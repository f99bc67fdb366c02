// Stand-in for Unity's runtime services (Time, Input, Random, Application, Handheld, Debug, the
// inspector attributes): a device stand-in prints one line when it is used.
using System;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Input
    {
        internal static bool Tapped;

        /// <summary>True in the frame after the host's tap, for any button.</summary>
        public static bool GetMouseButtonDown(int button) => Tapped;
    }

    public static class Random
    {
        internal static System.Random Rng = new System.Random();

        /// <summary>The maximum is excluded, as in Unity.</summary>
        public static int Range(int min, int max) => max <= min ? min : Rng.Next(min, max);

        /// <summary>Both ends can come out, as in Unity.</summary>
        public static float Range(float min, float max) => min + (max - min) * Rng.Next(0, (1 << 24) + 1) / (1 << 24);
    }

    public static class Application
    {
        public static void Quit() { Engine.Quit = true; }
        public static void OpenURL(string url) { Debug.Log("open url: " + url); }
    }

    public static class Handheld
    {
        public static void Vibrate() { Debug.Log("vibrate"); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }
}
