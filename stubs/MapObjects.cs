// Stand-in for the game's map engine: areas, object definitions, groupings, classes and constraints.
// Areas keep their name, terrain and location; placing records a Placement on the current map.
using System.Collections.Generic;

public enum GroupingRotationType
{
	None,
	Random,
}

public class Class
{
	public Class(string name)
	{
	}
}

public class Constraint
{
}

public class EdgeDistanceConstraint : Constraint
{
	public EdgeDistanceConstraint(string name, Area area, float distance)
	{
	}
}

public class EdgeMaxDistanceConstraint : Constraint
{
	public EdgeMaxDistanceConstraint(string name, Area area, float distance)
	{
	}
}

public class Area
{
	public readonly string Name;
	public string TerrainType = "";
	/// <summary>Location in fractions of the map; the centre unless the scenario or a player gives one.</summary>
	public float X = 0.5f, Z = 0.5f;

	public Area(string name)
	{
		Name = name;
	}

	public void SetTerrainType(string terrainType) => TerrainType = terrainType;

	public void SetToPlayerLoc(int player)
	{
		X = RandomMap.Current.Players[player].X;
		Z = RandomMap.Current.Players[player].Z;
	}

	/// <summary>Adds the area to the map, where FindArea finds it.</summary>
	public bool Build()
	{
		RandomMap.Current.Areas.Add(this);
		return true;
	}

	public void SetSize(float minFraction, float maxFraction) { }
	public void SetCoherence(float coherence) { }
	public void SetSmoothDistance(int distance) { }
	public void SetConstraintBufferParameters(float buffer, float minFraction, float maxFraction) { }
	public void SetWarnFailure(bool warn) { }
	public void SetAsPlayersArea(int player) { }
	public void AddToClass(Class areaClass) { }
	public void SetMinBlobs(int blobs) { }
	public void SetMaxBlobs(int blobs) { }
	public void SetQuest(bool quest) { }
}

/// <summary>What ObjectDef and Grouping share: placing them records a Placement.</summary>
public abstract class Placeable
{
	public readonly string Name;

	protected Placeable(string name)
	{
		Name = name;
	}

	protected abstract string Units { get; }

	public void AddConstraint(Constraint constraint) { }
	public void AddToClass(Class objectClass) { }

	public void PlaceInArea(int player, Area area, int count) => Place(player, area.Name, null, null, count);

	public void PlaceAtAreaLoc(int player, Area area, int count) => Place(player, area.Name, area.X, area.Z, count);

	protected void Place(int player, string area, float? x, float? z, int count) =>
		RandomMap.Current.Placements.Add(new Placement(Name, Units, count, player, area, x, z));
}

public class ObjectDef : Placeable
{
	private readonly List<string> items = new List<string>();

	public ObjectDef(string name) : base(name)
	{
	}

	protected override string Units => string.Join(", ", items);

	public bool AddItem(string unitType, int count, float clusterDistance)
	{
		items.Add(unitType + " x" + count);
		return true;
	}

	public void PlaceAtLoc(int player, float x, float z, int count) => Place(player, null, x, z, count);

	public void SetMinDistance(float distance) { }
	public void SetMaxDistance(float distance) { }
	public void SetCreateHerd(bool herd) { }
	public void SetQuestTargetIndicator(string effect) { }
}

public class Grouping : Placeable
{
	private readonly string data;

	public Grouping(string name, string data) : base(name)
	{
		this.data = data;
	}

	protected override string Units => data;

	public void SetGroupingPlaceOffMapOK(bool offMapOK) { }
	public void SetRotationType(GroupingRotationType rotation) { }
	public void SetRotateUnitOrientations(bool rotate) { }
}
