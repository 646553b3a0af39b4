// The start: does Unity's part from the command line. It builds the scene, runs frames and feeds in what
// a person does, one command a line:
//   wait SECONDS | key NAME | tap OBJECT | send OBJECT METHOD [VALUE] | set OBJECT FIELD VALUE | get OBJECT MEMBER
// A command that can't be carried out prints why, and the next one is read.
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
		try { carryOut(line); }
		catch (commandError e) { Console.WriteLine(e.Message); }
	}

	static void carryOut(string line)
	{
		var words = line.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		if (words.Length < (words[0] switch { "wait" or "key" or "tap" => 2, "send" or "get" => 3, "set" => 4, _ => 1 }))
		{
			Console.WriteLine("too few words: " + line);
			return;
		}
		var target = words.Length > 1 ? GameObject.Find(words[1]) : null;
		if (words.Length > 1 && target == null && words[0] != "wait" && words[0] != "key")
		{
			Console.WriteLine("no active object " + words[1]);
			return;
		}
		switch (words[0])
		{
			case "wait": Host.Run((float)value(words[1], typeof(float))); break;
			case "key": Host.ReleaseKey((KeyCode)value(words[1], typeof(KeyCode))); break;
			case "tap": Host.Touch(target); break;
			case "send":
				var method = Host.ComponentsOf(target).Select(c => c.GetType().GetMethod(words[2], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)).FirstOrDefault(m => m != null);
				var parameter = method?.GetParameters().FirstOrDefault();
				if (parameter == null) target.SendMessage(words[2]);
				else target.SendMessage(words[2], value(words.Length > 3 ? words[3] : "", parameter.ParameterType));
				break;
			case "set":
				var field = Host.ComponentsOf(target).Select(c => (c, f: c.GetType().GetField(words[2]))).FirstOrDefault(p => p.f != null);
				if (field.f == null) throw new commandError("unknown field " + words[2]);
				field.f.SetValue(field.c, value(words[3], field.f.FieldType));
				break;
			case "get":
				var member = new object[] { target }.Concat(Host.ComponentsOf(target))
					.SelectMany(o => o.GetType().GetMember(words[2]).Where(m => m is FieldInfo || m is PropertyInfo).Select(m => (o, m))).FirstOrDefault();
				if (member.m == null) throw new commandError("unknown member " + words[2]);
				var shown = member.m is FieldInfo f ? f.GetValue(member.o) : ((PropertyInfo)member.m).GetValue(member.o);
				Console.WriteLine("[" + target.name + "] " + words[2] + " " + Convert.ToString(shown, CultureInfo.InvariantCulture));
				break;
			default: Console.WriteLine("unknown command " + words[0]); break;
		}
	}

	static object value(string text, Type type)
	{
		try { return type.IsEnum ? Enum.Parse(type, text) : type == typeof(string) ? text : Convert.ChangeType(text, type, CultureInfo.InvariantCulture); }
		catch (Exception e) when (e is FormatException || e is ArgumentException || e is InvalidCastException || e is OverflowException)
		{
			throw new commandError("can't read \"" + text + "\" as " + type.Name);
		}
	}

	/// <summary>A command that can't be carried out, and why.</summary>
	sealed class commandError : Exception
	{
		public commandError(string why) : base(why) { }
	}
}
