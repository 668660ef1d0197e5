/*
 * Checks the unit picker on a map loaded from a three-player scenario text. Repeated random draws
 * must keep to the civ's prefix and to the kinds each stage allows. Fixed age ranges must give
 * exact units. Bad requests must throw plain Exceptions with set messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class CivUnitTests
{
	/// <summary>
	/// All three players are team 0 AIs. Player 3's civ, Roman, is not one the picker supports,
	/// which the last test relies on.
	/// </summary>
	private static readonly RMScript Map = Maps.Load("player | 1 | Greek | 0 | ai\nplayer | 2 | Norse | 0 | ai\nplayer | 3 | Roman | 0 | ai");

	[Theory]
	[InlineData(1, RMScript.EnumGameOfUnit.Early, "Gr_", "Inf Arc Cav")]
	[InlineData(1, RMScript.EnumGameOfUnit.Mid, "Gr_", "Inf Arc Cav")]
	[InlineData(1, RMScript.EnumGameOfUnit.Late, "Gr_", "Arc Cav Sie")]
	[InlineData(2, RMScript.EnumGameOfUnit.Early, "No_", "Inf Arc Cav")]
	[InlineData(2, RMScript.EnumGameOfUnit.Late, "No_", "Inf")]
	public void RandomUnitIsOfTheCivAndOfAKindThatTheStageAllows(int player, RMScript.EnumGameOfUnit stage, string prefix, string kinds)
	{
		// The pick is random, so it is drawn 30 times. The part after the first underscore must be
		// one of the listed kinds; for example "Gr_Inf_Spearman" gives "Inf".
		for (int draw = 0; draw < 30; draw++)
		{
			string unit = Map.GetRandomUnit(player, stage);
			Assert.StartsWith(prefix, unit);
			Assert.Contains(unit.Split('_')[1], kinds.Split(' '));
		}
	}

	[Fact]
	public void AgeRangeWithNoUnitFallsBackToALowerAge()
	{
		List<RMScript.FactorySubType> infantry = new List<RMScript.FactorySubType> { RMScript.FactorySubType.INF01 };
		List<RMScript.FactorySubType> cavalry = new List<RMScript.FactorySubType> { RMScript.FactorySubType.CAV01 };

		// Each expected name is exact, so each age range must resolve to a single unit. The
		// cavalry range 3 to 4 gives the Horseman.
		Assert.Equal("Gr_Inf_Swordsman", Map.GetRandomUnit(1, 3, 3, infantry));
		Assert.Equal("Gr_Inf_Spearman", Map.GetRandomUnit(1, 2, 2, infantry));
		Assert.Equal("Gr_Cav_Horseman", Map.GetRandomUnit(1, 3, 4, cavalry));
	}

	[Fact]
	public void InvalidRequestsAndUnknownCivsThrow()
	{
		// Assert.Throws matches the exact type, so these must be System.Exception itself, not a
		// subclass. Each overload has its own message.
		Assert.Equal("Invalid randomList", Assert.Throws<Exception>(() => Map.GetRandomUnit(1, new List<RMScript.RandomInfo>())).Message);
		Assert.Equal("Invalid factorySubTypes", Assert.Throws<Exception>(() => Map.GetRandomUnit(1, 1, 2, new List<RMScript.FactorySubType>())).Message);
		Assert.Equal("Civ Not Supported", Assert.Throws<Exception>(() => Map.GetRandomUnit(3, RMScript.EnumGameOfUnit.Early)).Message);
	}
}
