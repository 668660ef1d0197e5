/*
 * Builds maps from "Name=value" variables and checks the triggers the script records. For enemy
 * player 8 it checks softened then population-raised attacks, market income, timed tech upgrades,
 * and the techs behind its walls and towers. For player 0 it checks which neutral guardians get
 * health changes.
 */
using System.Linq;
using Xunit;

public class EnemyTests
{
	private const int Hitpoints = (int)RMScript.ModifyProtoUnitFields.Hitpoints;

	/// <summary>
	/// Each row gives variables, the softening amount, the sorted population thresholds and the
	/// income. For example, a plain run softens by -0.3, raises at 40 to 70 and grants 350.
	/// </summary>
	[Theory]
	[InlineData(new string[0], -0.3f, new[] { 40, 50, 60, 70 }, 350)]
	[InlineData(new[] { "IsREPEAT=true" }, -0.2f, new[] { 30, 40, 50, 80, 120, 160 }, 500)]
	[InlineData(new[] { "IsREPEAT=true", "bIsELITE=true" }, -0.5f, new[] { 30, 40, 50, 80, 120, 160 }, 500)]
	[InlineData(new[] { "IsLEGENDARY=true" }, -0.2f, new[] { 30, 40, 50, 80, 120, 160, 180 }, 800)]
	public void EnemyAttacksAreSoftenedThenRaisedWithTheHumansPopulationByTier(string[] variables, float soften, int[] populations, int income)
	{
		RMScript map = Maps.Build(variables.Append("EnemyTeamID=2").ToArray());

		var handlers = map.Named("UtilsCT_ModifyUnitDPS_P8");
		// Triggers with no condition are the four softening ones. Those with one condition are the
		// population raises.
		var softened = handlers.Where(t => t.Conditions.Count == 0).ToList();
		Assert.Equal(4, softened.Count);
		// For ModifyProtoUnit, Args holds player, unit, field, amount and relative in that order,
		// so index 3 is the amount.
		Assert.All(softened.Effects("ModifyProtoUnit"), e => Assert.Equal(soften, e.Args[3]));
		var raises = handlers.Where(t => t.Conditions.Count == 1).ToList();
		// Index 1 of PopulationAtLeast is the population. Duplicates across raises are dropped and
		// the rest sorted before comparing.
		Assert.Equal(populations, raises.Select(t => (int)t.Condition("PopulationAtLeast").Args[1]).Distinct().OrderBy(p => p));
		Assert.Equal(new[] { 1, 2 }, raises.Select(t => (int)t.Condition("PopulationAtLeast").Args[0]).Distinct());
		Assert.All(raises.Effects("ModifyProtoUnit"), e => Assert.True((float)e.Args[3] > 0 && (bool)e.Args[4]));
		// The text comes from Step.ToString, which joins arguments with "; ". It expects the
		// market trigger's second effect to grant player 8 the row's income.
		Assert.Equal("GrantResources(8; " + income + ")", map.Named("UtilsEC_MarketManager_T1").Single().Effects[1].ToString());
	}

	[Fact]
	public void MeleeHandlersChangeHandAttacksAndRangedOnesRangedAttacks()
	{
		RMScript map = Maps.Build();

		// The first softening trigger covers melee units, the second ranged ones. Range(field, 3)
		// expects three consecutive fields starting at the hand or ranged attack field.
		var softened = map.Named("UtilsCT_ModifyUnitDPS_P8").Where(t => t.Conditions.Count == 0).ToList();
		Assert.All(softened[0].Effects, e => Assert.Contains(e.Args[1], new[] { "Gr_Inf_Spearman", "Gr_Inf_Swordsman", "Gr_Cav_Horseman", "Gr_Sie_Ram" }));
		Assert.Equal(Enumerable.Range((int)RMScript.ModifyProtoUnitFields.HandAttackHack, 3), softened[0].Effects.Select(e => (int)e.Args[2]).Distinct());
		Assert.Contains(softened[1].Effects, e => (string)e.Args[1] == "Gr_Arc_Archer");
		Assert.Equal(Enumerable.Range((int)RMScript.ModifyProtoUnitFields.RangedAttackHack, 3), softened[1].Effects.Select(e => (int)e.Args[2]).Distinct());
	}

	[Fact]
	public void LegendaryChangesOnlyTheRaiderChiefAndOtherTiersTheOtherGuardians()
	{
		// Distinct unit names changed for player 0 across all triggers, in the order first seen.
		string[] Changed(RMScript map) => map.Triggers.Effects("ModifyProtoUnit").Where(e => (int)e.Args[0] == 0).Select(e => (string)e.Args[1]).Distinct().ToArray();

		Assert.Equal(new[] { "Nugget_Npc_RaiderChief" }, Changed(Maps.Build("IsLEGENDARY=true")));
		Assert.Equal(new[] { "Nugget_Npc_Hippikon", "Nugget_Npc_GuardWolf", "Nugget_Npc_BanditArcher", "Nugget_Npc_BadariSlinger" }, Changed(Maps.Build("IsREPEAT=true")));
		// A plain build sets the Hippikon's field 0 to 2500 as an absolute value, since relative
		// is False.
		Assert.Equal("ModifyProtoUnit(0; Nugget_Npc_Hippikon; 0; 2500; False)", Maps.Build().Named("UtilsCT_ModifyUnitHealth_P0_Nugget_Npc_Hippikon").Single().Effects.Single().ToString());
	}

	/// <summary>
	/// Without IsREPEAT there are no upgrade timers, fortress boost or walls trigger. Legendary
	/// halves the timers; for example, 480 becomes 240. The walls trigger ends in Age4 for elite or
	/// legendary, and in AgeS when SetWallsAndTowersToAgeS is set.
	/// </summary>
	[Theory]
	[InlineData(new string[0], new float[0], null)]
	[InlineData(new[] { "IsREPEAT=true" }, new[] { 480f, 900, 1200, 1800 }, null)]
	[InlineData(new[] { "IsREPEAT=true", "bIsELITE=true" }, new[] { 480f, 900, 1200, 1800 }, "p8setWallsAndTowersToAge4")]
	[InlineData(new[] { "IsREPEAT=true", "IsLEGENDARY=true" }, new[] { 240f, 450, 600, 900 }, "p8setWallsAndTowersToAge4")]
	[InlineData(new[] { "IsREPEAT=true", "SetWallsAndTowersToAgeS=true" }, new[] { 480f, 900, 1200, 1800 }, "p8setWallsAndTowersToAgeS")]
	public void SpecialBoostsComeOnlyOnRepeatRuns(string[] variables, float[] upgradeTimes, string wallsTrigger)
	{
		RMScript map = Maps.Build(variables);

		Assert.Equal(upgradeTimes, map.Named("UtilsCH_UpgradeTech_P8").Select(t => (float)t.Condition("Timer").Args[0]));
		// The fortress gets an absolute 15000 only on runs that also have upgrade timers.
		Assert.Equal(upgradeTimes.Length > 0, map.Named("UtilsCT_ModifyUnitHealth_P8_Gr_Bldg_Fortress").Effects("ModifyProtoUnit")
			.Any(e => e.ToString() == "ModifyProtoUnit(8; Gr_Bldg_Fortress; " + Hitpoints + "; 15000; False)"));
		Assert.Equal(variables.Contains("IsLEGENDARY=true"), map.Named("UtilsCT_ModifyUnitHealth_P8_Gr_Bldg_GuardTower").Any());
		// The expected value is a full name looked up from its shorter start, so Named is relied
		// on to match by prefix.
		Assert.Equal(wallsTrigger, map.Named("p8setWallsAndTowers").SingleOrDefault()?.Name);
	}

	[Fact]
	public void TechUpgradesActivateTowerWallAndAgeTechsUpToTheirLevel()
	{
		RMScript map = Maps.Build("IsREPEAT=true", "bIsELITE=true");

		var upgrades = map.Named("UtilsCH_UpgradeTech_P8");
		// For SetTechStatus, index 1 is the tech. The first upgrade holds three techs and the
		// fourth all twelve, in activation order.
		Assert.Equal(new[] { 53, 57, 1001 }, upgrades[0].Effects.Select(e => (int)e.Args[1]));
		Assert.Equal(new[] { 53, 57, 54, 58, 268, 59, 302, 60, 1001, 1002, 1003, 1004 }, upgrades[3].Effects.Select(e => (int)e.Args[1]));
		// The Age4 walls trigger lists the same tower and wall techs, but with each pair's order
		// swapped.
		Assert.Equal(new[] { 57, 53, 58, 54, 59, 268, 60, 302 }, map.Named("p8setWallsAndTowersToAge4").Single().Effects.Select(e => (int)e.Args[1]));
	}

	[Fact]
	public void CelticWallsAndTowersToAgeSUseTheCelticWallTechs()
	{
		// Only player 8's civ changes, so any difference below comes from the civ.
		string scenario = Maps.ExampleText.Replace("player | 8 | Greek", "player | 8 | Celtic");

		Assert.Equal(new[] { 53, 54, 268, 1502, 1503, 1504, 302 },
			Maps.BuildFrom(scenario, "IsREPEAT=true", "SetWallsAndTowersToAgeS=true").Named("p8setWallsAndTowersToAgeS").Single().Effects.Select(e => (int)e.Args[1]));
		Assert.Equal(new[] { 53, 54, 268, 57, 58, 59, 302 },
			Maps.Build("IsREPEAT=true", "SetWallsAndTowersToAgeS=true").Named("p8setWallsAndTowersToAgeS").Single().Effects.Select(e => (int)e.Args[1]));
	}
}
