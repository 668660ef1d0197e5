/*
 * Builds, once per type, per-civ tables of military units, the building that trains each
 * FactorySubType, tower and wall techs by age, and age techs, all indexed by a civ's position in
 * m_CivNameArray. Every lookup turns a player's civ name into that index with Array.IndexOf or
 * LastIndexOf, then puts the civ's entry of m_CivPrefixArray in front of the stored unit or
 * building name. Most helpers that change a player create a trigger and then add effects, which go
 * onto that newly created trigger. Core_GetCivUnitBySubType picks a random unit of a subtype
 * within an age range and widens the range step by step when nothing matches.
 */
using System;
using System.Collections.Generic;

public partial class RMScript : RandomMap
{
	/// <summary>Each civ at its index in m_CivNameArray.</summary>
	public enum CivType : int
	{
		GRK = 0,
		CELT = 2,
	}

	static RMScript()
	{
		// The name and prefix arrays are parallel: index 2 is "Celtic" with "Ce_". CivType's
		// values and the order of every table below must keep this order.
		m_CivNameArray = new string[] { "Greek", "Egyptian", "Celtic", "Persian", "Babylonian", "Norse" };
		m_CivPrefixArray = new string[] { "Gr_", "Eg_", "Ce_", "Pe_", "Ba_", "No_" };
		// Per civ, every subtype that GetRandomUnit asks of it has a unit.
		m_MILITARY_UNITS = new List<UnitTechInfo>[]
		{
			new List<UnitTechInfo>
			{
				// This first list is index 0, Greek. The lists follow m_CivNameArray order, and a
				// civ can only be given units that appear in its own list.
				new UnitTechInfo("Inf_Spearman", -1, 1, FactorySubType.INF01, false, UnitClassType.Infantry, UnitRoleType.AntiCavalry, UnitAttackInfo.Melee),
				new UnitTechInfo("Inf_Swordsman", -1, 3, FactorySubType.INF01, false, UnitClassType.Infantry, UnitRoleType.Basic, UnitAttackInfo.Melee),
				new UnitTechInfo("Arc_Archer", -1, 1, FactorySubType.ARC01, false, UnitClassType.Archery, UnitRoleType.Ranged, UnitAttackInfo.Ranged),
				new UnitTechInfo("Arc_Slinger", -1, 3, FactorySubType.ARC01, false, UnitClassType.Archery, UnitRoleType.AntiArchery, UnitAttackInfo.Ranged),
				new UnitTechInfo("Cav_Horseman", -1, 2, FactorySubType.CAV01, false, UnitClassType.Cavalry, UnitRoleType.AntiArchery, UnitAttackInfo.Melee),
				new UnitTechInfo("Sie_Ram", -1, 3, FactorySubType.SIE01, false, UnitClassType.Siege, UnitRoleType.Ram, UnitAttackInfo.Melee),
				new UnitTechInfo("Sie_Catapult", -1, 4, FactorySubType.SIE01, false, UnitClassType.Siege, UnitRoleType.RangedSiege, UnitAttackInfo.Ranged),
				new UnitTechInfo("Sie_BoltThrower", -1, 4, FactorySubType.PALI, false, UnitClassType.Siege, UnitRoleType.RangedSiege, UnitAttackInfo.Ranged),
			},
			new List<UnitTechInfo>
			{
				new UnitTechInfo("Inf_Spearman", -1, 1, FactorySubType.INF01, false, UnitClassType.Infantry, UnitRoleType.AntiCavalry, UnitAttackInfo.Melee),
				new UnitTechInfo("Inf_Axeman", -1, 2, FactorySubType.INF01, false, UnitClassType.Infantry, UnitRoleType.Basic, UnitAttackInfo.Melee),
				new UnitTechInfo("Arc_Slinger", -1, 1, FactorySubType.ARC01, false, UnitClassType.Archery, UnitRoleType.AntiArchery, UnitAttackInfo.Ranged),
				new UnitTechInfo("Cav_Camel", -1, 2, FactorySubType.CAV01, false, UnitClassType.Cavalry, UnitRoleType.AntiCavalry, UnitAttackInfo.Melee),
				new UnitTechInfo("Cav_Chariot", -1, 3, FactorySubType.CAV01, false, UnitClassType.Cavalry, UnitRoleType.Ranged, UnitAttackInfo.Ranged),
				new UnitTechInfo("Inf_Guardian", -1, 3, FactorySubType.FORT, false, UnitClassType.Infantry, UnitRoleType.Heavy, UnitAttackInfo.Melee),
				new UnitTechInfo("Arc_Marksman", -1, 4, FactorySubType.FORT, false, UnitClassType.Archery, UnitRoleType.Heavy, UnitAttackInfo.Ranged),
				new UnitTechInfo("Spc_Priest", -1, 3, FactorySubType.SPC02, false, UnitClassType.Priest, UnitRoleType.Ranged, UnitAttackInfo.Ranged),
				new UnitTechInfo("Sie_Ram", -1, 3, FactorySubType.SIE01, false, UnitClassType.Siege, UnitRoleType.Ram, UnitAttackInfo.Melee),
				new UnitTechInfo("Sie_Catapult", -1, 4, FactorySubType.SIE01, false, UnitClassType.Siege, UnitRoleType.RangedSiege, UnitAttackInfo.Ranged),
				new UnitTechInfo("Sie_BoltThrower", -1, 4, FactorySubType.PALI, false, UnitClassType.Siege, UnitRoleType.RangedSiege, UnitAttackInfo.Ranged),
			},
			new List<UnitTechInfo>
			{
				new UnitTechInfo("Inf_Warrior", -1, 1, FactorySubType.INF01, false, UnitClassType.Infantry, UnitRoleType.Basic, UnitAttackInfo.Melee),
				new UnitTechInfo("Inf_Champion", -1, 3, FactorySubType.INF01, false, UnitClassType.Infantry, UnitRoleType.Heavy, UnitAttackInfo.Melee),
				new UnitTechInfo("Arc_Slinger", -1, 1, FactorySubType.ARC01, false, UnitClassType.Archery, UnitRoleType.AntiArchery, UnitAttackInfo.Ranged),
				new UnitTechInfo("Spc_Druid", -1, 2, FactorySubType.SPC01, false, UnitClassType.Priest, UnitRoleType.Ranged, UnitAttackInfo.Ranged),
				new UnitTechInfo("Cav_Rider", -1, 2, FactorySubType.CAV01, false, UnitClassType.Cavalry, UnitRoleType.Basic, UnitAttackInfo.Melee),
				new UnitTechInfo("Cav_Chariot", -1, 4, FactorySubType.CAV01, false, UnitClassType.Cavalry, UnitRoleType.Heavy, UnitAttackInfo.Melee),
				new UnitTechInfo("Sie_Ram", -1, 3, FactorySubType.SIE01, false, UnitClassType.Siege, UnitRoleType.Ram, UnitAttackInfo.Melee),
				new UnitTechInfo("Sie_BoltThrower", -1, 4, FactorySubType.PALI, false, UnitClassType.Siege, UnitRoleType.RangedSiege, UnitAttackInfo.Ranged),
			},
			new List<UnitTechInfo>
			{
				new UnitTechInfo("Inf_Spearman", -1, 1, FactorySubType.INF01, false, UnitClassType.Infantry, UnitRoleType.AntiCavalry, UnitAttackInfo.Melee),
				new UnitTechInfo("Inf_Immortal", -1, 3, FactorySubType.INF02, false, UnitClassType.Infantry, UnitRoleType.Heavy, UnitAttackInfo.Melee),
				new UnitTechInfo("Arc_Archer", -1, 1, FactorySubType.ARC01, false, UnitClassType.Archery, UnitRoleType.Ranged, UnitAttackInfo.Ranged),
				new UnitTechInfo("Arc_Longbow", -1, 3, FactorySubType.ARC01, false, UnitClassType.Archery, UnitRoleType.Heavy, UnitAttackInfo.Ranged),
				new UnitTechInfo("Cav_Horseman", -1, 2, FactorySubType.CAV01, false, UnitClassType.Cavalry, UnitRoleType.AntiArchery, UnitAttackInfo.Melee),
				new UnitTechInfo("Cav_Cataphract", -1, 4, FactorySubType.CAV01, false, UnitClassType.Cavalry, UnitRoleType.Heavy, UnitAttackInfo.Melee),
				new UnitTechInfo("Sie_Ram", -1, 3, FactorySubType.SIE01, false, UnitClassType.Siege, UnitRoleType.Ram, UnitAttackInfo.Melee),
				new UnitTechInfo("Sie_Catapult", -1, 4, FactorySubType.SIE01, false, UnitClassType.Siege, UnitRoleType.RangedSiege, UnitAttackInfo.Ranged),
				new UnitTechInfo("Sie_BoltThrower", -1, 4, FactorySubType.PALI, false, UnitClassType.Siege, UnitRoleType.RangedSiege, UnitAttackInfo.Ranged),
			},
			new List<UnitTechInfo>
			{
				new UnitTechInfo("Inf_Spearman", -1, 1, FactorySubType.INF01, false, UnitClassType.Infantry, UnitRoleType.AntiCavalry, UnitAttackInfo.Melee),
				new UnitTechInfo("Inf_Axeman", -1, 4, FactorySubType.INF01, false, UnitClassType.Infantry, UnitRoleType.Heavy, UnitAttackInfo.Melee),
				new UnitTechInfo("Arc_Archer", -1, 1, FactorySubType.ARC01, false, UnitClassType.Archery, UnitRoleType.Ranged, UnitAttackInfo.Ranged),
				new UnitTechInfo("Cav_Chariot", -1, 2, FactorySubType.CAV01, false, UnitClassType.Cavalry, UnitRoleType.Ranged, UnitAttackInfo.Ranged),
				new UnitTechInfo("Cav_Lancer", -1, 4, FactorySubType.CAV01, false, UnitClassType.Cavalry, UnitRoleType.Heavy, UnitAttackInfo.Melee),
				new UnitTechInfo("Sie_Ram", -1, 3, FactorySubType.SIE01, false, UnitClassType.Siege, UnitRoleType.Ram, UnitAttackInfo.Melee),
				new UnitTechInfo("Sie_BoltThrower", -1, 4, FactorySubType.PALI, false, UnitClassType.Siege, UnitRoleType.RangedSiege, UnitAttackInfo.Ranged),
			},
			new List<UnitTechInfo>
			{
				new UnitTechInfo("Inf_Warrior", -1, 1, FactorySubType.INF01, false, UnitClassType.Infantry, UnitRoleType.Basic, UnitAttackInfo.Melee),
				new UnitTechInfo("Inf_Berserker", -1, 4, FactorySubType.INF01, false, UnitClassType.Infantry, UnitRoleType.Heavy, UnitAttackInfo.Melee),
				new UnitTechInfo("Arc_Thrower", -1, 2, FactorySubType.ARC01, false, UnitClassType.Archery, UnitRoleType.Ranged, UnitAttackInfo.Ranged),
				new UnitTechInfo("Cav_Raider", -1, 2, FactorySubType.CAV01, false, UnitClassType.Cavalry, UnitRoleType.Basic, UnitAttackInfo.Melee),
				new UnitTechInfo("Cav_Scout", -1, 1, FactorySubType.CAV02, false, UnitClassType.Cavalry, UnitRoleType.AntiArchery, UnitAttackInfo.Melee),
				new UnitTechInfo("Sie_Ram", -1, 3, FactorySubType.SIE01, false, UnitClassType.Siege, UnitRoleType.Ram, UnitAttackInfo.Melee),
				new UnitTechInfo("Sie_BoltThrower", -1, 4, FactorySubType.PALI, false, UnitClassType.Siege, UnitRoleType.RangedSiege, UnitAttackInfo.Ranged),
			},
		};
		// The building that trains each FactorySubType, at its index.
		string[] factories = { "Bldg_Barracks", "Bldg_Barracks", "Bldg_ArcheryRange", "Bldg_ArcheryRange", "Bldg_Stable", "Bldg_Stable",
			"Bldg_Dock", "Bldg_SiegeWorks", "Bldg_Temple", "Bldg_Temple", "Bldg_Temple", "Bldg_TownCenter", "Bldg_Fortress", "Bldg_Palace" };
		// These three tables are sized from the civ count, so each index that m_CivNameArray
		// yields has an entry in them.
		m_MILITARY_FACTORIES = new List<FactoryTechInfo>[m_CivNameArray.Length];
		m_MISC_TECH = new List<MiscTechInfo>[m_CivNameArray.Length];
		m_MILESTONE_TECH = new List<MilestoneTechInfo>[m_CivNameArray.Length];
		for (int civ = 0; civ < m_CivNameArray.Length; civ++)
		{
			m_MILITARY_FACTORIES[civ] = new List<FactoryTechInfo>();
			// The index into factories is the FactorySubType's numeric value.
			// Core_GetCivUnitBySubType relies on this when it reads
			// m_MILITARY_FACTORIES[civ][(int)subType].
			for (int subType = 0; subType < factories.Length; subType++)
			{
				// A factory's own subtype and its production subtype are the same value, so
				// looking up a subtype's production type gives that subtype back.
				m_MILITARY_FACTORIES[civ].Add(new FactoryTechInfo(factories[subType], 1, (FactorySubType)subType, (FactorySubType)subType));
			}
			// The tower and wall techs of ages 1 to 4; the Celts build their own walls.
			int[] towers = { 53, 54, 268, 302 };
			// Only CivType.CELT, index 2, gets the 1502 to 1505 wall techs. Every other civ gets
			// 57 to 60.
			int[] walls = civ == (int)CivType.CELT ? new int[] { 1502, 1503, 1504, 1505 } : new int[] { 57, 58, 59, 60 };
			m_MISC_TECH[civ] = new List<MiscTechInfo>();
			m_MILESTONE_TECH[civ] = new List<MilestoneTechInfo>();
			// Each civ gets eight misc techs, one tower and one wall for each age from 1 to 4,
			// plus four age techs.
			for (int age = 1; age <= 4; age++)
			{
				m_MISC_TECH[civ].Add(new MiscTechInfo("Bldg_GuardTower", towers[age - 1], age, MiscTechType.TechTOW, false));
				m_MISC_TECH[civ].Add(new MiscTechInfo("Bldg_Wall", walls[age - 1], age, MiscTechType.TechWAL, false));
				// The age tech ID is 1000 + 10 × civ index + age. For example, Celtic (index 2)
				// age 3 gives 1023.
				m_MILESTONE_TECH[civ].Add(new MilestoneTechInfo("Age" + age, 1000 + 10 * civ + age));
			}
		}
	}

	private bool UtilsCH_IsCivMatching(int playerId, CivType civ)
	{
		// A civ name that is not in the array gives -1, which matches neither GRK (0) nor CELT
		// (2), so the result is false.
		return Array.IndexOf(m_CivNameArray, GetPlayerCiv(playerId)) == (int)civ;
	}

	/// <summary>Like Core_GetCivUnitBySubTypeNoAdvisors, advisors included.</summary>
	private string Core_GetCivUnitBySubType(int playerId, FactorySubType subType, int nMinAge, int nMaxAge)
	{
		// Clamps nMinAge into the range 1 to nMaxAge. For example, (0, 3) becomes (1, 3) and (5,
		// 3) becomes (3, 3).
		nMinAge = Math.Min(Math.Max(nMinAge, 1), nMaxAge);
		// LastIndexOf gives -1 for an unknown civ name, and Math.Max turns that into 0, so such a
		// player gets the Greek tables.
		int civ = Math.Max(Array.LastIndexOf(m_CivNameArray, GetPlayerCiv(playerId)), 0);
		FactorySubType unitProductionType = m_MILITARY_FACTORIES[civ][(int)subType].UnitProductionType;
		List<string> list = new List<string>();
		foreach (UnitTechInfo unitTechInfo in m_MILITARY_UNITS[civ])
		{
			// Both age bounds are inclusive. A unit matches when its subtype is the factory's
			// production subtype and its MinAge lies in [nMinAge, nMaxAge].
			if (unitTechInfo.SubType == unitProductionType && unitTechInfo.MinAge >= nMinAge && unitTechInfo.MinAge <= nMaxAge)
			{
				list.Add(m_CivPrefixArray[civ] + unitTechInfo.UnitType);
			}
		}
		if (list.Count > 0)
		{
			// Each matching unit has the same chance, one RandInt draw over the indices 0 to
			// Count-1.
			return list[RandInt(0, list.Count - 1)];
		}
		// When a single age has no match, the search retries one age lower. For example, (3, 3)
		// goes to (2, 2) and then (1, 1), and from there the next branch widens it to (1, 4).
		if (nMinAge == nMaxAge && nMinAge > 1)
		{
			return Core_GetCivUnitBySubType(playerId, subType, nMinAge - 1, nMinAge - 1);
		}
		// Any range narrower than the full 1 to 4 is retried as 1 to 4. That full range has
		// nowhere further to widen, so the recursion ends there.
		if (nMinAge != 1 || nMaxAge != 4)
		{
			return Core_GetCivUnitBySubType(playerId, subType, 1, 4);
		}
		// "INVALID" is returned only when the subtype has no unit at any age for this civ.
		return "INVALID";
	}

	/// <summary>The prefixed names of the civ's military units with that attack.</summary>
	private List<string> UtilsCH_GetMilitaryByAttackType(int playerId, UnitAttackInfo attack)
	{
		// Unlike Core_GetCivUnitBySubType, an unknown civ is not mapped to 0 here. The -1 makes
		// the array index throw IndexOutOfRangeException, and the same holds for the other IndexOf
		// lookups below.
		int civ = Array.IndexOf(m_CivNameArray, GetPlayerCiv(playerId));
		List<string> units = new List<string>();
		foreach (UnitTechInfo unit in m_MILITARY_UNITS[civ])
		{
			if (unit.Attack == attack)
			{
				units.Add(m_CivPrefixArray[civ] + unit.UnitType);
			}
		}
		return units;
	}

	private string UtilsCH_GetFortress(int playerId)
	{
		// For example, a Celtic player gets "Ce_Bldg_Fortress".
		return m_CivPrefixArray[Array.IndexOf(m_CivNameArray, GetPlayerCiv(playerId))] + "Bldg_Fortress";
	}

	private string UtilsCH_GetGuardtower(int playerId)
	{
		return m_CivPrefixArray[Array.IndexOf(m_CivNameArray, GetPlayerCiv(playerId))] + "Bldg_GuardTower";
	}

	private string UtilsCH_GetVillager(int playerId)
	{
		return m_CivPrefixArray[Array.IndexOf(m_CivNameArray, GetPlayerCiv(playerId))] + "Villager";
	}

	/// <summary>The civ's tech of that type and age, or -1 when it has none.</summary>
	private int UtilsCH_GetMiscTechByTypeAndAge(int playerId, MiscTechType type, int age)
	{
		// Returns the first entry with that type and age. The tables hold exactly one tower and
		// one wall tech for each age from 1 to 4.
		foreach (MiscTechInfo tech in m_MISC_TECH[Array.IndexOf(m_CivNameArray, GetPlayerCiv(playerId))])
		{
			if (tech.TechType == type && tech.MinAge == age)
			{
				return tech.TechID;
			}
		}
		return -1;
	}

	private int UtilsCH_GetAgeTechID(int playerId, int age)
	{
		// age must be 1 to 4 because it is used as index age - 1. For example, Norse (index 5) age
		// 2 gives 1052.
		return m_MILESTONE_TECH[Array.IndexOf(m_CivNameArray, GetPlayerCiv(playerId))][age - 1].TechID;
	}

	private void UtilsCH_UpgradeTech(int playerId, TechLevelSet levels, float time)
	{
		// Leaves out the age techs and sets only the misc techs.
		UtilsCH_UpgradeTech(playerId, levels, time, false);
	}

	/// <summary>
	/// At that time, sets active the misc techs up to each level of the set and, with withAge, the
	/// age techs up to PlayerAge.
	/// </summary>
	private void UtilsCH_UpgradeTech(int playerId, TechLevelSet levels, float time, bool withAge)
	{
		// In MiscTechType order.
		int[] level = { levels.TOW_TechLevel, levels.WAL_TechLevel, levels.ECO_TechLevel, levels.ARM_TechLevel, levels.HAL_TechLevel,
			levels.INF_TechLevel, levels.ARC_TechLevel, levels.CAV_TechLevel, levels.NAV_TechLevel, levels.SIE_TechLevel, levels.SPC_TechLevel };
		// The timer condition holds back every effect added below until time has passed. The
		// trigger name includes the player and the time.
		CreateTrigger("UtilsCH_UpgradeTech_P" + playerId + "_" + time, true, true);
		TriggerCondition_Timer(time);
		foreach (MiscTechInfo tech in m_MISC_TECH[Array.IndexOf(m_CivNameArray, GetPlayerCiv(playerId))])
		{
			// level is indexed by the numeric value of MiscTechType, so the array above must keep
			// that enum's order. A tech is set when its age is at or below its type's level: a
			// tower level of 2 sets the age 1 and age 2 tower techs.
			if (tech.MinAge <= level[(int)tech.TechType])
			{
				TriggerEffect_SetTechStatus(playerId, tech.TechID, 2);
			}
		}
		if (withAge)
		{
			// Age techs from 1 up to levels.PlayerAge are set. This means PlayerAge must not
			// exceed 4, the number of age techs per civ.
			for (int age = 1; age <= levels.PlayerAge; age++)
			{
				TriggerEffect_SetTechStatus(playerId, UtilsCH_GetAgeTechID(playerId, age), 2);
			}
		}
	}

	/// <summary>Forbids the player every unit and building of the civ's tables.</summary>
	private void UtilsCH_ForbidAllUnits(int playerId)
	{
		int civ = Array.IndexOf(m_CivNameArray, GetPlayerCiv(playerId));
		// The HashSet removes repeats. Bldg_Barracks appears twice and Bldg_Temple three times
		// among the factories, and each tower and wall building comes once per age, yet each name
		// gets only one effect.
		HashSet<string> names = new HashSet<string>();
		m_MILITARY_UNITS[civ].ForEach(unit => names.Add(unit.UnitType));
		m_MILITARY_FACTORIES[civ].ForEach(factory => names.Add(factory.FactoryType));
		m_MISC_TECH[civ].ForEach(tech => names.Add(tech.BuildingType));
		CreateTrigger("UtilsCH_ForbidAllUnits_P" + playerId, true, true);
		foreach (string name in names)
		{
			// The tables store names without the prefix, so the civ's prefix is added here, giving
			// for example "Gr_Inf_Spearman".
			TriggerEffect_SetUnitAllowed(playerId, m_CivPrefixArray[civ] + name, false);
		}
	}

	private void UtilsCH_EnableUnitTypeBySuffix(int playerId, string suffix)
	{
		// Each suffix gets its own trigger, named after the player and the suffix.
		CreateTrigger("UtilsCH_EnableUnitType_P" + playerId + "_" + suffix, true, true);
		TriggerEffect_SetUnitAllowed(playerId, m_CivPrefixArray[Array.IndexOf(m_CivNameArray, GetPlayerCiv(playerId))] + suffix, true);
	}

	private void UtilsCH_DisableAllCivTech(int playerId)
	{
		int civ = Array.IndexOf(m_CivNameArray, GetPlayerCiv(playerId));
		CreateTrigger("UtilsCH_DisableAllCivTech_P" + playerId, true, true);
		// Both the misc techs and the age techs are set to m_TechStatusInactive, on one trigger
		// for the player.
		m_MISC_TECH[civ].ForEach(tech => TriggerEffect_SetTechStatus(playerId, tech.TechID, m_TechStatusInactive));
		m_MILESTONE_TECH[civ].ForEach(tech => TriggerEffect_SetTechStatus(playerId, tech.TechID, m_TechStatusInactive));
	}
}
