// The start: does the engine's part. It loads the menu scene, then reads typed commands from
// standard input, one a line; the saved player data is PlayerPrefs.txt in the working folder.
using System;
using System.Globalization;
using UnityEngine;

Scenes.Register();
Application.LoadLevel("MainMenu");
for (string line; (line = Console.ReadLine()) != null;) {
	string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (w.Length == 0)
		continue;
	float number = 0;
	bool numeric = w.Length > 1 && float.TryParse(w[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out number);
	GameObject target = w[0] == "tap" && w.Length > 2 ? GameObject.Find(w[1]) : null;
	if (target != null && w.Length == 3)
		target.SendMessage(w[2]);
	else if (target != null && w.Length == 4)
		target.SendMessage(w[2], numeric ? number : w[3]);
	else if (w[0] == "wait" && numeric)
		Engine.Run(number);
	else if (line == "pause" || line == "resume")
		Engine.Pause(line == "pause");
	else if (line == "show")
		foreach (GameObject g in Engine.Roots)
			Show(g.transform, "");
	else if (w[0] == "tap" && w.Length > 2 && target == null)
		Console.WriteLine("no active object " + w[1]);
	else
		Console.WriteLine("cannot do: " + line + " (tap OBJECT METHOD [ARG], wait SECONDS, pause, resume, show)");
}

static void Show(Transform t, string indent)
{
	TextMesh text = t.GetComponent<TextMesh>();
	Console.WriteLine(indent + t.name + (t.gameObject.activeSelf ? " " : " (inactive) ") + t.position + (text == null ? "" : " \"" + text.text + "\""));
	for (int i = 0; i < t.childCount; i++)
		Show(t.GetChild(i), indent + "  ");
}
