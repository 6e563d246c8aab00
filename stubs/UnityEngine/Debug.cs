// Stand-in for Unity's engine (UnityEngine), not the engine: the console is standard output
// (Log, LogFormat) and standard error (warnings and errors), one line a call.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Out.WriteLine(message);
        }

        public static void LogFormat(string format, params object[] args)
        {
            Console.Out.WriteLine(format, args);
        }

        public static void LogWarningFormat(string format, params object[] args)
        {
            Console.Error.WriteLine(format, args);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogErrorFormat(string format, params object[] args)
        {
            Console.Error.WriteLine(format, args);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class ColorUtility
    {
        public static string ToHtmlStringRGB(Color color)
        {
            return ToHex(color.r) + ToHex(color.g) + ToHex(color.b);
        }

        static string ToHex(float channel)
        {
            return ((int)Math.Round(Math.Max(0f, Math.Min(1f, channel)) * 255f, MidpointRounding.AwayFromZero)).ToString("X2");
        }
    }
}
