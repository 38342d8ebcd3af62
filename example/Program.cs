/*
 * Drives the game from text commands instead of a screen and touch input. Main reads the optional
 * --prefs and --seed arguments, builds the scene once through Start, then passes each line from
 * standard input to Run until input ends or the host asks to quit. Run echoes each command and
 * hands it to a helper. The helpers find active objects by component type or object name and act
 * on them, then advance the host by a frame or by some seconds. PrintScreen writes a text view of
 * the active widgets. Argument, format and invalid-operation errors are printed, and exceptions
 * from a tapped method are logged, so the loop goes on.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// The start: builds the scene, runs the host loop and plays the part of the screen, the
	/// player's finger and the other player online through lines read from standard input.
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			int prefs = Array.IndexOf(args, "--prefs");
			// A flag counts only when a value follows it; a trailing "--prefs" with nothing after
			// it is ignored.
			if (prefs >= 0 && prefs + 1 < args.Length)
				PlayerPrefs.path = args[prefs + 1];
			int seed = Array.IndexOf(args, "--seed");
			if (seed >= 0 && seed + 1 < args.Length)
				UnityEngine.Random.InitState(int.Parse(args[seed + 1]));
			Start();
			string line;
			// quitRequested is checked before each read, so a command that asks to quit ends the
			// loop without waiting for another line.
			while (!Host.quitRequested && (line = Console.ReadLine()) != null)
				Run(line, Console.Out);
			return 0;
		}

		public static void Start()
		{
			// The player runs scripts in the invariant culture, whatever the machine's locale.
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
			// DefaultThreadCurrentCulture covers threads created later, and CurrentCulture covers
			// the thread already running, so both are set.
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			foreach (GameObject root in Scene.Build(RemoteCodeServer.Start()))
				root.SetActive(true);
			Host.Start();
		}

		/// <summary>
		/// One line of input: tap, press, release, swipe, type, slide, rival, wait or screen; see the README.
		/// </summary>
		public static void Run(string line, TextWriter output)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
				return;
			// Blank lines and "#" lines return before this point, so they are not echoed.
			output.WriteLine("> " + line);
			// The line splits at its first space only: "type Name hello world" gives the command
			// "type" and the rest "Name hello world".
			string[] words = line.Split(' ', 2);
			string rest = words.Length > 1 ? words[1].Trim() : string.Empty;
			try
			{
				switch (words[0])
				{
					case "tap":
						Tap(rest);
						// Most commands run one host frame so their effect is processed before the
						// next line. Swipe runs its own frames, wait runs for some seconds, and
						// screen runs none.
						Host.Frame();
						break;
					case "press":
						Input.Press(Control(rest).transform.position);
						Host.Frame();
						break;
					case "release":
						Input.Release();
						Host.Frame();
						break;
					case "rival":
						Rival.Play(rest);
						Host.Frame();
						break;
					case "swipe":
						Swipe(rest);
						break;
					case "type":
						Type(rest);
						Host.Frame();
						break;
					case "slide":
						Slide(rest);
						Host.Frame();
						break;
					case "wait":
						Host.Run(float.Parse(rest, CultureInfo.InvariantCulture));
						break;
					case "screen":
						PrintScreen(output);
						break;
					default:
						output.WriteLine("Unknown command: " + words[0]);
						break;
				}
			}
			catch (TargetInvocationException e)
			{
				// Invoke wraps any exception thrown inside the tapped method, so the inner
				// exception is logged instead of the reflection wrapper.
				Debug.LogException(e.InnerException);
			}
			catch (Exception e) when (e is ArgumentException || e is FormatException || e is InvalidOperationException)
			{
				// Only these three kinds are printed as a bad command; any other exception leaves
				// Run.
				output.WriteLine(e.Message);
			}
		}

		/// <summary>
		/// "Type.Method [argument] [@object]": calls a method of a component on an active object,
		/// as an NGUI button delivers its click.
		/// </summary>
		static void Tap(string text)
		{
			string objectName = null;
			// The last " @" is used: "Shop.Buy x @Panel 2" gives the object "Panel 2" and the text
			// "Shop.Buy x".
			int at = text.LastIndexOf(" @");
			if (at >= 0)
			{
				objectName = text.Substring(at + 2).Trim();
				text = text.Substring(0, at).Trim();
			}
			string[] parts = text.Split(' ', 2);
			string[] target = parts[0].Split('.');
			string argument = parts.Length > 1 ? parts[1].Trim() : null;
			if (target.Length != 2)
				throw new ArgumentException("Tap needs Component.Method: " + text);
			MonoBehaviour[] found = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>()
				.Where(c => c.GetType().Name == target[0] && (objectName == null || c.gameObject.name == objectName)).ToArray();
			if (found.Length == 0)
				throw new ArgumentException("Nothing to tap: no active " + target[0] + (objectName == null ? string.Empty : " on " + objectName));
			if (found.Length > 1)
				throw new ArgumentException("Several " + target[0] + " on screen, pick one with @name: " + string.Join(", ", found.Select(c => c.gameObject.name)));
			// This picks the first public instance method with that name and the right parameter
			// count. With an argument, the parameter type must be one that Convert handles.
			MethodInfo method = found[0].GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
				.FirstOrDefault(m => m.Name == target[1] && m.GetParameters().Length == (argument == null ? 0 : 1)
					&& (argument == null || Convertible(m.GetParameters()[0].ParameterType)));
			if (method == null)
				throw new ArgumentException(target[0] + " has no button " + target[1] + (argument == null ? string.Empty : " taking an argument"));
			object[] values = argument == null ? new object[0] : new object[] { Convert(argument, method.GetParameters()[0].ParameterType) };
			method.Invoke(found[0], values);
		}

		static bool Convertible(System.Type type)
		{
			return type == typeof(string) || type == typeof(int) || type == typeof(float) || type == typeof(bool) || type.IsEnum;
		}

		static object Convert(string value, System.Type type)
		{
			if (type.IsEnum)
				return Enum.Parse(type, value, true);
			if (type == typeof(string))
				return value;
			// Numbers and bools parse in the invariant culture, so "0.5" and "true" work; a bad
			// value throws FormatException.
			return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}

		static GameObject Control(string name)
		{
			// Only objects with a Collider count as touch controls, and the first one with the
			// name wins.
			Collider control = UnityEngine.Object.FindObjectsOfType<Collider>().FirstOrDefault(c => c.gameObject.name == name);
			if (control == null)
				throw new ArgumentException("No touch control on screen named " + name);
			return control.gameObject;
		}

		/// <summary>
		/// "left" or "right": a finger drawn across the middle of the screen.
		/// </summary>
		static void Swipe(string direction)
		{
			if (direction != "left" && direction != "right")
				throw new ArgumentException("Swipe needs left or right: " + direction);
			// For "left", the press is at x 800 and the release at x 200; for "right", the press
			// is at 200 and the release at 800.
			float end = direction == "left" ? 200f : 800f;
			Input.Press(new Vector3(1000f - end, 500f, 0f));
			Host.Frame();
			Input.Release(new Vector3(end, 500f, 0f));
			Host.Frame();
		}

		/// <summary>
		/// "label text": types into an input field's label and submits it.
		/// </summary>
		static void Type(string text)
		{
			string[] parts = text.Split(' ', 2);
			UILabel label = UnityEngine.Object.FindObjectsOfType<UILabel>().FirstOrDefault(l => l.gameObject.name == parts[0]);
			// The label must be registered in Scene.inputs; its callback is what submits the
			// field.
			if (label == null || !Scene.inputs.ContainsKey(label))
				throw new ArgumentException("No input field on screen named " + parts[0]);
			label.text = parts.Length > 1 ? parts[1] : string.Empty;
			Scene.inputs[label]();
		}

		/// <summary>
		/// "slider value": drags a slider to a value from 0 to 1.
		/// </summary>
		static void Slide(string text)
		{
			// The split is on every space, so a value with extra words fails the two-part check.
			string[] parts = text.Split(' ');
			UISlider slider = UnityEngine.Object.FindObjectsOfType<UISlider>().FirstOrDefault(s => s.gameObject.name == parts[0]);
			if (slider == null || parts.Length != 2)
				throw new ArgumentException("Slide needs a slider on screen and a value: " + text);
			slider.value = float.Parse(parts[1], CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// In place of a renderer: the active screens, then every active label, slider, toggle
		/// button, light, gauge and camera view, one line each, or one line per list item.
		/// </summary>
		public static void PrintScreen(TextWriter output)
		{
			output.WriteLine("Screens: " + string.Join(", ", Scene.ui.screens.Where(s => s.activeSelf).Select(s => s.name)));
			List<string> lines = new List<string>();
			Dictionary<string, int> items = new Dictionary<string, int>();
			foreach (Component widget in UnityEngine.Object.FindObjectsOfType<Component>())
			{
				string text = Describe(widget);
				if (text == null)
					continue;
				string item = null;
				// The loop walks up to the root, and each ancestor that is a list item overwrites
				// item, so the outermost list item's name is kept.
				for (Transform t = widget.transform; t != null; t = t.parent)
				{
					if (t.GetComponent<IListItem>() != null)
						item = t.name;
				}
				if (item == null)
					lines.Add("  " + text);
				else if (widget is UITexture)
					continue;
				else if (items.ContainsKey(item))
					lines[items[item]] += " | " + text;
				else
				{
					items[item] = lines.Count;
					lines.Add("  [" + item + "] " + text);
				}
			}
			foreach (string line in lines)
				output.WriteLine(line);
		}

		static string Describe(Component widget)
		{
			string name = widget.gameObject.name + ": ";
			if (widget is UILabel && !string.IsNullOrEmpty(((UILabel)widget).text))
				return name + ((UILabel)widget).text.Replace("\r\n", " / ").Replace("\n", " / ");
			if (widget is UISlider)
				return name + ((UISlider)widget).value.ToString("0.00", CultureInfo.InvariantCulture);
			// A button whose default colour is white reads as on.
			if (widget is UIButton)
				return name + (((UIButton)widget).defaultColor == Color.white ? "on" : "off");
			if (widget is UITexture)
				return name + (((UITexture)widget).color.a > 0f ? "lit" : "dark");
			// The UI camera and disabled cameras are left out.
			if (widget is Camera && widget != Scene.ui.uiCamera && ((Camera)widget).enabled)
				return "view: " + widget.gameObject.name;
			if (widget is CircularGauage)
				return name + Mathf.RoundToInt(((CircularGauage)widget).value);
			return null;
		}
	}
}
