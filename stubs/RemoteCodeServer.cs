// Stand-in for the maker's remote code server, which the "enter a code" keypad asks with
// GET <address>?password=<code> and which answers "gold,cash,level,ads,membership". A code grants
// goods, so this stand-in refuses every code: it always answers "0,0,0,0,0".
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class RemoteCodeServer
{
	static HttpListener listener;
	static string address;
	static readonly object gate = new object();

	// Starts the loopback listener once and returns the address to ask.
	public static string Start()
	{
		lock (gate)
		{
			if (listener != null)
			{
				return address;
			}
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			address = "http://127.0.0.1:" + port + "/Remote";
			HttpListener serving = listener;
			Thread thread = new Thread(() => Serve(serving));
			thread.IsBackground = true;
			thread.Start();
			return address;
		}
	}

	static void Serve(HttpListener serving)
	{
		while (serving.IsListening)
		{
			HttpListenerContext context;
			try
			{
				context = serving.GetContext();
			}
			catch (Exception)
			{
				return;
			}
			string code = context.Request.QueryString["password"];
			Console.WriteLine("[Code server] code " + code + " refused");
			byte[] reply = Encoding.ASCII.GetBytes("0,0,0,0,0");
			context.Response.ContentType = "text/plain";
			context.Response.ContentLength64 = reply.Length;
			context.Response.OutputStream.Write(reply, 0, reply.Length);
			context.Response.Close();
		}
	}
}
