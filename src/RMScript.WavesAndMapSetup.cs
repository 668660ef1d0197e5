/*
 * Schedules enemy waves, transports and patrols through triggers, and sets up lighting, enemy AI
 * handicaps and guardian stats for a map. Every spawn overload builds or forwards a UnitDataSet
 * list with defaults filled in, and ends in one of a few group loops or in Core_SpawnGroup. Each
 * group gets a random spawn location, and Core_SpawnGroup chains a deploy trigger, optional delay,
 * loop or timer, a movement trigger and an optional drop-off trigger. The shared counter
 * m_CurrentGroupIndex tags every trigger and army name of one group and moves on once per group.
 * CommonMapSetup picks lighting, sets up each enemy team's DPS and market handlers, then adjusts
 * guardian units.
 */
using System;
using System.Collections.Generic;

public partial class RMScript : RandomMap{
	/// <summary>
	/// Wraps the single unit type and count in a one-entry UnitData list, then runs the conditional
	/// loop with no loop interval, no army check and -1, so each group gets a newly created army.
	/// </summary>
	public int UtilsWA_ConditionalSpawnWave(float nDelay, int nPlayer, string strUnitType, int nUnitsPerGroup, int nGroupCount, float nGroupInterval, Action<int> ConditionalAction, List<string> SpawnLocList, List<string> TargetLocList)
	{
		List<UnitDataSet> UnitData = new List<UnitDataSet>();
		UnitData.Add(new UnitDataSet(strUnitType, nUnitsPerGroup));
		return UtilsWA_ConditionalSpawnWaveLoop(nDelay, nPlayer, UnitData, nGroupCount, nGroupInterval, ConditionalAction, SpawnLocList, TargetLocList, 0.0f, false, -1);
	}

	/// <summary>
	/// Same as the single-type overload but takes a ready-made UnitData list, which may mix several
	/// unit types in every group.
	/// </summary>
	public int UtilsWA_ConditionalSpawnWave(float nDelay, int nPlayer, List<UnitDataSet> UnitData, int nGroupCount, float nGroupInterval, Action<int> ConditionalAction, List<string> SpawnLocList, List<string> TargetLocList)
	{
		return UtilsWA_ConditionalSpawnWaveLoop(nDelay, nPlayer, UnitData, nGroupCount, nGroupInterval, ConditionalAction, SpawnLocList, TargetLocList, 0.0f, false, -1);
	}

	/// <summary>
	/// One group, no interval, no looping and a new army: a single delayed wave drawn from
	/// UnitData.
	/// </summary>
	public int UtilsWA_SpawnWave(float nDelay, int nPlayer, List<UnitDataSet> UnitData, List<string> SpawnLocList, List<string> TargetLocList)
	{
		return UtilsWA_SpawnWaveLoop(nDelay, nPlayer, UnitData, 1, 0.0f, SpawnLocList, TargetLocList, 0.0f, false, -1);
	}
	/// <summary>
	/// Single-group conditional wave: ConditionalAction is called once with that group's deploy
	/// trigger ID.
	/// </summary>
	public int UtilsWA_ConditionalSpawnWave(float nDelay, int nPlayer, List<UnitDataSet> UnitData, Action<int> ConditionalAction, List<string> SpawnLocList, List<string> TargetLocList)
	{
		return UtilsWA_ConditionalSpawnWaveLoop(nDelay, nPlayer, UnitData, 1, 0.0f, ConditionalAction, SpawnLocList, TargetLocList, 0.0f, false, -1);
	}
	public int UtilsWA_SpawnWave(float nDelay, int nPlayer, List<UnitDataSet> UnitData, int nGroupCount, float nGroupInterval, List<string> SpawnLocList, List<string> TargetLocList)
	{
		return UtilsWA_SpawnWaveLoop(nDelay, nPlayer, UnitData, nGroupCount, nGroupInterval, SpawnLocList, TargetLocList, 0.0f, false, -1);
	}
	/// <summary>
	/// Passing a PredefinedArmyID of 0 or more makes Core_SpawnGroup deploy into that existing army
	/// instead of creating one.
	/// </summary>
	public int UtilsWA_SpawnWave(float nDelay, int nPlayer, List<UnitDataSet> UnitData, List<string> SpawnLocList, List<string> TargetLocList, int PredefinedArmyID)
	{
		return UtilsWA_SpawnWaveLoop(nDelay, nPlayer, UnitData, 1, 0.0f, SpawnLocList, TargetLocList, 0.0f, false, PredefinedArmyID);
	}
	/// <summary>
	/// With several groups and a predefined army, every group deploys into the same army ID.
	/// </summary>
	public int UtilsWA_SpawnWave(float nDelay, int nPlayer, List<UnitDataSet> UnitData, int nGroupCount, float nGroupInterval, List<string> SpawnLocList, List<string> TargetLocList, int PredefinedArmyID)
	{
		return UtilsWA_SpawnWaveLoop(nDelay, nPlayer, UnitData, nGroupCount, nGroupInterval, SpawnLocList, TargetLocList, 0.0f, false, PredefinedArmyID);
	}
	public int UtilsWA_ConditionalSpawnWave(float nDelay, int nPlayer, List<UnitDataSet> UnitData, int nGroupCount, float nGroupInterval, Action<int> ConditionalAction, List<string> SpawnLocList, List<string> TargetLocList, int PredefinedArmyID)
	{
		return UtilsWA_ConditionalSpawnWaveLoop(nDelay, nPlayer, UnitData, nGroupCount, nGroupInterval, ConditionalAction, SpawnLocList, TargetLocList, 0.0f, false, PredefinedArmyID);
	}
	/// <summary>
	/// Looping variant: a positive nWaveLoopInterval makes Core_SpawnGroup add a loop trigger that
	/// re-runs the deploy trigger at that interval, with bLoopArmyCheck passed on to it.
	/// </summary>
	public int UtilsWA_SpawnWaveLoop(float nDelay, int nPlayer, string strUnitType, int nUnitsPerGroup, List<string> SpawnLocList, List<string> TargetLocList, float nWaveLoopInterval, bool bLoopArmyCheck)
	{
		List<UnitDataSet> UnitData = new List<UnitDataSet>();
		UnitData.Add(new UnitDataSet(strUnitType, nUnitsPerGroup));
		return UtilsWA_SpawnWaveLoop(nDelay, nPlayer, UnitData, 1, 0.0f, SpawnLocList, TargetLocList, nWaveLoopInterval, bLoopArmyCheck, -1);
	}
	/// <summary>
	/// Uses the three-argument UnitDataSet so the maintain count travels with the unit type into
	/// the deploy and loop triggers.
	/// </summary>
	public int UtilsWA_SpawnWaveLoop(float nDelay, int nPlayer, string strUnitType, int nUnitsPerGroup, int nUnitMaintainCount, List<string> SpawnLocList, List<string> TargetLocList, float nWaveLoopInterval, bool bLoopArmyCheck)
	{
		List<UnitDataSet> UnitData = new List<UnitDataSet>();
		UnitData.Add(new UnitDataSet(strUnitType, nUnitsPerGroup, nUnitMaintainCount));
		return UtilsWA_SpawnWaveLoop(nDelay, nPlayer, UnitData, 1, 0.0f, SpawnLocList, TargetLocList, nWaveLoopInterval, bLoopArmyCheck, -1);
	}

	public int UtilsWA_SpawnWaveLoop(float nDelay, int nPlayer, string strUnitType, int nUnitsPerGroup, int nGroupCount, float nGroupInterval, List<string> SpawnLocList, List<string> TargetLocList, float nWaveLoopInterval, bool bLoopArmyCheck)
	{
		List<UnitDataSet> UnitData = new List<UnitDataSet>();
		UnitData.Add(new UnitDataSet(strUnitType, nUnitsPerGroup));
		return UtilsWA_SpawnWaveLoop(nDelay, nPlayer, UnitData, nGroupCount, nGroupInterval, SpawnLocList, TargetLocList, nWaveLoopInterval, bLoopArmyCheck, -1);
	}

	public int UtilsWA_SpawnWaveLoop(float nDelay, int nPlayer, List<UnitDataSet> UnitData, List<string> SpawnLocList, List<string> TargetLocList, float nWaveLoopInterval, bool bLoopArmyCheck)
	{
		return UtilsWA_SpawnWaveLoop(nDelay, nPlayer, UnitData, 1, 0.0f, SpawnLocList, TargetLocList, nWaveLoopInterval, bLoopArmyCheck, -1);
	}
	/// <summary>
	/// Conditional looping wave of one group; forwards to the full conditional loop with -1 for the
	/// army.
	/// </summary>
	public int UtilsWA_ConditionalSpawnWaveLoop(float nDelay, int nPlayer, List<UnitDataSet> UnitData, Action<int> ConditionalAction, List<string> SpawnLocList, List<string> TargetLocList, float nWaveLoopInterval, bool bLoopArmyCheck)
	{
		return UtilsWA_ConditionalSpawnWaveLoop(nDelay, nPlayer, UnitData, 1, 0.0f, ConditionalAction, SpawnLocList, TargetLocList, nWaveLoopInterval, bLoopArmyCheck, -1);
	}
	public int UtilsWA_SpawnWaveLoop(float nDelay, int nPlayer, List<UnitDataSet> UnitData, int nGroupCount, float nGroupInterval, List<string> SpawnLocList, List<string> TargetLocList, float nWaveLoopInterval, bool bLoopArmyCheck)
	{
		return UtilsWA_SpawnWaveLoop(nDelay, nPlayer, UnitData, nGroupCount, nGroupInterval, SpawnLocList, TargetLocList, nWaveLoopInterval, bLoopArmyCheck, -1);
	}
	/// <summary>
	/// Spawns nGroupCount groups, staggering their delays and picking each one's spawn location
	/// independently. Example: nDelay 10, nGroupInterval 5, nGroupCount 3 gives delays 10, 15 and
	/// 20. Returns the deploy trigger ID of the last group only; with nGroupCount 0 or less nothing
	/// spawns and 0 is returned.
	/// </summary>
	public int UtilsWA_SpawnWaveLoop(float nDelay, int nPlayer, List<UnitDataSet> UnitData, int nGroupCount, float nGroupInterval, List<string> SpawnLocList, List<string> TargetLocList, float nWaveLoopInterval, bool bLoopArmyCheck, int PredefinedArmyID)
	{
		int SpawnedTriggerID = 0;
		for (int groupIndex = 0; groupIndex < nGroupCount; groupIndex++)
		{
			float groupDelay = nDelay + (nGroupInterval * groupIndex);
			// The index is drawn between 0 and Count - 1, so an empty SpawnLocList leaves no valid
			// index and the list indexer throws.
			int SpawnLocListEntries = SpawnLocList.Count;
			int randSpawnLocIndex = RandInt(0, SpawnLocListEntries - 1);
			string randSpawnLoc = SpawnLocList[randSpawnLocIndex];
			
			// Drop-off arguments are null, so no drop-off trigger is added; the full TargetLocList
			// is the movement route.
			SpawnedTriggerID = Core_SpawnGroup(groupDelay, nPlayer, UnitData, randSpawnLoc, TargetLocList, nWaveLoopInterval, bLoopArmyCheck, false, null, null, null, PredefinedArmyID);
		}
		return SpawnedTriggerID;
	}
	/// <summary>
	/// Same staggering as UtilsWA_SpawnWaveLoop, plus a callback per group.
	/// </summary>
	public int UtilsWA_ConditionalSpawnWaveLoop(float nDelay, int nPlayer, List<UnitDataSet> UnitData, int nGroupCount, float nGroupInterval, Action<int> ConditionalAction, List<string> SpawnLocList, List<string> TargetLocList, float nWaveLoopInterval, bool bLoopArmyCheck, int PredefinedArmyID)
	{
		int SpawnedTriggerID = 0;
		for (int groupIndex = 0; groupIndex < nGroupCount; groupIndex++)
		{
			float groupDelay = nDelay + (nGroupInterval * groupIndex);
			int SpawnLocListEntries = SpawnLocList.Count;
			int randSpawnLocIndex = RandInt(0, SpawnLocListEntries - 1);
			string randSpawnLoc = SpawnLocList[randSpawnLocIndex];

			SpawnedTriggerID = Core_SpawnGroup(groupDelay, nPlayer, UnitData, randSpawnLoc, TargetLocList, nWaveLoopInterval, bLoopArmyCheck, false, null, null, null, PredefinedArmyID);
			// ConditionalAction gets each group's deploy trigger ID right after that group's
			// triggers exist and before the next group is set up, so it can attach extra
			// conditions per group; a null action is skipped.
			if (ConditionalAction != null)
			{
				ConditionalAction(SpawnedTriggerID);
			}
		}
		return SpawnedTriggerID;
	}
	/// <summary>
	/// Single-type transport wave: the units become the transport's cargo, not the spawned group.
	/// </summary>
	public int UtilsWA_SpawnTransport(float nDelay, int nPlayer, string strTransportType, string strUnitType, int nUnitsPerGroup, List<string> SpawnLocList, List<string> TargetLocList, List<string> AttackLocList)
	{
		List<UnitDataSet> UnitData = new List<UnitDataSet>();
		UnitData.Add(new UnitDataSet(strUnitType, nUnitsPerGroup));
		return UtilsWA_SpawnTransportLoop(nDelay, nPlayer, strTransportType, UnitData, SpawnLocList, TargetLocList, 0.0f, false, AttackLocList);
	}

	public int UtilsWA_SpawnTransport(float nDelay, int nPlayer, string strTransportType, List<UnitDataSet> UnitData, List<string> SpawnLocList, List<string> TargetLocList, List<string> AttackLocList)
	{
		return UtilsWA_SpawnTransportLoop(nDelay, nPlayer, strTransportType, UnitData, SpawnLocList, TargetLocList, 0.0f, false, AttackLocList);
	}

	public int UtilsWA_SpawnTransportLoop(float nDelay, int nPlayer, string strTransportType, string strUnitType, int nUnitsPerGroup, List<string> SpawnLocList, List<string> TargetLocList, float nWaveLoopInterval, bool bLoopArmyCheck, List<string> AttackLocList)
	{
		List<UnitDataSet> UnitData = new List<UnitDataSet>();
		UnitData.Add(new UnitDataSet(strUnitType, nUnitsPerGroup));
		return UtilsWA_SpawnTransportLoop(nDelay, nPlayer, strTransportType, UnitData, SpawnLocList, TargetLocList, nWaveLoopInterval, bLoopArmyCheck, AttackLocList);
	}

	/// <summary>
	/// Spawns one transport unit carrying UnitData: the transport follows TargetLocList, unloads at
	/// the last entry, and the unloaded units head for a random entry of AttackLocList. Empty
	/// spawn, target or attack lists throw on indexing.
	/// </summary>
	public int UtilsWA_SpawnTransportLoop(float nDelay, int nPlayer, string strTransportType, List<UnitDataSet> UnitData, List<string> SpawnLocList, List<string> TargetLocList, float nWaveLoopInterval, bool bLoopArmyCheck, List<string> AttackLocList)
	{
		List<UnitDataSet> TransportUnitData = new List<UnitDataSet>();
		TransportUnitData.Add(new UnitDataSet(strTransportType, 1));

		int SpawnLocListEntries = SpawnLocList.Count;
		int randSpawnLocIndex = RandInt(0, SpawnLocListEntries - 1);
		string randSpawnLoc = SpawnLocList[randSpawnLocIndex];

		int TargetLocListEntries = TargetLocList.Count;
		// The drop location is always the final route entry, e.g. route ["A","B","C"] drops at
		// "C".
		string strDropLoc = TargetLocList[TargetLocListEntries - 1];

		int AttackLocListEntries = AttackLocList.Count;
		int randAttackLocIndex = RandInt(0, AttackLocListEntries - 1);
		string randAttackLoc = AttackLocList[randAttackLocIndex];

		// Passing all three drop-off values non-null is what makes Core_SpawnGroup add the
		// drop-off trigger; the transport always gets a new army.
		return Core_SpawnGroup(nDelay, nPlayer, TransportUnitData, randSpawnLoc, TargetLocList, nWaveLoopInterval, bLoopArmyCheck, false, UnitData, strDropLoc, randAttackLoc, -1);
	}

	/// <summary>
	/// One patrol group of a single type; delegates to the UnitData overload.
	/// </summary>
	public int UtilsWA_SpawnPatrol(float nDelay, int nPlayer, string strUnitType, int nUnitCount, List<string> SpawnLocList, List<string> PatrolLocList)
	{
		List<UnitDataSet> UnitData = new List<UnitDataSet>();
		UnitData.Add(new UnitDataSet(strUnitType, nUnitCount));
		return UtilsWA_SpawnPatrol(nDelay, nPlayer, UnitData, SpawnLocList, PatrolLocList);
	}
	public int UtilsWA_SpawnPatrol(float nDelay, int nPlayer, string strUnitType, int nUnitCount, int nUnitMaintainCount, List<string> SpawnLocList, List<string> PatrolLocList)
	{
		List<UnitDataSet> UnitData = new List<UnitDataSet>();
		UnitData.Add(new UnitDataSet(strUnitType, nUnitCount, nUnitMaintainCount));
		return UtilsWA_SpawnPatrol(nDelay, nPlayer, UnitData, SpawnLocList, PatrolLocList);
	}
	/// <summary>
	/// Non-looping patrol: interval 0 and bPatrol true send Core_SpawnGroup into its delay-trigger
	/// branch even when nDelay is 0.
	/// </summary>
	public int UtilsWA_SpawnPatrol(float nDelay, int nPlayer, List<UnitDataSet> UnitData, List<string> SpawnLocList, List<string> PatrolLocList)
	{
		int SpawnLocListEntries = SpawnLocList.Count;
		int randSpawnLocIndex = RandInt(0, SpawnLocListEntries - 1);
		string randSpawnLoc = SpawnLocList[randSpawnLocIndex];
		return Core_SpawnGroup(nDelay, nPlayer, UnitData, randSpawnLoc, PatrolLocList, 0.0f, false, true, null, null, null, -1);
	}
	/// <summary>
	/// Conditional patrol without looping: the loop interval is 0, so each group only gets a delay
	/// trigger, though bLoopArmyCheck is still passed as true.
	/// </summary>
	public int UtilsWA_ConditionalSpawnPatrol(float nDelay, int nPlayer, List<UnitDataSet> UnitData, int nGroupCount, float nGroupInterval, Action<int> ConditionalAction, List<string> SpawnLocList, List<string> PatrolLocList)
	{
		return UtilsWA_ConditionalSpawnPatrolLoop(nDelay, nPlayer, UnitData, nGroupCount, nGroupInterval, ConditionalAction, SpawnLocList, PatrolLocList, 0.0f);
	}

	public int UtilsWA_ConditionalSpawnPatrol(float nDelay, int nPlayer, List<UnitDataSet> UnitData, Action<int> ConditionalAction, List<string> SpawnLocList, List<string> PatrolLocList)
	{
		return UtilsWA_ConditionalSpawnPatrolLoop(nDelay, nPlayer, UnitData, 1, 0.0f, ConditionalAction, SpawnLocList, PatrolLocList, 0.0f);
	}
	/// <summary>
	/// Looping single-type patrol with a maintain count, one group.
	/// </summary>
	public int UtilsWA_SpawnPatrolLoop(float nDelay, int nPlayer, string strUnitType, int nUnitCount, int nUnitMaintainCount, List<string> SpawnLocList, List<string> PatrolLocList, float WaveLoopInterval)
	{
		List<UnitDataSet> UnitData = new List<UnitDataSet>();
		UnitData.Add(new UnitDataSet(strUnitType, nUnitCount, nUnitMaintainCount));
		return UtilsWA_SpawnPatrolLoop(nDelay, nPlayer, UnitData, SpawnLocList, PatrolLocList, WaveLoopInterval);
	}

	/// <summary>
	/// Patrol groups always pass bLoopArmyCheck and bPatrol as true; a WaveLoopInterval above 0
	/// adds a loop trigger per group, otherwise only a delay trigger. ConditionalAction sees each
	/// group's deploy trigger ID as in the wave version.
	/// </summary>
	public int UtilsWA_ConditionalSpawnPatrolLoop(float nDelay, int nPlayer, List<UnitDataSet> UnitData, int nGroupCount, float nGroupInterval, Action<int> ConditionalAction, List<string> SpawnLocList, List<string> PatrolLocList, float WaveLoopInterval)
	{
		int SpawnedTriggerID = 0;
		for (int groupIndex = 0; groupIndex < nGroupCount; groupIndex++)
		{
			float groupDelay = nDelay + (nGroupInterval * groupIndex);
			int SpawnLocListEntries = SpawnLocList.Count;
			int randSpawnLocIndex = RandInt(0, SpawnLocListEntries - 1);
			string randSpawnLoc = SpawnLocList[randSpawnLocIndex];
			
			SpawnedTriggerID = Core_SpawnGroup(groupDelay, nPlayer, UnitData, randSpawnLoc, PatrolLocList, WaveLoopInterval, true, true, null, null, null, -1);
			if (ConditionalAction != null)
			{
				ConditionalAction(SpawnedTriggerID);
			}
		}
		return SpawnedTriggerID;
	}
	/// <summary>
	/// One-group looping patrol that forwards to the eight-argument overload.
	/// </summary>
	public int UtilsWA_SpawnPatrolLoop(float nDelay, int nPlayer, List<UnitDataSet> UnitData, List<string> SpawnLocList, List<string> PatrolLocList, float WaveLoopInterval)
	{
		return UtilsWA_SpawnPatrolLoop(nDelay, nPlayer, UnitData, 1, 0.0f, SpawnLocList, PatrolLocList, WaveLoopInterval);
	}

	/// <summary>
	/// Same as the conditional patrol loop without the callback; returns the last group's deploy
	/// trigger ID, or 0 when nGroupCount is 0 or less.
	/// </summary>
	public int UtilsWA_SpawnPatrolLoop(float nDelay, int nPlayer, List<UnitDataSet> UnitData, int nGroupCount, float nGroupInterval, List<string> SpawnLocList, List<string> PatrolLocList, float WaveLoopInterval)
	{
		int SpawnedTriggerID = 0;
		for (int groupIndex = 0; groupIndex < nGroupCount; groupIndex++)
		{
			float groupDelay = nDelay + (nGroupInterval * groupIndex);
			int SpawnLocListEntries = SpawnLocList.Count;
			int randSpawnLocIndex = RandInt(0, SpawnLocListEntries - 1);
			string randSpawnLoc = SpawnLocList[randSpawnLocIndex];
			
			SpawnedTriggerID = Core_SpawnGroup(groupDelay, nPlayer, UnitData, randSpawnLoc, PatrolLocList, WaveLoopInterval, true, true, null, null, null, -1);
		}
		return SpawnedTriggerID;
	}
	
	/// <summary>
	/// Builds the trigger chain for one group and returns its deploy trigger ID. The movement
	/// trigger is given the deploy trigger ID, and the drop-off trigger is given the movement
	/// trigger ID. Every trigger and army name in one call shares the current m_CurrentGroupIndex,
	/// which only advances at the end.
	/// </summary>
	private int Core_SpawnGroup(float nDelay, int nPlayer, List<UnitDataSet> UnitData, string strSpawnLoc, List<string> TargetLocList, float nWaveLoopInterval, bool bLoopArmyCheck, bool bPatrol, List<UnitDataSet> DropOffUnitData, string strDropLoc, string strAttackLoc, int PredefinedArmyID)
	{
		// Called at the start of each group, before any trigger is added.
		UtilsAH_InitAttackManagement();

		int SpawningArmy = PredefinedArmyID;
		// Negative IDs mean create a new army; its name carries the group index, e.g. group 4
		// gives "Enemy_SpawnedUnits_4".
		if (SpawningArmy < 0)
		{
			SpawningArmy = CreateArmy(nPlayer, string.Concat("Enemy_SpawnedUnits_", m_CurrentGroupIndex));
		}

		int TriggerID_Deploy = UtilsAH_AddTrigger_DEPLOY2(SpawningArmy, nPlayer, UnitData, strSpawnLoc, m_CurrentGroupIndex);
		// The order of branches matters: a patrol with no loop interval takes the first branch
		// regardless of delay, so the timer branch is reached only by non-looping, non-patrol
		// groups.
		if (bPatrol && nWaveLoopInterval <= 0.0f)
		{
			// No routine movement required, but delayed setup required
			UtilsAH_AddTrigger_DELAY(nDelay, TriggerID_Deploy, m_CurrentGroupIndex);
		}
		else if (nWaveLoopInterval > 0.0f)
		{
			// Routine movement required
			UtilsAH_AddTrigger_DELAY(nDelay, TriggerID_Deploy, m_CurrentGroupIndex);
			UtilsAH_AddTrigger_LOOP(nWaveLoopInterval, TriggerID_Deploy, m_CurrentGroupIndex, SpawningArmy, nPlayer, bLoopArmyCheck);
		}
		else if (nDelay > 0.0f)
		{
			// Switching first makes the timer condition go onto the deploy trigger rather than
			// whichever trigger was current before.
			SwitchToTrigger(TriggerID_Deploy);
			TriggerCondition_Timer(nDelay);
		}
		bool bDoDropOff = false;
		// Drop-off needs all three values; only the transport path supplies them, so waves and
		// patrols never take this branch.
		if (DropOffUnitData != null && strDropLoc != null && strAttackLoc != null)
		{
			bDoDropOff = true;
		}
		int TriggerID_Movement = UtilsAH_AddTrigger_MOVEMENT(SpawningArmy, nPlayer, TargetLocList, bPatrol, TriggerID_Deploy, m_CurrentGroupIndex, strSpawnLoc, bDoDropOff);

		if (bDoDropOff)
		{
			// Dropped units get their own army, separate from the transport's, named with the same
			// group index.
			int NewArmyID = CreateArmy(nPlayer, string.Concat("Enemy_DropOffUnits_", m_CurrentGroupIndex));
			UtilsAH_AddTrigger_DROPOFF(SpawningArmy, NewArmyID, nPlayer, DropOffUnitData, strDropLoc, strAttackLoc, TriggerID_Movement, m_CurrentGroupIndex);
		}
		// Advanced only after every trigger for this group is added, so the next call gets fresh
		// names and indexes.
		++m_CurrentGroupIndex;
		return TriggerID_Deploy;
	}

	/// <summary>
	/// Runs lighting first, then enemy team setup, then guardian changes, in that order.
	/// </summary>
	void CommonMapSetup(bool bIsRepeat, bool bIsElite, bool bIsLegendary)
	{
		// When "UseDayNigthCycle" is true, the day/night cycle replaces static lighting entirely.
		if (VariableGet("UseDayNigthCycle", false))
		{
			SetDayNightCycle(bIsRepeat);
		} else {
			SetMapLighting(bIsRepeat);
		}

		string teamsString = VariableGet("EnemyTeamID", string.Empty);
		// Any failure while parsing or setting up falls into the catch, which sets up team index 1
		// as a fallback. An empty or missing EnemyTeamID throws on purpose to reach that same
		// fallback.
		try
		{
			if(!string.IsNullOrEmpty(teamsString))
			{
				string[] teams = teamsString.Split(','); 
				if(teams.Length > 0)
				{
					// EnemyTeamID is a comma-separated list of 1-based team numbers, converted
					// here to 0-based indexes. Example: "1,3" sets up teams 0 and 2. Every entry
					// is converted first, so a non-numeric one leaves only the fallback set up.
					int[] teamIndexes = Array.ConvertAll(teams, team => Convert.ToInt32(team)-1);
					foreach(int teamIndex in teamIndexes)
					{
						SetupAiEnemy(bIsRepeat, bIsElite, bIsLegendary, teamIndex);
					}
				}
				else
				{
					throw new Exception("Invalid EnemyTeamID");
				}
			}
			else
			{
				throw new Exception("Invalid EnemyTeamID");
			}
		}
		catch (Exception)
		{
			Info("There wasn't a vaild EnemyTeamID");
			// The fallback passes 1 straight through as the team index, without the minus-one step
			// applied to parsed entries.
			SetupAiEnemy(bIsRepeat, bIsElite, bIsLegendary, 1);
		}

		ModifyGuardians(bIsLegendary);
	}

	/// <summary>
	/// Handicaps for the enemy team: DPS handlers and a market manager always, extra boosts only on
	/// repeat runs.
	/// </summary>
	void SetupAiEnemy(bool bIsRepeat, bool bIsElite, bool bIsLegendary, int teamId)
	{
		AddDPSHandlers(bIsRepeat, bIsElite, bIsLegendary, teamId);
		AddMarketManager(bIsRepeat, bIsLegendary, teamId);

		if (bIsRepeat)
		{
			AddSpecialEnemyBoosts(bIsElite, bIsLegendary, teamId);
		}
	}

	/// <summary>
	/// Changes stats for player 0's listed unit types. The legendary mode touches only one type;
	/// other modes touch the four others.
	/// </summary>
	void ModifyGuardians(bool bIsLegendary)
	{
		if(bIsLegendary)
		{
			UtilsCT_ModifyUnitHealth(0, "Nugget_Npc_RaiderChief", 1200.0f, 0.0f);
			UtilsCT_ModifyUnitMeleeDPS(0, "Nugget_Npc_RaiderChief", 2.0f, 1.0f, 1.0f, 1.0f);
		} else {
			UtilsCT_ModifyUnitHealth(0, "Nugget_Npc_Hippikon", 2500.0f, 0.0f);
			UtilsCT_ModifyUnitMeleeDPS(0, "Nugget_Npc_Hippikon", 2.0f, 2.0f, 2.0f, 1.0f);
			UtilsCT_ModifyUnitHealth(0, "Nugget_Npc_GuardWolf", 800.0f, 0.0f);
			UtilsCT_ModifyUnitMeleeDPS(0, "Nugget_Npc_GuardWolf", 2.0f, 2.0f, 2.0f, 1.0f);
			UtilsCT_ModifyUnitHealth(0, "Nugget_Npc_BanditArcher", 800.0f, 0.0f);
			UtilsCT_ModifyUnitMeleeDPS(0, "Nugget_Npc_BanditArcher", 2.0f, 2.0f, 2.0f, 1.0f);
			UtilsCT_ModifyUnitHealth(0, "Nugget_Npc_BadariSlinger", 800.0f, 0.0f);
			UtilsCT_ModifyUnitMeleeDPS(0, "Nugget_Npc_BadariSlinger", 2.0f, 2.0f, 2.0f, 1.0f);
		}
	}

	/// <summary>
	/// A non-empty "lighting" variable is applied as-is in every mode. When it is empty, only
	/// repeat runs pick a random set; first runs set no lighting here.
	/// </summary>
	void SetMapLighting(bool bIsRepeat)
	{
		string LightSetName = VariableGet("lighting", "");
		if(string.IsNullOrEmpty(LightSetName))
		{
			if (bIsRepeat)
			{
				// RandInt(1, 4) selects one of the four named sets; any other value lands in
				// default.
				int RandLight = RandInt(1, 4);
				switch (RandLight)
				{
				case 1:
					// The region check ignores case, so "minoan crete" also selects
					// "MinoanMorning".
					LightSetName = string.Compare(region, "Minoan Crete", StringComparison.OrdinalIgnoreCase) == 0 ? "MinoanMorning" : "Morning";
					break;
				case 2:
					LightSetName = "Noon";
					break;
				case 3:
					LightSetName = "Afternoon";
					break;
				case 4:
					LightSetName = "Evening";
					break;
				default:
					LightSetName = "INVALID";
					break;
				}
				Info("SetMapLighting: Random: LightSet:["+LightSetName+"]");
				SetLightingSet(LightSetName);
			}
		}
		else
		{
			Info("SetMapLighting: NonRandom: LightSet:["+LightSetName+"]");
			SetLightingSet(LightSetName);
		}
	}

	/// <summary>
	/// First runs always start the cycle at time-of-day 1; repeat runs start at a random one from 1
	/// to 4. The remaining three values are passed unchanged.
	/// </summary>
	void SetDayNightCycle(bool bIsRepeat)
	{
		int Tod = (bIsRepeat)? RandInt(1, 4) : 1;
		Info("SetDayNigthCycle: StartingTod:["+Tod+"]");
		UtilsCT_StartDayNightCycle(Tod, 120.0f, 230.0f, 350.0f);
	}

	/// <summary>
	/// Only the fourth argument changes with mode: 350 normal, 500 repeat, 800 legendary. Legendary
	/// is checked first, so it wins when both flags are set.
	/// </summary>
	void AddMarketManager(bool bIsRepeat, bool bIsLegendary, int nTeam)
	{
		if(bIsLegendary)
		{
			UtilsEC_AddMarketManager(nTeam,1500,1000,-1000,800,20.0f);
		}
		else if(bIsRepeat)
		{
			UtilsEC_AddMarketManager(nTeam,1500,1000,-1000,500,20.0f);
		}
		else
		{
			UtilsEC_AddMarketManager(nTeam, 1500, 1000, -1000, 350, 20.0f);
		}
	}

	/// <summary>
	/// For each AI player on nTeam, lowers its melee and ranged military DPS and adds pop-check
	/// toggles against each human player. EnemyID starts at 1, so player 0 is never treated as an
	/// enemy, while PlayerID starts at 0 and includes it.
	/// </summary>
	void AddDPSHandlers(bool bIsRepeat, bool bIsElite, bool bIsLegendary, int nTeam)
	{
		for (int EnemyID=1; EnemyID < cNumberPlayers; ++EnemyID)
		{
			if(GetPlayerTeam(EnemyID) == nTeam && !IsPlayerHuman(EnemyID))
			{
				Info("SetEnemyDPSHandlers: player:["+EnemyID+"] team: ["+nTeam+"]");
				// The unit lists are fetched once per enemy and reused for every human player
				// inside.
				List<string> MeleeMilitaryList = UtilsCH_GetMilitaryByAttackType(EnemyID, UnitAttackInfo.Melee);
				List<string> RangedMilitaryList = UtilsCH_GetMilitaryByAttackType(EnemyID, UnitAttackInfo.Ranged);

				// Both the DPS change and the toggles sit inside the human loop, so they run once
				// per human player; with two humans each call is made twice.
				for (int PlayerID=0; PlayerID < cNumberPlayers; ++PlayerID)
				{
					if (IsPlayerHuman(PlayerID))
					{
						// Mode precedence is legendary, then repeat, then normal. The elite flag
						// matters only in the repeat branch.
						if(bIsLegendary)
						{
							UtilsCT_ModifyUnitDPS(EnemyID, MeleeMilitaryList, -0.2f, -0.2f, -0.2f, -0.2f, true);
							UtilsCT_ModifyUnitDPS(EnemyID, RangedMilitaryList, -0.2f, -0.2f, -0.2f, -0.2f, false);
							// Legendary adds seven toggles per attack type with fifth arguments 30
							// to 180. The true/false last argument separates the melee calls from
							// the ranged calls throughout.
							UtilsCT_SetDPSPopCheckToggle(0.1f, MeleeMilitaryList, EnemyID, PlayerID, 30, true);
							UtilsCT_SetDPSPopCheckToggle(0.1f, MeleeMilitaryList, EnemyID, PlayerID, 40, true);
							UtilsCT_SetDPSPopCheckToggle(0.1f, MeleeMilitaryList, EnemyID, PlayerID, 50, true);
							UtilsCT_SetDPSPopCheckToggle(0.2f, MeleeMilitaryList, EnemyID, PlayerID, 80, true);
							UtilsCT_SetDPSPopCheckToggle(0.2f, MeleeMilitaryList, EnemyID, PlayerID, 120, true);
							UtilsCT_SetDPSPopCheckToggle(0.2f, MeleeMilitaryList, EnemyID, PlayerID, 160, true);
							UtilsCT_SetDPSPopCheckToggle(0.2f, MeleeMilitaryList, EnemyID, PlayerID, 180, true);
							UtilsCT_SetDPSPopCheckToggle(0.1f, RangedMilitaryList, EnemyID, PlayerID, 30, false);
							UtilsCT_SetDPSPopCheckToggle(0.1f, RangedMilitaryList, EnemyID, PlayerID, 40, false);
							UtilsCT_SetDPSPopCheckToggle(0.1f, RangedMilitaryList, EnemyID, PlayerID, 50, false);
							UtilsCT_SetDPSPopCheckToggle(0.2f, RangedMilitaryList, EnemyID, PlayerID, 80, false);
							UtilsCT_SetDPSPopCheckToggle(0.2f, RangedMilitaryList, EnemyID, PlayerID, 120, false);
							UtilsCT_SetDPSPopCheckToggle(0.2f, RangedMilitaryList, EnemyID, PlayerID, 160, false);
							UtilsCT_SetDPSPopCheckToggle(0.2f, RangedMilitaryList, EnemyID, PlayerID, 180, false);
						}
						else if(bIsRepeat)
						{
							// Repeat runs use -0.2, or -0.5 when elite, for all four DPS values of
							// both lists.
							float SoftenAmount = -0.2f;
							if(bIsElite)
							{
								SoftenAmount = -0.5f;
							}
							UtilsCT_ModifyUnitDPS(EnemyID, MeleeMilitaryList, SoftenAmount, SoftenAmount, SoftenAmount, SoftenAmount, true);
							UtilsCT_ModifyUnitDPS(EnemyID, RangedMilitaryList, SoftenAmount, SoftenAmount, SoftenAmount, SoftenAmount, false);
							// Repeat adds six toggles per attack type, fifth arguments 30, 40, 50,
							// 80, 120 and 160.
							UtilsCT_SetDPSPopCheckToggle(0.1f, MeleeMilitaryList, EnemyID, PlayerID, 30, true);
							UtilsCT_SetDPSPopCheckToggle(0.05f, MeleeMilitaryList, EnemyID, PlayerID, 40, true);
							UtilsCT_SetDPSPopCheckToggle(0.05f, MeleeMilitaryList, EnemyID, PlayerID, 50, true);
							UtilsCT_SetDPSPopCheckToggle(0.1f, RangedMilitaryList, EnemyID, PlayerID, 30, false);
							UtilsCT_SetDPSPopCheckToggle(0.05f, RangedMilitaryList, EnemyID, PlayerID, 40, false);
							UtilsCT_SetDPSPopCheckToggle(0.05f, RangedMilitaryList, EnemyID, PlayerID, 50, false);
							UtilsCT_SetDPSPopCheckToggle(0.1f, MeleeMilitaryList, EnemyID, PlayerID, 80, true);
							UtilsCT_SetDPSPopCheckToggle(0.1f, MeleeMilitaryList, EnemyID, PlayerID, 120, true);
							UtilsCT_SetDPSPopCheckToggle(0.1f, MeleeMilitaryList, EnemyID, PlayerID, 160, true);
							UtilsCT_SetDPSPopCheckToggle(0.1f, RangedMilitaryList, EnemyID, PlayerID, 80, false);
							UtilsCT_SetDPSPopCheckToggle(0.1f, RangedMilitaryList, EnemyID, PlayerID, 120, false);
							UtilsCT_SetDPSPopCheckToggle(0.1f, RangedMilitaryList, EnemyID, PlayerID, 160, false);
						}
						else
						{
							// Normal mode uses -0.3 and four toggles per attack type, fifth
							// arguments 40 to 70.
							UtilsCT_ModifyUnitDPS(EnemyID, MeleeMilitaryList, -0.3f, -0.3f, -0.3f, -0.3f, true);
							UtilsCT_ModifyUnitDPS(EnemyID, RangedMilitaryList, -0.3f, -0.3f, -0.3f, -0.3f, false);
							UtilsCT_SetDPSPopCheckToggle(0.1f, MeleeMilitaryList, EnemyID, PlayerID, 40, true);
							UtilsCT_SetDPSPopCheckToggle(0.05f, MeleeMilitaryList, EnemyID, PlayerID, 50, true);
							UtilsCT_SetDPSPopCheckToggle(0.05f, MeleeMilitaryList, EnemyID, PlayerID, 60, true);
							UtilsCT_SetDPSPopCheckToggle(0.1f, MeleeMilitaryList, EnemyID, PlayerID, 70, true);
							UtilsCT_SetDPSPopCheckToggle(0.1f, RangedMilitaryList, EnemyID, PlayerID, 40, false);
							UtilsCT_SetDPSPopCheckToggle(0.05f, RangedMilitaryList, EnemyID, PlayerID, 50, false);
							UtilsCT_SetDPSPopCheckToggle(0.05f, RangedMilitaryList, EnemyID, PlayerID, 60, false);
							UtilsCT_SetDPSPopCheckToggle(0.1f, RangedMilitaryList, EnemyID, PlayerID, 70, false);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Forwards to the four-argument overload with its last argument set to true.
	/// </summary>
	void AddSpecialEnemyBoosts(bool bIsElite, bool bIsLegendary, int nTeam)
	{
		AddSpecialEnemyBoosts(bIsElite, bIsLegendary, nTeam, true);
	}
}
