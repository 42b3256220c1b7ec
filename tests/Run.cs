using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Example;
using UnityEngine;

// the engine stand-in is one process-wide state: the tests run one at a time
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>starts the game as the example does, in a folder of its own</summary>
public static class Run
{
	public static string dir;

	public static void Start(string scene = null, string lang = "en_US")
	{
		// a new folder each start, so prefs and downloaded files from one test never reach another
		dir = Path.Combine(Path.GetTempPath(), "railroad-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Program.Setup(Path.Combine(dir, "prefs.txt"), dir, lang);
		// a fixed seed makes the random parts of effects repeat the same in every run
		UnityEngine.Random.seed = 1;
		if (scene != null) Host.Load(scene);
	}

	/// <summary>a scene of the example's common parts and what the test builds</summary>
	public static void Scene(Action build)
	{
		// the "Test" scene is replaced on each call; the common parts are built first so the
		// test's build can use them
		Host.scenes["Test"] = () => { Build.Common(); build(); };
		Host.Load("Test");
	}

	/// <summary>runs the example's commands; gives what they printed</summary>
	public static string Do(params string[] commands)
	{
		// outputs are joined in the order the commands ran
		return string.Concat(commands.Select(c => Program.Command(c)));
	}

	public static string Shown(string name)
	{
		return Program.Shown(Host.Find(name));
	}

	public static T Get<T>(string name) where T : class
	{
		return Host.Find(name).GetComponent<T>();
	}

	/// <summary>sets a static field of the game, as a new start of the program would have it</summary>
	public static void Static(Type type, string field, object value)
	{
		// both flags, so private statics are reached too; a name that is not found gives no field
		// and the call throws
		type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, value);
	}
}
