// Stand-in for the Unity engine: Debug (the player log, on standard error), Application, Screen, AudioListener, UnityException.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message ?? "Null"); }
		public static void LogError(object message) { Console.Error.WriteLine(message ?? "Null"); }
		public static void LogException(Exception exception) { Console.Error.WriteLine(exception); }
	}

	public static class Application
	{
		public static void OpenURL(string url)
		{
			Console.WriteLine("[Application] OpenURL " + url);
		}

		// Ends the host loop.
		public static void Quit()
		{
			Host.quitRequested = true;
		}
	}

	public static class Screen
	{
		public static int sleepTimeout = -2;
	}

	public class AudioListener : Behaviour
	{
		public static bool pause;
	}

	public class UnityException : Exception
	{
	}
}
