using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh engine and cleared PlayerPrefs, with the example's scenes, and
/// reads what the scripts and stand-ins print.
/// </summary>
public abstract class GameTest
{
	readonly StringWriter output = new StringWriter();

	protected GameTest()
	{
		Console.SetOut(output);
		Engine.Reset();
		Scenes.Register();
	}

	// Loads the scene and runs its first frame, where Start runs.
	protected static void Load(string scene)
	{
		Application.LoadLevel(scene);
		Engine.Frame();
	}

	protected static GameObject Find(string path) => GameObject.Find(path);
	protected static string Text(string path) => Find(path).GetComponent<TextMesh>().text;

	// What was printed since the last call.
	protected string Said()
	{
		string s = output.ToString();
		output.GetStringBuilder().Clear();
		return s;
	}
}
