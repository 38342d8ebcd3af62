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

		/// <summary>
		/// The first car, owned and current, in full health.
		/// </summary>
		public static Vehicle OwnCar()
		{
			Vehicle car = Vehicle.Vehicles[0];
			car.isOwned = true;
			car.Save();
			GameState.CurrentVehicle = car;
			GameState.EngineState = 20;
			GameState.TireState = 20;
			return car;
		}

		public static void SetBalances(long cash, int gold)
		{
			GameState.AddCash(cash - GameState.Cash);
			GameState.AddGold(gold - GameState.Gold);
		}

		/// <summary>
		/// Runs input lines of the start in this process and returns what they print, the
		/// stand-ins' lines among them.
		/// </summary>
		public static string Play(params string[] lines)
		{
			return Printed(output =>
			{
				foreach (string line in lines)
					Example.Program.Run(line, output);
			});
		}

		static string Printed(Action<TextWriter> run)
		{
			TextWriter console = Console.Out;
			StringWriter output = new StringWriter();
			Console.SetOut(output);
			try
			{
				run(output);
			}
			finally
			{
				Console.SetOut(console);
			}
			return output.ToString();
		}

		/// <summary>
		/// Drives the player's car through a started race as a player would: holds LaunchControl
		/// at the green of its lane (or before it, when early), taps ShiftUp at the shift light,
		/// and runs on until the race is over and its result shown.
		/// </summary>
		public static string Drive(bool early = false)
		{
			return Printed(output => Drive(early, output));
		}

		static void Drive(bool early, TextWriter output)
		{
			RaceTiming timing = Example.Scene.timing;
			UITree tree = UnityEngine.Object.FindObjectOfType<UITree>();
			bool launched = false;
			for (int frame = 0; frame < 3000 && !timing.raceOver; frame++)
			{
				MobileCarControllerProxy car = timing.playerCarController;
				GameObject green = timing.playerLaneIndex == 0 ? tree.leftLightsOn[3] : tree.rightLightsOn[3];
				GameObject stage = timing.playerLaneIndex == 0 ? tree.leftStagedLightsOn[3] : tree.rightStagedLightsOn[3];
				Drivetrain drivetrain = car.GetComponent<Drivetrain>();
				if (!launched && (early ? stage.activeSelf : green.activeSelf))
				{
					Example.Program.Run("press LaunchControl", output);
					launched = true;
				}
				else if (launched && drivetrain.rpm > car.GetComponent<Dashboard>().shiftLightRPM && drivetrain.gear < drivetrain.gearRatios.Length - 1)
				{
					Example.Program.Run("press ShiftUp", output);
					Example.Program.Run("release", output);
					Example.Program.Run("press LaunchControl", output);
				}
				else
					Host.Frame();
			}
			Example.Program.Run("release", output);
			Example.Program.Run("wait 4", output);
		}
	}
}
