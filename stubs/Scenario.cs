// Stand-in for the game's map engine: the scenario that a quest map is built from, read from a plain
// text file. A line per entry, its fields separated by '|'; blank lines and lines starting with '#'
// are skipped.
//   player | id | civ | team | kind
//       civ: Greek, Egyptian, Celtic, Persian, Babylonian or Norse; team: 0-based;
//       kind: human, ai or spectator. Player 0, the map's own, is always there; ids left out
//       between two players are empty slots.
//   area | name | x | z
//       a named area at that location, in fractions of the map.
//   object | area | team | type | name | data | count | forceToCenter | questTargetIndicator | rotation | rotateUnitOrientations
//       an external object: type proto (data is the unit type) or group (data is the grouping);
//       team is the owning player; rotation is a GroupingRotationType.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

public abstract partial class RandomMap
{
	private record ExternalObject(string Area, int Team, string Type, string Name, string Data, int Count,
		bool ForceToCenter, bool UseQuestTargetIndicator, GroupingRotationType Rotation, bool RotateUnitOrientations);

	private readonly List<ExternalObject> externalObjects = new List<ExternalObject>();

	public int cNumberExternalObjects => externalObjects.Count;

	public void InitializeFromScenario(string file)
	{
		foreach (string line in File.ReadAllLines(file))
		{
			if (line.Trim() == "" || line.TrimStart().StartsWith("#"))
			{
				continue;
			}
			string[] f = Array.ConvertAll(line.Split('|'), field => field.Trim());
			switch (f[0])
			{
				case "player":
					int id = int.Parse(f[1]);
					while (Players.Count <= id)
					{
						Players.Add(new PlayerSlot { Id = Players.Count });
					}
					Players[id].Civ = f[2];
					Players[id].Team = int.Parse(f[3]);
					Players[id].Kind = f[4];
					break;
				case "area":
					Areas.Add(new Area(f[1]) { X = Fraction(f[2]), Z = Fraction(f[3]) });
					break;
				case "object":
					externalObjects.Add(new ExternalObject(f[1], int.Parse(f[2]), f[3], f[4], f[5], int.Parse(f[6]), bool.Parse(f[7]),
						bool.Parse(f[8]), Enum.Parse<GroupingRotationType>(f[9]), bool.Parse(f[10])));
					break;
				default:
					throw new FormatException("Unknown scenario line: " + line);
			}
		}
	}

	private static float Fraction(string text) => float.Parse(text, CultureInfo.InvariantCulture);

	private static ExternalObject ExternObj(int i) => Current.externalObjects[i];

	public static string ExternObjGetArea(int i) => ExternObj(i).Area;

	public static int ExternObjGetTeam(int i) => ExternObj(i).Team;

	public static string ExternObjGetData(int i) => ExternObj(i).Data;

	public static bool ExternObjGetForceToCenter(int i) => ExternObj(i).ForceToCenter;

	public static string ExternObjGetType(int i) => ExternObj(i).Type;

	public static string ExternObjGetName(int i) => ExternObj(i).Name;

	public static int ExternObjGetCount(int i) => ExternObj(i).Count;

	public static bool ExternObjGetUseQuestTargetIndicator(int i) => ExternObj(i).UseQuestTargetIndicator;

	public static GroupingRotationType ExternObjGetGroupingRotationType(int i) => ExternObj(i).Rotation;

	public static bool ExternObjGetGroupingRotateUnitOrientations(int i) => ExternObj(i).RotateUnitOrientations;
}
