using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

// The game's server stand-in (stubs/GameServer), started by the test on a loopback port; the game reaches it through
// the http_proxy setting, as GameManagerInterface.Server stays what it is.
sealed class Server : IDisposable
{
	static readonly int port;
	Process process;

	static Server()
	{
		// Port 0 lets the system pick a free port. It is released again so the server can bind it.
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		// Proxy variables are read from the environment, so they are set before any request is
		// made. Clearing no_proxy keeps loopback from bypassing the proxy.
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
		Environment.SetEnvironmentVariable("no_proxy", null);
		Environment.SetEnvironmentVariable("NO_PROXY", null);
	}

	// With no codes and `start` false, only the proxy is set: the server is down.
	public Server(bool start, params string[] codes)
	{
		if (!start) return;
		string build = AppContext.BaseDirectory.TrimEnd('/');
		// The build configuration is the name of the build folder's parent, and the stub's output
		// is looked up under the same name.
		string dll = Path.GetFullPath(Path.Combine(build, "../../../../stubs/GameServer/bin", Path.GetFileName(Path.GetDirectoryName(build)), "net10.0/GameServer.dll"));
		ProcessStartInfo si = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
		foreach (string a in new[] { dll, "--urls", "http://127.0.0.1:" + port }) si.ArgumentList.Add(a);
		foreach (string c in codes) { si.ArgumentList.Add("--code"); si.ArgumentList.Add(c); }
		process = Process.Start(si);
		// Both pipes are drained so a full pipe cannot block the server.
		process.OutputDataReceived += (s, e) => { };
		process.BeginOutputReadLine();
		process.BeginErrorReadLine();
		// Waits up to 200 × 50 ms = 10 s for the port to accept a connection.
		for (int i = 0; i < 200; i++)
		{
			try { using (new TcpClient("127.0.0.1", port)) return; }
			catch (SocketException) { Thread.Sleep(50); }
		}
	}

	// Runs frames until the game has its answer (or ten seconds pass).
	public static void Wait(Func<bool> answered)
	{
		// 1000 rounds of 10 ms sleep give about ten seconds, plus the time the frames take.
		for (int i = 0; i < 1000 && !answered(); i++)
		{
			Host.Frame(Scene.Step);
			Thread.Sleep(10);
		}
	}

	public void Dispose()
	{
		if (process == null) return;
		process.Kill();
		process.WaitForExit();
	}
}
