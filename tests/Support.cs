/*
 * Base class for every test: it resets saved data, time scale, the quit flag and mouse position,
 * and captures console output for the test's checks. Scenes, commands and frames are driven
 * through Program.Run and Engine.Frame.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from no saved data and plays through the host's scenes and commands.</summary>
public abstract class Play : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected Play()
	{
		MenuScenes.Register();
		Engine.Frame(0);
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		Application.quitRequested = false;
		Input.mousePosition = Vector3.zero;
		Console.SetOut(output);
	}

	public void Dispose() { Console.SetOut(console); }

	protected string Printed { get { return output.ToString(); } }
	protected static void Load(string scene) { Program.Run("load " + scene); }
	protected static void Do(string command) { Program.Run(command); }
	protected static void Frames(float seconds, float dt = 0.05f)
	{
		// The step count is seconds divided by dt, rounded. For example, 0.2 s at 0.05 s is four
		// frames, and zero seconds runs none.
		for (int i = 0; i < Math.Round(seconds / dt); i++) Engine.Frame(dt);
	}
	protected static GameObject Obj(string path) { return GameObject.Find(path); }
	protected static T Find<T>(string path) { return GameObject.Find(path).GetComponent<T>(); }
	protected static string Text(string path) { return Find<Text>(path).text; }
}
