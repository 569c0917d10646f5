// The start: does the host's part that the engine does for the scripts (creates their objects, runs
// frames through the stand-in's EngineLoop) and prints what they changed.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
	static int Main(string[] args)
	{
		var mode = args.Length > 0 ? args[0] : "";
		var frames = args.Length > 1 ? int.Parse(args[1], CultureInfo.InvariantCulture) : 120;
		switch (mode)
		{
			case "part":
				RunPart(frames);
				return 0;
			// The game's mode (a GameObject with the game's RootContextView, run for N frames) goes here.
			default:
				Console.WriteLine("usage: dotnet run --project start -- part [frames]");
				return 2;
		}
	}

	// The three scripts of 002_part, each on an object with what it uses.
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
