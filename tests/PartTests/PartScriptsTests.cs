// The three scripts of Part, run on their objects through the stand-in's frame loop.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PartScriptsTests
{
	[Fact]
	public void FpsTextShowsTheMeanOfPerFrameRates()
	{
		var go = new GameObject("FPS", typeof(Text));
		// Frame times alternate 1/50 s and 1/70 s, so the mean of per-frame rates is 60.00, while
		// averaging the frame times would give about 58.33.
		go.AddComponent<FPS>().updateInterval = 0.51f;
		try
		{
			for (int i = 0; i < 30; i++)
			{
				EngineLoop.FrameTime = i % 2 == 0 ? 1f / 50f : 1f / 70f;
				EngineLoop.RunFrame();
			}
			Assert.Equal("FPS - 60.00", go.GetComponent<Text>().text);
		}
		finally
		{
			// Restores the 1/60 s frame time that the other tests' frame counts assume.
			EngineLoop.FrameTime = 1f / 60f;
			Object.DestroyImmediate(go);
		}
	}

	[Fact]
	public void WaterTextureOffsetMovesWithTime()
	{
		var go = new GameObject("Water");
		go.AddComponent<MeshRenderer>().material = Resources.Load<Material>("Water");
		go.AddComponent<animated_water_script>();
		// At 1/60 s a frame, 120 frames are 2 s, so an x offset of 0.01 is 0.005 a second.
		EngineLoop.RunFrames(120);
		var offset = go.GetComponent<Renderer>().material.GetTextureOffset("_MainTex");
		// Destroying before the asserts means a failed assert still leaves no object behind.
		Object.DestroyImmediate(go);
		Assert.Equal(0.01f, offset.x, 4);
		Assert.Equal(0f, offset.y);
	}

	[Fact]
	public void PlanetTurnsTwentyDegreesASecondAboutY()
	{
		var go = new GameObject("Planet", typeof(planet_rotation_1));
		// At 1/60 s a frame, 90 frames are 1.5 s, and 1.5 s at 20 degrees a second gives 30
		// degrees.
		EngineLoop.RunFrames(90);
		var angles = go.transform.eulerAngles;
		Object.DestroyImmediate(go);
		Assert.Equal(30f, angles.y, 2);
		Assert.Equal(0f, angles.x, 3);
	}
}
