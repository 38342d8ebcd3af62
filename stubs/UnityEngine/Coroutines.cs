// Stand-in for the Unity engine: coroutine yield instructions and WWW (a real HTTP GET).
using System;
using System.Collections;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal bool done;
		internal object waitingOn;
		internal float resumeAt;
		internal int steppedFrame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}
	}

	// Starts the request at once on a background task; a coroutine that yields it waits for the answer.
	// The simulated clock runs faster than the network, so that wait holds the frame until the
	// answer is in (as if it came within the frame), for at most 30 s.
	public class WWW
	{
		static readonly HttpClient client = new HttpClient();
		readonly Task fetch;
		volatile bool doneField;
		string textField = "";

		public WWW(string url)
		{
			fetch = Task.Run(() => Fetch(url));
		}

		public string text
		{
			get { return doneField ? textField : ""; }
		}

		internal bool Wait()
		{
			fetch.Wait(TimeSpan.FromSeconds(30));
			return doneField;
		}

		async Task Fetch(string address)
		{
			try
			{
				using (HttpResponseMessage response = await client.GetAsync(address))
				{
					textField = await response.Content.ReadAsStringAsync();
				}
			}
			catch (Exception)
			{
			}
			doneField = true;
		}
	}
}
