// The host's part: takes name=value arguments as the map's variables, has the map script build the
// map on the engine stand-in, then prints what the stand-in recorded.
using System;
using System.Linq;

// Variables is filled from the arguments before Main runs, because Main reads its settings from
// it.
RMScript map = new RMScript();
foreach (string arg in args)
{
	// Only the first '=' splits an argument, so "a=b=c" sets a to "b=c". An argument with no '='
	// gives -1 here, and Substring(0, -1) then throws ArgumentOutOfRangeException.
	int equals = arg.IndexOf('=');
	map.Variables[arg.Substring(0, equals)] = arg.Substring(equals + 1);
}
// Main fills the recorded lists printed below: players, areas, armies, placements, info lines and
// triggers.
map.Main();

Console.WriteLine("Variables: " + string.Join(", ", map.Variables.Select(variable => variable.Key + "=" + variable.Value)));
Console.WriteLine("Status: " + map.StatusText + (map.SkipBeautify ? " (beautify skipped)" : ""));
Console.WriteLine("Lighting: " + map.LightingSet);
foreach (PlayerSlot player in map.Players)
{
	Console.WriteLine($"Player {player.Id}: {player.Civ} team {player.Team} {player.Kind} at ({player.X}, {player.Z})");
}
foreach (Area area in map.Areas)
{
	Console.WriteLine($"Area {area.Name} at ({area.X}, {area.Z})");
}
foreach (Army army in map.Armies)
{
	Console.WriteLine($"Army {army.Id}: {army.Name} of player {army.Player}");
}
foreach (Placement placement in map.Placements)
{
	Console.WriteLine($"Placed {placement.Def} [{placement.Units}] x{placement.Count} for player {placement.Player} " +
		(placement.X == null ? "in " + placement.Area : $"at {placement.Area} ({placement.X}, {placement.Z})".Replace("  ", " ")));
}
foreach (string line in map.InfoLines)
{
	Console.WriteLine("Info: " + line);
}
foreach (Trigger trigger in map.Triggers)
{
	Console.WriteLine($"Trigger {trigger.Id} {trigger.Name} active={trigger.Active} runImmediately={trigger.RunImmediately} loop={trigger.Loop} " +
		$"priority={trigger.Priority} exclusive={trigger.Exclusive} temporary={trigger.Temporary}");
	// Each trigger's conditions are printed first, then its effects, in the order they were added
	// to it.
	trigger.Conditions.ForEach(condition => Console.WriteLine("  if " + condition));
	trigger.Effects.ForEach(effect => Console.WriteLine("  do " + effect));
}
