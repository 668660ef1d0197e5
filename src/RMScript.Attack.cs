using System.Collections.Generic;
using System.Globalization;

public partial class RMScript : RandomMap
{
	private int m_CurrentGroupIndex;

	private void UtilsAH_InitAttackManagement()
	{
		if (m_AttackManagementSet)
		{
			return;
		}
		m_AttackManagementSet = true;
		Info("UtilsAH: attack management set up");
	}

	/// <summary>
	/// The location of the named area, in the form that the trigger effects take: "x,z" in
	/// fractions of the map.
	/// </summary>
	public string UtilsAH_ConvertAreaToTriggerString(string areaName)
	{
		Area area = FindArea(areaName);
		return area.X.ToString(CultureInfo.InvariantCulture) + "," + area.Z.ToString(CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Creates, for the player, each set's units at the spawn location into the army. A
	/// MaintainCount of 0 or more is the most of that type the army keeps; -1 sets no limit.
	/// </summary>
	private int UtilsAH_AddTrigger_DEPLOY2(int army, int player, List<UnitDataSet> unitData, string spawnLoc, int groupIndex)
	{
		int triggerId = CreateTrigger("UtilsAH_Deploy_" + groupIndex, true, true);
		foreach (UnitDataSet set in unitData)
		{
			TriggerEffect_CreateUnits(player, set.UnitType, set.UnitCount, spawnLoc, army, set.MaintainCount);
		}
		return triggerId;
	}

	/// <summary>The deploy trigger waits until this trigger's timer has run out.</summary>
	private void UtilsAH_AddTrigger_DELAY(float delay, int deployTriggerId, int groupIndex)
	{
		int triggerId = CreateTrigger("UtilsAH_Delay_" + groupIndex, true, true);
		TriggerCondition_Timer(delay);
		SwitchToTrigger(deployTriggerId);
		TriggerCondition_TriggerFired(triggerId);
	}

	/// <summary>
	/// Every interval, sets the deploy trigger going again; with the army check, only once the army
	/// has no units left.
	/// </summary>
	private void UtilsAH_AddTrigger_LOOP(float interval, int deployTriggerId, int groupIndex, int army, int player, bool loopArmyCheck)
	{
		CreateTrigger("UtilsAH_Loop_" + groupIndex, true, true, true, 4, false, false);
		TriggerCondition_Timer(interval);
		if (loopArmyCheck)
		{
			TriggerCondition_ArmyDead(player, army);
		}
		TriggerEffect_ActivateTrigger(deployTriggerId);
	}

	/// <summary>
	/// Set going by the deploy trigger: sends the army to the target locations in order or, for a
	/// patrol, patrols from the spawn location through them. A transport only moves: its troops
	/// attack after the drop-off at the last target.
	/// </summary>
	private int UtilsAH_AddTrigger_MOVEMENT(int army, int player, List<string> targetLocs, bool patrol, int deployTriggerId, int groupIndex, string spawnLoc, bool dropOff)
	{
		int triggerId = CreateTrigger("UtilsAH_Movement_" + groupIndex, false, true);
		if (patrol)
		{
			TriggerEffect_ArmyPatrol(player, army, spawnLoc);
			foreach (string loc in targetLocs)
			{
				TriggerEffect_ArmyPatrol(player, army, loc);
			}
		}
		else
		{
			foreach (string loc in targetLocs)
			{
				TriggerEffect_ArmyMove(player, army, loc, !dropOff);
			}
		}
		SwitchToTrigger(deployTriggerId);
		TriggerEffect_ActivateTrigger(triggerId);
		return triggerId;
	}

	/// <summary>
	/// Set going by the movement trigger: once the transport army is at the drop location, creates
	/// the drop-off units there in their own army and sends that army to the attack location.
	/// </summary>
	private void UtilsAH_AddTrigger_DROPOFF(int transportArmy, int dropArmy, int player, List<UnitDataSet> dropUnitData, string dropLoc, string attackLoc, int movementTriggerId, int groupIndex)
	{
		int triggerId = CreateTrigger("UtilsAH_DropOff_" + groupIndex, false, true);
		TriggerCondition_ArmyAtLocation(player, transportArmy, dropLoc);
		foreach (UnitDataSet set in dropUnitData)
		{
			TriggerEffect_CreateUnits(player, set.UnitType, set.UnitCount, dropLoc, dropArmy, set.MaintainCount);
		}
		TriggerEffect_ArmyMove(player, dropArmy, attackLoc, true);
		SwitchToTrigger(movementTriggerId);
		TriggerEffect_ActivateTrigger(triggerId);
	}
}
