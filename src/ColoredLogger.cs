/*
 * Wraps Unity's Debug logging so messages are tinted: the message is formatted with string.Format
 * first, then wrapped in a rich-text color tag holding the color's six-digit hex RGB. LogDebug
 * logs at info level. A formatting failure, such as a {1} placeholder with one argument, is caught
 * and logged as an error carrying the exception's stack trace instead of the message.
 */
using UnityEngine;

namespace ASETool
{
	public static class ColoredLogger
	{
		public static void LogInfo(Color color, string format, params object[] args)
		{
			try
			{
				string msg = string.Format(format, args);
				// ToHtmlStringRGB drops alpha, so a half-transparent red still prints as FF0000.
				Debug.LogFormat("<color=#{0}>{1}</color>", ColorUtility.ToHtmlStringRGB(color), msg);
			}
			catch (System.Exception ex)
			{
				Debug.LogErrorFormat("Engine Log Format Error: {0}", ex.StackTrace);
			}
		}

		public static void LogDebug(Color color, string format, params object[] args)
		{
			LogInfo(color, format, args);
		}

		public static void LogWarning(Color color, string format, params object[] args)
		{
			try
			{
				string msg = string.Format(format, args);
				Debug.LogWarningFormat("<color=#{0}>{1}</color>", ColorUtility.ToHtmlStringRGB(color), msg);
			}
			catch (System.Exception ex)
			{
				Debug.LogErrorFormat("Engine Log Format Error: {0}", ex.StackTrace);
			}
		}

		public static void LogError(Color color, string format, params object[] args)
		{
			try
			{
				string msg = string.Format(format, args);
				Debug.LogErrorFormat("<color=#{0}>{1}</color>", ColorUtility.ToHtmlStringRGB(color), msg);
			}
			catch (System.Exception ex)
			{
				Debug.LogErrorFormat("Engine Log Format Error: {0}", ex.StackTrace);
			}
		}
	}
}
