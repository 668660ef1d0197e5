using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

// The engine stand-in has one current map, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Builds maps as the host does, and reads what the engine stand-in recorded.</summary>
static class Maps
{
	public static readonly string Example = Path.Combine(AppContext.BaseDirectory, "quest.scenario");

	/// <summary>Sets the variables (name=value, the example scenario unless one is given), then runs Main.</summary>
	public static RMScript Build(params string[] variables)
	{
		RMScript map = new RMScript();
		map.Variables["scenarioFile"] = Example;
		foreach (string variable in variables)
		{
			string[] pair = variable.Split('=', 2);
			map.Variables[pair[0]] = pair[1];
		}
		map.Main();
		return map;
	}

	public static string ExampleText => File.ReadAllText(Example);

	/// <summary>Main on that scenario text.</summary>
	public static RMScript BuildFrom(string scenario, params string[] variables) =>
		Build(variables.Prepend("scenarioFile=" + Write(scenario)).ToArray());

	/// <summary>A map with that scenario loaded, as the engine hands it to other map scripts.</summary>
	public static RMScript Load(string scenario)
	{
		RMScript map = new RMScript();
		map.InitializeFromScenario(Write(scenario));
		return map;
	}

	private static string Write(string scenario)
	{
		string file = Path.GetTempFileName();
		File.WriteAllText(file, scenario);
		return file;
	}

	public static List<Trigger> Named(this RandomMap map, string prefix) =>
		map.Triggers.Where(trigger => trigger.Name.StartsWith(prefix)).ToList();

	public static List<Step> Effects(this IEnumerable<Trigger> triggers, string name) =>
		triggers.SelectMany(trigger => trigger.Effects).Where(effect => effect.Name == name).ToList();

	public static Step Condition(this Trigger trigger, string name) => trigger.Conditions.SingleOrDefault(c => c.Name == name);
}
