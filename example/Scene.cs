using System.Linq;
using UnityEngine;

/// <summary>
/// The scene, built in code as the engine would load it: the camera with the intro and the menus, the
/// moth, the candle flame and the camera's four waypoints, on a screen of 1900x1200.
/// </summary>
public static class Scene
{
	public static GameObject camera, moth, flame;
	public static GameObject[] waypoints;

	public static void Build()
	{
		PlayerLoop.Clear();
		Screen.width = 1900;
		Screen.height = 1200;

		camera = new GameObject("Main Camera");
		camera.transform.position = new Vector3(0, 3, -10);
		moth = new GameObject("Moth");
		moth.transform.position = new Vector3(0, 1, 0);
		flame = new GameObject("Candle flame");
		flame.transform.position = new Vector3(-0.915f, 1.18f, 1.93f);
		waypoints = new[] { Point(0, 2, -6, 0), Point(0, 1.5f, -3, 1), Point(-0.5f, 1.5f, 0, 2), Point(-0.9f, 1.3f, 1, 3) };

		camera.AddComponent<Camera>();
		var intro = camera.AddComponent<IntroCinematic>();
		intro._waypoints = waypoints;
		intro.mothRef = moth;
		// The menu's rects are in 1900x1200 image space, which MainGUI draws at half the screen's height.
		var menu = camera.AddComponent<MainGUI>();
		menu.mothRef = moth;
		menu.cameraRef = camera;
		menu.titleRect = new Rect(350, 100, 1200, 300);
		menu.startGameRect = new Rect(700, 500, 500, 120);
		menu.teamRect = new Rect(700, 650, 500, 120);
		menu.howRect = new Rect(700, 800, 500, 120);
		menu.quitRect = new Rect(700, 950, 500, 120);
		AddScreen<HelpGUI>();
		AddScreen<NameGUI>();
		foreach (var component in camera.components)
			foreach (var field in component.GetType().GetFields().Where(f => f.FieldType == typeof(Texture2D)))
				field.SetValue(component, new Texture2D { name = component.GetType().Name + "." + field.Name });

		moth.AddComponent<MothController>();
		moth.AddComponent<MothCamera>();
		moth.AddComponent<MothFire>().enabled = false;
		var attraction = moth.AddComponent<CandleAttraction>();
		attraction.candlelight = flame;
		attraction.attraction = 1;
		moth.AddComponent<Collider>();

		flame.AddComponent<FlameJitter>();
		flame.AddComponent<CandleFireTrigger>();
		flame.AddComponent<Collider>().isTrigger = true;

		PlayerLoop.Load();
	}

	/// <summary>The moth's collider enters the flame's trigger, as the engine's physics would report it.</summary>
	public static void Touch() => PlayerLoop.Trigger(flame, (Collider) moth.GetComponent(typeof(Collider)));

	static GameObject Point(float x, float y, float z, int index)
	{
		var point = new GameObject("Waypoint " + index);
		point.transform.position = new Vector3(x, y, z);
		return point;
	}

	static void AddScreen<T>() where T : HelpGUI, new()
	{
		var screen = camera.AddComponent<T>();
		screen.enabled = false;
		screen.dirRect = new Rect(150, 100, 1600, 800);
		screen.backRect = new Rect(800, 1000, 300, 120);
	}
}
