// Stand-in for the game's map engine: not the engine, only the members that the map script and its
// host call. It keeps the map's state and records, in order, what the script does with it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

public abstract partial class RandomMap
{
	/// <summary>
	/// The map being built. The engine builds one map at a time, and its static members and the
	/// map objects (areas, object definitions, groupings) work on this one.
	/// </summary>
	internal static RandomMap Current;
	private static readonly Random random = new Random();
	private const int MapTiles = 200 * 200;

	public readonly Dictionary<string, string> Variables = new Dictionary<string, string>();
	public readonly List<PlayerSlot> Players = new List<PlayerSlot> { new PlayerSlot { Id = 0 } };
	public readonly List<Area> Areas = new List<Area>();
	public readonly List<Army> Armies = new List<Army>();
	public readonly List<Placement> Placements = new List<Placement>();
	public readonly List<Trigger> Triggers = new List<Trigger>();
	public readonly List<string> InfoLines = new List<string>();
	public string StatusText = "";
	public string LightingSet = "";
	public bool SkipBeautify;
	private Trigger currentTrigger;

	protected Dictionary<string, List<Constraint>> mQuestTargetConstraints = new Dictionary<string, List<Constraint>>();
	protected Dictionary<string, bool> mQuestTargetPlaceAtCenter = new Dictionary<string, bool>();

	protected RandomMap()
	{
		Current = this;
	}

	public abstract void Main();

	/// <summary>Counts player 0, the map's own.</summary>
	public int cNumberPlayers => Players.Count;

	/// <summary>Both ends included.</summary>
	public static int RandInt(int min, int max) => random.Next(min, max + 1);

	public static bool NoCaseCompare(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

	public static float AreaTilesToFraction(int tiles) => (float)tiles / MapTiles;

	public static Area FindArea(string name) => Current.Areas.Find(area => area.Name == name);

	public static bool IsPlayerHuman(int player) => Current.Players[player].Kind == "human";

	public static bool IsPlayerSpectator(int player) => Current.Players[player].Kind == "spectator";

	public void SetQuestTargetPlaceAtCenter(string area, bool placeAtCenter)
	{
		mQuestTargetPlaceAtCenter[area] = placeAtCenter;
	}

	public bool VariableGet(string name, bool defaultValue) =>
		Variables.TryGetValue(name, out string text) && bool.TryParse(text, out bool value) ? value : defaultValue;

	public string VariableGet(string name, string defaultValue) =>
		Variables.TryGetValue(name, out string text) ? text : defaultValue;

	public int VariableGet(string name, int defaultValue) =>
		Variables.TryGetValue(name, out string text) && int.TryParse(text, out int value) ? value : defaultValue;

	public void Info(string text) => InfoLines.Add(text);

	public void SetStatusText(string text, float progress) => StatusText = text;

	public void SetSkipBeautify(bool skip) => SkipBeautify = skip;

	public void SetLightingSet(string name) => LightingSet = name;

	public void PlacePlayer(int player, float x, float z)
	{
		Players[player].X = x;
		Players[player].Z = z;
	}

	public float PlayerLocXFraction(int player) => Players[player].X;

	public float PlayerLocZFraction(int player) => Players[player].Z;

	public string GetPlayerCiv(int player) => Players[player].Civ;

	/// <summary>0-based.</summary>
	public int GetPlayerTeam(int player) => Players[player].Team;

	public int CreateArmy(int player, string name)
	{
		Armies.Add(new Army(Armies.Count, player, name));
		return Armies.Count - 1;
	}

	/// <summary>Creates a trigger, makes it the current one and returns its id.</summary>
	public int CreateTrigger(string name, bool active, bool runImmediately) =>
		CreateTrigger(name, active, runImmediately, false, 0, false, false);

	public int CreateTrigger(string name, bool active, bool runImmediately, bool loop, int priority, bool exclusive, bool temporary)
	{
		currentTrigger = new Trigger(Triggers.Count, name, active, runImmediately, loop, priority, exclusive, temporary);
		Triggers.Add(currentTrigger);
		return currentTrigger.Id;
	}

	public void SwitchToTrigger(int id) => currentTrigger = Triggers[id];

	// Conditions and effects are only recorded on the current trigger.
	private void Condition(string name, params object[] args) => currentTrigger.Conditions.Add(new Step(name, args));

	private void Effect(string name, params object[] args) => currentTrigger.Effects.Add(new Step(name, args));

	/// <summary>Seconds since the trigger became active.</summary>
	public void TriggerCondition_Timer(float seconds) => Condition("Timer", seconds);

	public void TriggerCondition_TriggerFired(int trigger) => Condition("TriggerFired", trigger);

	public void TriggerCondition_ArmyDead(int player, int army) => Condition("ArmyDead", player, army);

	public void TriggerCondition_ArmyAtLocation(int player, int army, string location) => Condition("ArmyAtLocation", player, army, location);

	public void TriggerCondition_PopulationAtLeast(int player, int population) => Condition("PopulationAtLeast", player, population);

	public void TriggerEffect_SetTechStatus(int player, int tech, int status) => Effect("SetTechStatus", player, tech, status);

	/// <summary>Sets a trigger going: once its conditions hold, it fires again.</summary>
	public void TriggerEffect_ActivateTrigger(int trigger) => Effect("ActivateTrigger", trigger);

	/// <summary>armyMax: the most of that unit type the army keeps, -1 for no limit.</summary>
	public void TriggerEffect_CreateUnits(int player, string unitType, int count, string location, int army, int armyMax) =>
		Effect("CreateUnits", player, unitType, count, location, army, armyMax);

	public void TriggerEffect_ArmyMove(int player, int army, string location, bool attack) => Effect("ArmyMove", player, army, location, attack);

	/// <summary>Adds a location to the army's patrol route.</summary>
	public void TriggerEffect_ArmyPatrol(int player, int army, string location) => Effect("ArmyPatrol", player, army, location);

	public void TriggerEffect_SetUnitAllowed(int player, string protoUnit, bool allowed) => Effect("SetUnitAllowed", player, protoUnit, allowed);

	/// <summary>relative: the amount is a fraction of the base value, else it is added as it is.</summary>
	public void TriggerEffect_ModifyProtoUnit(int player, string protoUnit, int field, float amount, bool relative) =>
		Effect("ModifyProtoUnit", player, protoUnit, field, amount, relative);

	public void TriggerEffect_SetLightingSet(string name) => Effect("SetLightingSet", name);

	public void TriggerEffect_MarketTrade(int player, int sellAbove, int buyBelow, int creditLimit) =>
		Effect("MarketTrade", player, sellAbove, buyBelow, creditLimit);

	/// <summary>Gives the player that amount of each resource.</summary>
	public void TriggerEffect_GrantResources(int player, int amount) => Effect("GrantResources", player, amount);
}

public class PlayerSlot
{
	public int Id;
	public string Civ = "";
	public int Team = -1;
	/// <summary>"human", "ai" or "spectator"; empty for player 0 and unused slots.</summary>
	public string Kind = "";
	public float X;
	public float Z;
}

public record Army(int Id, int Player, string Name);

/// <summary>
/// What was placed: the definition, its units (type and count) or grouping data, how many, for whom,
/// and where: in an area (X and Z null), at an area's location, or at a location (Area null).
/// </summary>
public record Placement(string Def, string Units, int Count, int Player, string Area, float? X, float? Z);

public record Trigger(int Id, string Name, bool Active, bool RunImmediately, bool Loop, int Priority, bool Exclusive, bool Temporary)
{
	public List<Step> Conditions { get; } = new List<Step>();
	public List<Step> Effects { get; } = new List<Step>();
}

/// <summary>A trigger condition or effect with its arguments.</summary>
public record Step(string Name, object[] Args)
{
	public override string ToString() =>
		Name + "(" + string.Join("; ", Args.Select(arg => Convert.ToString(arg, CultureInfo.InvariantCulture))) + ")";
}
