/*
 * Checks hunting areas that are placed on a fresh RMScript, by reading the Areas and Placements
 * recorded on that map after each Place call. A deer area takes its terrain, herd and edge trees
 * from its region. A generic area whose region is not in its table gets the Greek values plus one
 * inside decoration. A random animal is never one whose exclude list names the region.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class HuntingTests
{
	[Fact]
	public void DeerHuntingAreaTakesItsRegionsTerrainHerdAndEdgeTrees()
	{
		RMScript map = new RMScript();

		// The region name is written in mixed case, yet the Celtic terrain and alpine pine are
		// expected below.
		Assert.True(new RMScript.DeerHuntingArea("celtic ALPS", 6).Place());

		Area area = map.Areas.Single();
		Assert.Equal("Celt\\forestfloor41_df", area.TerrainType);
		// The herd count 6 comes from the constructor, for player 0 and inside the new area; Def
		// is copied from the actual placement, so its generated name goes unchecked.
		Assert.Equal(new Placement(map.Placements[0].Def, "deer x1", 6, 0, area.Name, null, null), map.Placements[0]);
		Placement trees = map.Placements.Skip(1).Single();
		Assert.Equal("TreeCeltAlpPine x1", trees.Units);
		// The number of edge trees is random, one or two.
		Assert.InRange(trees.Count, 1, 2);
	}

	[Fact]
	public void UnlistedRegionGetsTheGreekFallbackAndGenericAreasListNoIndianRegion()
	{
		RMScript map = new RMScript();

		new RMScript.GenericHuntingArea("Indian Marsh", "boar", 4).Place();
		new RMScript.DeerHuntingArea("Indian Marsh", 2).Place();

		// The same region name yields Greek terrain for the generic area but Indian terrain for
		// the deer area.
		Assert.Equal(new[] { "Greek\\forestfloor11_df", "Indian\\ForestFloor01_df" }, map.Areas.Select(a => a.TerrainType));
		Assert.Equal(new[] { "boar x1", "TreeGreekPine x1" }, map.Placements.Take(2).Select(p => p.Units));
		Placement inside = map.Placements[2];
		// The third placement is the generic area's inside decoration: a bush or rocks, placed one
		// to three times.
		Assert.Contains(inside.Units, new[] { "Env_GreekBush x1", "Env_GreekRocks x1" });
		Assert.InRange(inside.Count, 1, 3);
		Assert.Equal(new[] { "deer x1", "TreeIndianPalm x1" }, map.Placements.Skip(3).Select(p => p.Units));
	}

	[Fact]
	public void RandomAnimalIsNeverOneThatExcludesTheRegion()
	{
		RMScript.AnimalCollective animals = new RMScript.AnimalCollective();
		List<RMScript.AnimalCollective.AnimalData> huntables = new List<RMScript.AnimalCollective.AnimalData>
		{
			new RMScript.AnimalCollective.AnimalData { Protounit = "Camel", ExcludeList = new List<string> { "Greek Inland" } },
			new RMScript.AnimalCollective.AnimalData { Protounit = "Deer" },
			new RMScript.AnimalCollective.AnimalData { Protounit = "Elk", ExcludeList = new List<string> { "Egyptian Sand" } },
		};

		// Sixty draws are taken so that both eligible animals should appear; Elk stays eligible
		// because its exclude list names a different region.
		string[] picked = Enumerable.Range(0, 60).Select(_ => animals.GetRandomAnimalData(huntables, "Greek Inland").Protounit).ToArray();

		Assert.DoesNotContain("Camel", picked);
		Assert.Equal(new[] { "Deer", "Elk" }, picked.Distinct().OrderBy(p => p));
	}
}
