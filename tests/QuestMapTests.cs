using System.Linq;
using Xunit;

public class QuestMapTests
{
	[Fact]
	public void SoloMapPlacesTheMainPlayerWith25Villagers()
	{
		RMScript map = Maps.Build();

		Assert.Equal("Done.", map.StatusText);
		Placement villagers = Assert.Single(map.Placements, p => p.Def.StartsWith("starting villagers"));
		// A solo map gives player 1 all 25 villagers at fixed coordinates and in no area.
		Assert.Equal(new Placement("starting villagers", "Gr_Villager x25", 1, 1, null, 0.565f, 0.39f), villagers);
		Assert.Contains("MAP SETTINGS: bIsREPEAT:[False], bIsELITE:[False], bIsLEGENDARY:[False], region:[Greek Inland], MainPlayerID:[1]", map.InfoLines);
	}

	[Fact]
	public void CoopMapPlaces17VillagersEachButOnlyForAHumanCoopPlayer()
	{
		// With a human coop player the villagers are split 17 and 17, and each player gets their
		// own culture's villager type.
		RMScript map = Maps.Build("CoopPlayerID=2", "MainPlayerID=1");

		Assert.Equal(new[]
		{
			new Placement("starting villagers", "Gr_Villager x17", 1, 1, null, 0.565f, 0.39f),
			new Placement("starting villagers2", "Eg_Villager x17", 1, 2, null, 0.31f, 0.56f),
		}, map.Placements.Where(p => p.Def.StartsWith("starting villagers")));
		Assert.Contains(map.InfoLines, line => line.EndsWith("region:[Greek Inland], MainPlayerID:[1], CoopPlayerID:[2]"));
		// The coop player also gets its own forced-age trigger.
		Assert.Single(map.Named("Force_Age_4_P2"));

		// Player 8 is the AI enemy elsewhere in these tests, so it gets no villagers, and the main
		// player keeps all 25.
		RMScript aiCoop = Maps.Build("CoopPlayerID=8");
		Assert.Equal("Gr_Villager x25", Assert.Single(aiCoop.Placements, p => p.Def.StartsWith("starting villagers")).Units);
	}

	[Fact]
	public void NoScenarioFileStopsBeforeAnythingIsPlaced()
	{
		// Splitting at the first '=' gives an empty value, and that empty value replaces the
		// example path that Build set.
		RMScript map = Maps.Build("scenarioFile=");

		Assert.Equal("Failed to load. Invalid scenarioFile.", map.StatusText);
		Assert.Empty(map.Placements);
		Assert.Empty(map.Triggers);
	}

	[Fact]
	public void ExternalObjectsArePlacedInTheirAreasAndInvalidOnesSkipped()
	{
		// Of the four appended lines, only the last one is expected to be placed. The first has an
		// empty proto column, the second names an area called Nowhere, and the third gives player
		// -1.
		RMScript map = Maps.BuildFrom(Maps.ExampleText + @"
object | Quest_Area_C | 0 | proto | no data |  | 1 | false | false | None | false
object | Nowhere | 0 | proto | no area | Relic | 1 | false | false | None | false
object | Quest_Area_C | -1 | proto | no team | Relic | 1 | false | false | None | false
object | Player2 | 8 | group | forced camp | Grp_Camp | 2 | true | false | None | false
");

		// The first three placements come from the example scenario itself and precede the
		// appended object.
		Assert.Equal(new[]
		{
			new Placement("quest temple", "Gr_Bldg_Temple x1", 1, 0, "Quest_Area_C", null, null),
			new Placement("enemy camp", "Grp_EnemyCamp", 1, 8, "Player3", null, null),
			new Placement("quest relic", "Relic x1", 1, 0, "Quest_Area_C", 0.5f, 0.5f),
			new Placement("forced camp", "Grp_Camp", 2, 8, "Player2", 0.9f, 0.9f),
		}, map.Placements.Where(p => !p.Def.StartsWith("starting villagers")));
	}

	[Fact]
	public void LightingVariableWinsAndOnlyRepeatRunsPickARandomSet()
	{
		// An explicit lighting variable wins even on a repeat run.
		Assert.Equal("Dusk", Maps.Build("lighting=Dusk", "IsREPEAT=true").LightingSet);
		// A first run with no lighting variable leaves the set empty.
		Assert.Equal("", Maps.Build().LightingSet);
		Assert.Contains(Maps.Build("IsREPEAT=true").LightingSet, new[] { "Morning", "Noon", "Afternoon", "Evening" });
	}

	[Fact]
	public void DayNightCycleStartsInTheMorningOnAFirstRunAndCyclesThroughTheDay()
	{
		// The day-night cycle replaces lighting=Dusk with Morning on a first run and queues the
		// other three sets at 120, 230 and 350.
		RMScript map = Maps.Build("UseDayNigthCycle=true", "lighting=Dusk");

		Assert.Equal("Morning", map.LightingSet);
		Assert.Equal(new[] { "Timer(120) SetLightingSet(Noon)", "Timer(230) SetLightingSet(Afternoon)", "Timer(350) SetLightingSet(Evening)" },
			map.Named("UtilsCT_TimeOfDay_").Select(t => t.Conditions.Single() + " " + t.Effects.Single()));

		string[] day = { "Morning", "Noon", "Afternoon", "Evening" };
		for (int run = 0; run < 20; run++)
		{
			RMScript repeat = Maps.Build("UseDayNigthCycle=true", "IsREPEAT=true");
			int start = System.Array.IndexOf(day, repeat.LightingSet);
			// A repeat run starts on a random set and then follows the day modulo 4. For example,
			// a start on Evening (index 3) gives Morning, Noon, Afternoon.
			Assert.Equal(new[] { day[(start + 1) % 4], day[(start + 2) % 4], day[(start + 3) % 4] },
				repeat.Named("UtilsCT_TimeOfDay_").Effects("SetLightingSet").Select(e => e.Args[0]));
		}
	}

	[Theory]
	[InlineData("1,3", new[] { 3, 4 })]
	[InlineData("", new[] { 8 })]
	[InlineData("x", new[] { 8 })]
	[InlineData("1,x", new[] { 8 })]
	public void EnemyTeamIdSetsUpTheAiPlayersOfThoseTeams(string enemyTeamId, int[] enemies)
	{
		// Two AI players, 3 and 4, are appended. An empty list, or any entry that is not a number,
		// falls back to player 8 alone.
		RMScript map = Maps.BuildFrom(Maps.ExampleText + "player | 3 | Norse | 0 | ai\nplayer | 4 | Persian | 2 | ai\n", "EnemyTeamID=" + enemyTeamId);

		// Player 0 is filtered out, and Distinct is used because several DPS triggers can name the
		// same player.
		Assert.Equal(enemies, map.Named("UtilsCT_ModifyUnitDPS_P").Select(t => (int)t.Effects[0].Args[0]).Where(p => p != 0).Distinct().OrderBy(p => p));
		Assert.Equal(enemies, map.Named("UtilsEC_MarketManager_T").Effects("GrantResources").Select(e => (int)e.Args[0]).OrderBy(p => p));
	}

	[Fact]
	public void HumanPlayerMayBuildOnlyStorehouseAndGuardTowerWithAges1To4Active()
	{
		RMScript map = Maps.Build();

		// Grouping keeps the last SetUnitAllowed effect for each unit, so later triggers override
		// earlier ones.
		var allowed = map.Triggers.Effects("SetUnitAllowed").Where(e => (int)e.Args[0] == 1)
			.GroupBy(e => (string)e.Args[1]).ToDictionary(g => g.Key, g => (bool)g.Last().Args[2]);
		Assert.Contains("Gr_Inf_Spearman", allowed.Keys);
		Assert.Contains("Gr_Bldg_Barracks", allowed.Keys);
		Assert.Equal(new[] { "Gr_Bldg_GuardTower", "Gr_Bldg_StoreHouse" }, allowed.Where(a => a.Value).Select(a => a.Key).OrderBy(n => n));

		var techs = map.Triggers.Effects("SetTechStatus").Where(e => (int)e.Args[0] == 1)
			.GroupBy(e => (int)e.Args[1]).ToDictionary(g => g.Key, g => (int)g.Last().Args[2]);
		// Exactly the techs set by Force_Age_4_P1 end up with status 2, while other techs stay at
		// 0.
		Assert.Equal(map.Named("Force_Age_4_P1").Effects("SetTechStatus").Select(e => (int)e.Args[1]), techs.Where(t => t.Value == 2).Select(t => t.Key));
		Assert.Equal(4, techs.Count(t => t.Value == 2));
		Assert.Contains(0, techs.Values);
	}
}
