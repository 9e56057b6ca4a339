/*
 * Drives the scene from Scene.Build through PlayerLoop and checks the intro, the menu's hover and
 * clicks, the help, team and quit screens, the start sequence, the moth's turn toward the flame,
 * the flame's trigger and its jitter. Time passes only through Run and Click in frames of 1/60 s,
 * and draws are read from the last OnGUI pass of the latest frame.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The player loop's state is the engine's, and static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	// Screen points of the menu's options and of the back button of the help and team screens.
	static readonly Vector2 start = new Vector2(475, 280), team = new Vector2(475, 355), how = new Vector2(475, 430), quit = new Vector2(475, 505), back = new Vector2(950, 1060), nowhere = new Vector2(100, 1000);

	/// <summary>
	/// xUnit makes a new instance for each test, so each test starts on a freshly built scene with
	/// PlayerLoop's state cleared.
	/// </summary>
	public GameTests() => Scene.Build();

	/// <summary>
	/// The cast to float? makes a texture missing from the last pass give null, apart from one
	/// drawn at alpha 0.
	/// </summary>
	static float? Alpha(string texture) => PlayerLoop.drawn.Where(d => d.texture.name == texture).Select(d => (float?) d.alpha).LastOrDefault();

	static bool Enabled<T>(GameObject gameObject) => ((Behaviour) gameObject.GetComponent(typeof(T))).enabled;

	static void Near(GameObject waypoint)
	{
		var gap = Scene.camera.transform.position - waypoint.transform.position;
		Assert.True(gap.x * gap.x + gap.y * gap.y + gap.z * gap.z < 0.05f * 0.05f);
	}

	[Fact]
	public void IntroPansToTheFirstTwoWaypointsThenFadesInTheMenu()
	{
		// Run(3) is Math.Round(3 * 60) = 180 frames; 2.9 s more leave only the background drawn,
		// and 0.2 s after that the camera is at the second waypoint with the menu drawn.
		PlayerLoop.Run(3);
		Near(Scene.waypoints[0]);
		PlayerLoop.Run(2.9f);
		Assert.Equal(new[] { "MainGUI.backGround" }, PlayerLoop.drawn.Select(d => d.texture.name));
		PlayerLoop.Run(0.2f);
		Near(Scene.waypoints[1]);
		Assert.Equal(new[] { "title", "startGameBlur", "teamBlur", "howBlur", "quitBlur" }.Select(t => "MainGUI." + t), PlayerLoop.drawn.Select(d => d.texture.name).Where(n => n.EndsWith("title") || n.EndsWith("Blur")));
		float title = Alpha("MainGUI.title").Value;
		PlayerLoop.Run(1);
		Assert.True(Alpha("MainGUI.title") > title);
	}

	[Fact]
	public void HoveringAnOptionFadesInItsFocusAndOutItsBlur()
	{
		// 6.5 s is past the 6.1 s by which the intro test sees the menu drawn.
		PlayerLoop.Run(6.5f);
		PlayerLoop.mouse = team;
		PlayerLoop.Run(3);
		Assert.True(Alpha("MainGUI.teamFocus") > 0.9f && Alpha("MainGUI.teamBlur") < 0.1f);
		Assert.True(Alpha("MainGUI.howFocus") < 0.1f && Alpha("MainGUI.howBlur") > 0.9f);
		PlayerLoop.mouse = nowhere;
		PlayerLoop.Run(3);
		Assert.True(Alpha("MainGUI.teamFocus") < 0.1f && Alpha("MainGUI.teamBlur") > 0.9f);
	}

	[Fact]
	public void HowToPlayShowsTheHelpScreenAndBackShowsTheMenu()
	{
		PlayerLoop.Run(6.5f);
		PlayerLoop.Click(nowhere);
		Assert.True(Enabled<MainGUI>(Scene.camera));
		Assert.False(Enabled<HelpGUI>(Scene.camera));
		PlayerLoop.Click(how);
		Assert.False(Enabled<MainGUI>(Scene.camera));
		Assert.Equal(1, Alpha("HelpGUI.dir"));
		Assert.Null(Alpha("MainGUI.title"));
		PlayerLoop.Click(back);
		Assert.True(Enabled<MainGUI>(Scene.camera));
		Assert.False(Enabled<HelpGUI>(Scene.camera));
		Assert.NotNull(Alpha("MainGUI.title"));
	}

	[Fact]
	public void TeamShowsTheTeamScreenAndBackShowsTheMenu()
	{
		PlayerLoop.Run(6.5f);
		PlayerLoop.Click(team);
		Assert.False(Enabled<MainGUI>(Scene.camera));
		Assert.Equal(1, Alpha("NameGUI.dir"));
		PlayerLoop.Click(back);
		Assert.True(Enabled<MainGUI>(Scene.camera));
		Assert.False(Enabled<NameGUI>(Scene.camera));
		Assert.NotNull(Alpha("MainGUI.title"));
	}

	[Fact]
	public void QuitAsksFirstAndMovingOffQuitTakesTheQuestionBack()
	{
		PlayerLoop.Run(6.5f);
		PlayerLoop.Click(quit);
		Assert.Equal(1, Alpha("MainGUI.quitQuestion"));
		Assert.False(PlayerLoop.quit);
		PlayerLoop.mouse = nowhere;
		PlayerLoop.Run(0.1f);
		Assert.Equal(0, Alpha("MainGUI.quitQuestion"));
		// The first click asks again and the second one quits.
		PlayerLoop.Click(quit);
		PlayerLoop.Click(quit);
		Assert.True(PlayerLoop.quit);
	}

	[Fact]
	public void StartPansOverTheDeskThenHandsTheMothItsControls()
	{
		PlayerLoop.Run(6.5f);
		PlayerLoop.Click(start);
		Assert.False(Enabled<MainGUI>(Scene.camera));
		Assert.False(Screen.showCursor);
		PlayerLoop.Run(3);
		// Three seconds into the pan the moth's controls are still off; by 6.1 s both are on.
		Assert.False(Enabled<MothController>(Scene.moth) || Enabled<MothCamera>(Scene.moth));
		PlayerLoop.Run(3.1f);
		Near(Scene.waypoints[3]);
		Assert.True(Enabled<MothController>(Scene.moth) && Enabled<MothCamera>(Scene.moth));
	}

	[Fact]
	public void TheMothTurnsTowardTheFlame()
	{
		Func<float> nearness = () =>
		{
			var turned = Scene.moth.transform.rotation;
			var toward = Quaternion.LookRotation(Scene.flame.transform.position - Scene.moth.transform.position, Vector3.forward);
			// The absolute dot product of two unit quaternions is 1 for the same rotation; Abs
			// counts q and -q alike.
			return Math.Abs(turned.x * toward.x + turned.y * toward.y + turned.z * toward.z + turned.w * toward.w);
		};
		float before = nearness();
		PlayerLoop.Run(5);
		float after = nearness();
		PlayerLoop.Run(40);
		Assert.True(before < after && after < nearness() && nearness() > 0.99f);
	}

	[Fact]
	public void OnlyTheFirstMothToTouchTheFlameCatchesFire()
	{
		var late = new GameObject("Late moth");
		late.AddComponent<MothFire>().enabled = false;
		var log = new StringWriter();
		var output = Console.Out;
		// Console output is captured to read the log, and restored in finally even if a trigger
		// throws.
		Console.SetOut(log);
		try
		{
			Scene.Touch();
			PlayerLoop.Trigger(Scene.flame, late.AddComponent<Collider>());
		}
		finally
		{
			Console.SetOut(output);
		}
		Assert.True(Enabled<MothFire>(Scene.moth));
		Assert.False(Enabled<MothFire>(late));
		Assert.Contains("Already triggered", log.ToString());
	}

	[Fact]
	public void TheFlameJittersEverySixthFrameAroundItsPlace()
	{
		var moved = Enumerable.Range(1, 36).Where(frame =>
		{
			var before = Scene.flame.transform.position;
			PlayerLoop.Run(Time.deltaTime);
			var after = Scene.flame.transform.position;
			// x is checked against -0.915 by adding; the flame stays within 0.02 of Scene's place
			// on x and z and 0.01 on y.
			Assert.True(Math.Abs(after.x + 0.915f) < 0.0201f && Math.Abs(after.y - 1.18f) < 0.0101f && Math.Abs(after.z - 1.93f) < 0.0201f);
			return !before.Equals(after);
		}).ToList();
		Assert.Equal(new[] { 6, 12, 18, 24, 30, 36 }, moved);
	}
}
