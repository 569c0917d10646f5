// The start: does the host's part that the engine does for the scripts (creates their objects, runs
// frames through the stand-in's EngineLoop) and prints what they changed, or the game's log.
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using Assets.Scripts.Billiards.App;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Common.Helpers;
using strange.extensions.context.impl;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
	static int Main(string[] args)
	{
		var mode = args.Length > 0 ? args[0] : "game";
		var frames = args.Length > 1 ? int.Parse(args[1], CultureInfo.InvariantCulture) : mode == "part" ? 120 : 600;
		switch (mode)
		{
			case "part":
				RunPart(frames);
				return 0;
			case "game":
				return RunGame(frames);
			default:
				Console.WriteLine("usage: dotnet run --project start -- [game|part] [frames]");
				return 2;
		}
	}

	// The engine's part for the game: the game server stand-in running, the scene's GameObject with the
	// game's RootContextView, frames at the game's pace until the count or a quit.
	static int RunGame(int frames)
	{
		using var server = Process.Start(new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "GameServer.dll") + "\" --stdin")
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true
		});
		Console.WriteLine(server.StandardOutput.ReadLine());
		var serverLog = new System.Threading.Thread(() => { for (string line; (line = server.StandardOutput.ReadLine()) != null;) Console.WriteLine(line); });
		serverLog.Start();
		if (Environment.GetEnvironmentVariable("UNITY_STANDIN_HOSTS") == null)
			Environment.SetEnvironmentVariable("UNITY_STANDIN_HOSTS", "*=8085");
		EngineLoop.Paced = true;
		var root = new GameObject("RootContext").AddComponent<RootContextView>();
		var context = (MVCSContext)root.context;
		Console.WriteLine("context: " + context.GetType().Name + " on " + root.name);
		Console.WriteLine("vocabulary: " + context.injectionBinder.GetInstance<IVocabularyService>().CurrentLanguage);
		var run = EngineLoop.RunFrames(frames);
		Console.WriteLine("coroutine runner: " + (root.GetComponent<CoroutineRunnerBehaviour>() != null ? "started" : "not started"));
		Console.WriteLine("loading screen: " + (GameObject.Find("LoadingScreen(Clone)") != null ? "loaded" : "missing"));
		Console.WriteLine("app state: " + root.AppStateModel.FSM.CurrentState);
		if (!EngineLoop.HasQuit)
			Application.Quit();
		EngineLoop.RunFrame();
		Console.WriteLine(FormattableString.Invariant($"{run} frames, {Time.time:F2} s"));
		server.StandardInput.Close();
		server.WaitForExit();
		serverLog.Join();
		return 0;
	}

	// The three scripts of Part, each on an object with what it uses.
	static void RunPart(int frames)
	{
		var fps = new GameObject("FPS", typeof(Text), typeof(FPS));
		var water = new GameObject("Water");
		water.AddComponent<MeshRenderer>().material = Resources.Load<Material>("Water");
		water.AddComponent<animated_water_script>();
		var planet = new GameObject("Planet", typeof(planet_rotation_1));

		var run = EngineLoop.RunFrames(frames);
		var offset = water.GetComponent<Renderer>().material.GetTextureOffset("_MainTex");
		Console.WriteLine(FormattableString.Invariant($"{run} frames, {Time.time:F2} s"));
		Console.WriteLine("FPS text: " + fps.GetComponent<Text>().text);
		Console.WriteLine(FormattableString.Invariant($"water texture offset: ({offset.x:F4}, {offset.y:F4})"));
		Console.WriteLine("planet rotation: " + planet.transform.eulerAngles);
	}
}
