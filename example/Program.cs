// The start: does Unity's part from the command line. It builds the scene, runs frames and feeds in what
// a person does, one command a line:
//   wait SECONDS | key NAME | tap OBJECT | send OBJECT METHOD [VALUE] | set OBJECT FIELD VALUE
// Options: --save FOLDER (where PlayerPrefs lives; ./save if none), --screen WIDTHxHEIGHT (720x1280 if none).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string save = "save", screen = "720x1280";
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--save") save = args[i + 1];
			else if (args[i] == "--screen") screen = args[i + 1];
		}
		start(save, screen);
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null) command(line);
		return 0;
	}

	/// <summary>A new run of the game with its save in that folder, on a screen of WIDTHxHEIGHT.</summary>
	public static void start(string save, string screen = "720x1280")
	{
		Host.Reset();
		var size = screen.Split('x').Select(int.Parse).ToArray();
		Screen.width = size[0];
		Screen.height = size[1];
		Application.persistentDataPath = Path.GetFullPath(save);
		scene.build();
		Host.Load();
	}

	/// <summary>One command, as a person types it.</summary>
	public static void command(string line)
	{
		var words = line.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		var target = words.Length > 1 ? GameObject.Find(words[1]) : null;
		if (words.Length > 1 && target == null && words[0] != "wait" && words[0] != "key")
		{
			Console.WriteLine("no active object " + words[1]);
			return;
		}
		switch (words[0])
		{
			case "wait": Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
			case "key": Host.ReleaseKey(Enum.Parse<KeyCode>(words[1])); break;
			case "tap": Host.Touch(target); break;
			case "send":
				var method = Host.ComponentsOf(target).Select(c => c.GetType().GetMethod(words[2], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)).FirstOrDefault(m => m != null);
				var parameter = method?.GetParameters().FirstOrDefault();
				if (parameter == null) target.SendMessage(words[2]);
				else target.SendMessage(words[2], value(words.Length > 3 ? words[3] : "", parameter.ParameterType));
				break;
			case "set":
				var field = Host.ComponentsOf(target).Select(c => (c, f: c.GetType().GetField(words[2]))).First(p => p.f != null);
				field.f.SetValue(field.c, value(words[3], field.f.FieldType));
				break;
			default: Console.WriteLine("unknown command " + words[0]); break;
		}
	}

	static object value(string text, Type type) =>
		type.IsEnum ? Enum.Parse(type, text) : type == typeof(string) ? text : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
}
