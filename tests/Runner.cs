using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// Runs the game as a player would: the start as its own process, fed lines on standard input,
	/// with its saved data in a file of the test's own.
	/// </summary>
	public class Runner : IDisposable
	{
		public readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");

		public string Play(params string[] lines)
		{
			string example = typeof(Example.Program).Assembly.Location;
			ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + example + "\" --prefs \"" + prefs + "\"");
			start.RedirectStandardInput = true;
			start.RedirectStandardOutput = true;
			start.RedirectStandardError = true;
			using (Process process = Process.Start(start))
			{
				process.ErrorDataReceived += (sender, e) => { };
				process.BeginErrorReadLine();
				foreach (string line in lines)
					process.StandardInput.WriteLine(line);
				process.StandardInput.Close();
				string output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				return output;
			}
		}

		public void Dispose()
		{
			File.Delete(prefs);
		}
	}

	/// <summary>
	/// The scene of the start, built once in this process for tests of the rules underneath.
	/// </summary>
	public static class InProcess
	{
		static bool started;

		public static void Start()
		{
			if (started)
				return;
			started = true;
			PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "prefs-inprocess-" + Guid.NewGuid().ToString("N") + ".txt");
			Example.Program.Start();
		}

		public static void SetBalances(long cash, int gold)
		{
			GameState.AddCash(cash - GameState.Cash);
			GameState.AddGold(gold - GameState.Gold);
		}
	}
}
