/*
 * Drives the UtilsWA_ spawn helpers and reads the triggers they add to map.Triggers. Each helper
 * returns a deploy trigger id, and the deploy's last effect holds the index of the movement
 * trigger it starts. A delay, a loop, a drop-off or extra groups add further named triggers and
 * armies. The first test instead checks the naval waves that Main sets up on the example scenario.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class WaveTests
{
	/// <summary>
	/// One spawn point and two targets; the last target is the wave's final destination.
	/// </summary>
	private static readonly List<string> Spawn = new List<string> { "0.1,0.9" };
	private static readonly List<string> Targets = new List<string> { "0.3,0.3", "0.5,0.5" };

	private static List<RMScript.UnitDataSet> Units(string type, int count) => new List<RMScript.UnitDataSet> { new RMScript.UnitDataSet(type, count) };

	/// <summary>
	/// The deploy's last effect carries the movement trigger id, which is used directly as a list
	/// index, so trigger ids must match their positions in map.Triggers.
	/// </summary>
	private static Trigger Movement(RMScript map, Trigger deploy) => map.Triggers[(int)deploy.Effects.Last().Args[0]];

	[Fact]
	public void MainSetsUp13NavalWavesOfPlayer8MovingToTheQuestArea()
	{
		RMScript map = Maps.Build();

		List<Trigger> deploys = map.Named("UtilsAH_Deploy_");
		// Thirteen deploy timers, one per naval wave.
		Assert.Equal(new[] { 120f, 160, 190, 240, 280, 340, 380, 420, 480, 580, 720, 790, 840 }, deploys.Select(d => (float)d.Condition("Timer").Args[0]));
		// Wave eight (index 7) sends eight fire ships and eight triremes.
		Assert.Equal(new[] { "Gr_Shp_FireShip x8", "Gr_Shp_Trireme x8" }, deploys[7].Effects.Where(e => e.Name == "CreateUnits").Select(e => e.Args[1] + " x" + e.Args[2]));
		foreach (Trigger deploy in deploys)
		{
			Assert.All(deploy.Effects.Where(e => e.Name == "CreateUnits"), e => Assert.Equal(8, e.Args[0]));
			// Each wave spawns at one of the four map corners.
			Assert.Contains(deploy.Effects[0].Args[3], new[] { "0.1,0.9", "0.9,0.9", "0.1,0.1", "0.9,0.1" });
			// Every movement trigger has a single attack-move for the same army, heading to the
			// centre target 0.5,0.5.
			Assert.Equal(new object[] { 8, deploy.Effects[0].Args[4], "0.5,0.5", true }, Assert.Single(Movement(map, deploy).Effects).Args);
		}
	}

	[Fact]
	public void WaveWithoutDelayDeploysAtOnceAndMovesThroughItsTargets()
	{
		RMScript map = new RMScript();

		// A zero delay leaves the deploy active with no conditions, while its movement stays
		// inactive until the deploy activates it.
		int deployId = map.UtilsWA_SpawnWave(0f, 8, Units("Gr_Inf_Spearman", 5), Spawn, Targets);

		Trigger deploy = map.Triggers[deployId];
		Assert.True(deploy.Active);
		Assert.Empty(deploy.Conditions);
		// The arguments are player, unit, count, spawn, army 0 and a final -1.
		Assert.Equal("CreateUnits(8; Gr_Inf_Spearman; 5; 0.1,0.9; 0; -1)", deploy.Effects[0].ToString());
		Trigger movement = Movement(map, deploy);
		Assert.False(movement.Active);
		Assert.Equal(new[] { "ArmyMove(8; 0; 0.3,0.3; True)", "ArmyMove(8; 0; 0.5,0.5; True)" }, movement.Effects.Select(e => e.ToString()));
	}

	[Fact]
	public void DelayedPatrolWaitsForItsDelayTriggerAndPatrolsFromItsSpawn()
	{
		RMScript map = new RMScript();

		// A 30-second delay adds a separate UtilsAH_Delay_0 timer trigger, and the deploy waits on
		// that trigger firing rather than on a timer of its own.
		int deployId = map.UtilsWA_SpawnPatrol(30f, 8, "Gr_Cav_Horseman", 2, Spawn, Targets);

		Trigger delay = Assert.Single(map.Named("UtilsAH_Delay_0"));
		Assert.Equal(30f, delay.Condition("Timer").Args[0]);
		Assert.Equal(new object[] { delay.Id }, map.Triggers[deployId].Condition("TriggerFired").Args);
		Assert.Null(map.Triggers[deployId].Condition("Timer"));
		// A patrol path starts at the spawn point and then visits each target.
		Assert.Equal(new[] { "0.1,0.9", "0.3,0.3", "0.5,0.5" }, Movement(map, map.Triggers[deployId]).Effects.Where(e => e.Name == "ArmyPatrol").Select(e => e.Args[2]));
	}

	[Fact]
	public void LoopsDeployAgainEachIntervalAndPatrolLoopsWaitForTheArmyToDie()
	{
		RMScript map = new RMScript();

		// The wave loop is given the value 4, which appears as CreateUnits' last argument where
		// single waves put -1.
		int waveId = map.UtilsWA_SpawnWaveLoop(10f, 8, "Gr_Inf_Spearman", 3, 4, Spawn, Targets, 60f, false);
		int patrolId = map.UtilsWA_SpawnPatrolLoop(0f, 8, "Gr_Cav_Horseman", 2, -1, Spawn, Targets, 90f);

		Trigger waveLoop = map.Named("UtilsAH_Loop_0").Single();
		Assert.True(waveLoop.Loop);
		Assert.Equal(new[] { "Timer(60)", "ActivateTrigger(" + waveId + ")" }, waveLoop.Conditions.Concat(waveLoop.Effects).Select(s => s.ToString()));
		Assert.Equal(4, map.Triggers[waveId].Effects[0].Args[5]);
		Assert.NotNull(map.Triggers[waveId].Condition("TriggerFired"));
		Trigger patrolLoop = map.Named("UtilsAH_Loop_1").Single();
		// The patrol loop waits for army 1 to die instead of a timer; army 0 belongs to the wave
		// loop created first.
		Assert.Equal(new object[] { 8, 1 }, patrolLoop.Condition("ArmyDead").Args);
		Assert.Equal(new object[] { patrolId }, patrolLoop.Effects.Single().Args);
	}

	[Fact]
	public void TransportDropsItsTroopsIntoANewArmyAtTheLastTargetThenAttacks()
	{
		RMScript map = new RMScript();

		// A transport creates two armies: army 0 for the ship and army 1 for the troops it drops
		// off.
		int deployId = map.UtilsWA_SpawnTransport(0f, 8, "Gr_Shp_Transport", "Gr_Inf_Spearman", 6, Spawn, Targets, new List<string> { "0.7,0.2" });

		Assert.Equal(new[] { "Enemy_SpawnedUnits_0", "Enemy_DropOffUnits_0" }, map.Armies.Select(a => a.Name));
		Assert.Equal("CreateUnits(8; Gr_Shp_Transport; 1; 0.1,0.9; 0; -1)", map.Triggers[deployId].Effects[0].ToString());
		Trigger movement = Movement(map, map.Triggers[deployId]);
		// The transport moves through its targets without attacking (False).
		Assert.Equal(new[] { "ArmyMove(8; 0; 0.3,0.3; False)", "ArmyMove(8; 0; 0.5,0.5; False)" }, movement.Effects.Where(e => e.Name == "ArmyMove").Select(e => e.ToString()));
		Trigger dropOff = map.Triggers[(int)movement.Effects.Last().Args[0]];
		Assert.Equal("UtilsAH_DropOff_0", dropOff.Name);
		Assert.False(dropOff.Active);
		Assert.Equal("ArmyAtLocation(8; 0; 0.5,0.5)", dropOff.Conditions.Single().ToString());
		// Once the ship reaches the last target, six troops are created there in army 1 and
		// attack-move to the extra target 0.7,0.2.
		Assert.Equal(new[] { "CreateUnits(8; Gr_Inf_Spearman; 6; 0.5,0.5; 1; -1)", "ArmyMove(8; 1; 0.7,0.2; True)" }, dropOff.Effects.Select(e => e.ToString()));
	}

	[Fact]
	public void GroupsFollowAtTheirIntervalAndTheActionGetsEachGroupsDeployId()
	{
		RMScript map = new RMScript();
		List<int> seen = new List<int>();

		// Three groups start at 10 seconds, 5 seconds apart, which gives 10, 15 and 20. The action
		// receives each deploy id, and the return value is the last one.
		int last = map.UtilsWA_ConditionalSpawnWave(10f, 8, "Gr_Inf_Spearman", 2, 3, 5f, seen.Add, Spawn, Targets);

		List<Trigger> deploys = map.Named("UtilsAH_Deploy_");
		Assert.Equal(deploys.Select(d => d.Id), seen);
		Assert.Equal(seen.Last(), last);
		Assert.Equal(new[] { 10f, 15f, 20f }, deploys.Select(d => (float)d.Condition("Timer").Args[0]));
		Assert.Equal(3, map.Armies.Count);
	}

	[Fact]
	public void PredefinedArmyIsReusedAndTieredUnitCountsFollowTheTier()
	{
		RMScript map = new RMScript();
		// Passing this army to both calls means no new army is created.
		int army = map.CreateArmy(8, "garrison");
		List<RMScript.UnitDataSet> units = new List<RMScript.UnitDataSet>
		{
			new RMScript.UnitDataSet("Gr_Inf_Spearman", 2, 4, 6, 8, 10, 3),
			new RMScript.UnitDataSet("Gr_Arc_Archer", 2, 4, 6, 8, 10, 6),
		};

		map.UtilsWA_SpawnWave(0f, 8, units, Spawn, Targets, army);
		// The two calls together add six CreateUnits effects, and the first call's two counts are
		// expected to be 6 and 1.
		map.UtilsWA_SpawnWave(5f, 8, units, 2, 5f, Spawn, Targets, army);

		Assert.Single(map.Armies);
		List<Step> created = map.Triggers.Effects("CreateUnits");
		Assert.Equal(6, created.Count);
		Assert.All(created, e => Assert.Equal(army, e.Args[4]));
		Assert.Equal(new object[] { 6, 1 }, created.Take(2).Select(e => e.Args[2]));
	}
}
