using System.Collections.Generic;

public partial class RMScript : RandomMap
{
	// The floats after the proto unit(s): the first is an amount added as it is (to hitpoints, or to
	// each of the hack, pierce and crush attacks), the others are fractions of the base value added
	// (to hitpoints, or to the hack, pierce and crush attacks in that order): -0.3 takes 30 % off.
	// A change of 0 is left out.

	private void UtilsCT_ModifyUnitHealth(int playerId, string protoUnit, float amount, float fraction)
	{
		CreateTrigger("UtilsCT_ModifyUnitHealth_P" + playerId + "_" + protoUnit, true, true);
		if (amount != 0f)
		{
			TriggerEffect_ModifyProtoUnit(playerId, protoUnit, (int)ModifyProtoUnitFields.Hitpoints, amount, false);
		}
		if (fraction != 0f)
		{
			TriggerEffect_ModifyProtoUnit(playerId, protoUnit, (int)ModifyProtoUnitFields.Hitpoints, fraction, true);
		}
	}

	private void UtilsCT_ModifyUnitMeleeDPS(int playerId, string protoUnit, float amount, float hack, float pierce, float crush)
	{
		UtilsCT_ModifyUnitDPS(playerId, new List<string> { protoUnit }, amount, hack, pierce, crush, true);
	}

	private void UtilsCT_ModifyUnitRangedDPS(int playerId, string protoUnit, float amount, float hack, float pierce, float crush)
	{
		UtilsCT_ModifyUnitDPS(playerId, new List<string> { protoUnit }, amount, hack, pierce, crush, false);
	}

	/// <summary>The HandAttack fields when melee, else the RangedAttack fields, of each unit.</summary>
	private void UtilsCT_ModifyUnitDPS(int playerId, List<string> protoUnits, float amount, float hack, float pierce, float crush, bool melee)
	{
		int hackField = (int)(melee ? ModifyProtoUnitFields.HandAttackHack : ModifyProtoUnitFields.RangedAttackHack);
		float[] fractions = { hack, pierce, crush };
		CreateTrigger("UtilsCT_ModifyUnitDPS_P" + playerId, true, true);
		foreach (string protoUnit in protoUnits)
		{
			// Hack, pierce and crush are three fields in a row.
			for (int i = 0; i < fractions.Length; i++)
			{
				if (amount != 0f)
				{
					TriggerEffect_ModifyProtoUnit(playerId, protoUnit, hackField + i, amount, false);
				}
				if (fractions[i] != 0f)
				{
					TriggerEffect_ModifyProtoUnit(playerId, protoUnit, hackField + i, fractions[i], true);
				}
			}
		}
	}

	/// <summary>
	/// Once the human player's population reaches pop, raises the enemy units' melee or ranged
	/// attacks by that fraction.
	/// </summary>
	private void UtilsCT_SetDPSPopCheckToggle(float fraction, List<string> protoUnits, int enemyId, int humanId, int pop, bool melee)
	{
		UtilsCT_ModifyUnitDPS(enemyId, protoUnits, 0f, fraction, fraction, fraction, melee);
		// On the trigger just created, which then waits for it.
		TriggerCondition_PopulationAtLeast(humanId, pop);
	}

	/// <summary>
	/// Once per map: starts at that time of day (1 to 4: morning, noon, afternoon, evening) and
	/// switches to the next one at each of the three times, evening followed by morning.
	/// </summary>
	private void UtilsCT_StartDayNightCycle(int startTimeOfDay, float firstSwitch, float secondSwitch, float thirdSwitch)
	{
		if (m_TODStarted)
		{
			return;
		}
		m_TODStarted = true;
		string[] lightingSets = { "Morning", "Noon", "Afternoon", "Evening" };
		float[] switchTimes = { firstSwitch, secondSwitch, thirdSwitch };
		SetLightingSet(lightingSets[startTimeOfDay - 1]);
		for (int i = 0; i < switchTimes.Length; i++)
		{
			CreateTrigger("UtilsCT_TimeOfDay_" + (i + 1), true, true);
			TriggerCondition_Timer(switchTimes[i]);
			TriggerEffect_SetLightingSet(lightingSets[(startTimeOfDay + i) % lightingSets.Length]);
		}
	}

	/// <summary>
	/// Every interval, for each AI player of the team: sells what is above sellAbove and buys
	/// what is below buyBelow, down to creditLimit, and grants tierIncome of each resource.
	/// </summary>
	private void UtilsEC_AddMarketManager(int team, int sellAbove, int buyBelow, int creditLimit, int tierIncome, float interval)
	{
		CreateTrigger("UtilsEC_MarketManager_T" + team, true, true, true, 4, false, false);
		TriggerCondition_Timer(interval);
		for (int player = 1; player < cNumberPlayers; player++)
		{
			if (GetPlayerTeam(player) == team && !IsPlayerHuman(player))
			{
				TriggerEffect_MarketTrade(player, sellAbove, buyBelow, creditLimit);
				TriggerEffect_GrantResources(player, tierIncome);
			}
		}
	}
}
