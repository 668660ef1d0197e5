/*
 * Creates quest content for a random map: external objects and groupings are placed into named
 * areas, and each eligible player gets a one-blob area centred on their start location.
 * PlaceExternalObjects walks every external object slot and resolves the slot's area by name. It
 * then places either a prototype or a grouping there, applying that area's constraints and the
 * optional quest target class. Everything created is returned in name-keyed dictionaries.
 * CreatePlayerAreas numbers its areas only over the players it builds for, and records each area
 * name for center placement through the base class.
 */
using System.Collections.Generic;

public partial class RMScript : RandomMap
{
	private bool isMapSkirmish;
	private bool isTerrainPickerInitalized;
	private TerrainData selectedData;
	private string region;
	private string questMapSize;
	private int m_NextNuggetIndex;
	private bool areNuggetsLegendary;
	private bool m_TODStarted;
	private static Dictionary<string, int> dTechList;
	private int m_TechStatusInactive;
	private static string[] m_CivPrefixArray;
	private static string[] m_CivNameArray;
	private static Dictionary<string, int> m_COMMON_UNITS;
	private static Dictionary<string, int>[] m_CUSTOM_UNITS;
	private static List<FactoryTechInfo>[] m_MILITARY_FACTORIES;
	private static List<UnitTechInfo>[] m_MILITARY_UNITS;
	private static string[,] m_SKIRMISH_GUARD_UNITS;
	private static string[] m_SKIRMISH_HIGH_RESOURCES_UNIT;
	private static string[] m_CONVERTING_PRIEST_UNITS;
	private static string[] m_CUSTOM_SURVIVAL_UNIT;
	private static string[] m_CUSTOM_SIEGE_BUILDING;
	private static string[] m_CUSTOM_SIEGE_UNIT;
	private static List<Dictionary<string, int>> m_NODE_CAPTURE_UNITS;
	private static string[] m_WALL_UNITS;
	private static List<MiscTechInfo>[] m_MISC_TECH;
	private static Dictionary<string, List<int>> dAdvisorList;
	private static List<MilestoneTechInfo>[] m_MILESTONE_TECH;
	private bool _gtInitComplete;
	private bool _gtPreInitComplete;
	private bool m_MaxTroopCountSet;
	private bool m_AttackManagementSet;
	private bool _bIsRepeat;
	private bool _bIsElite;
	private bool _bIsLegendary;
	private int _mainPlayerId;
	private int _coopPlayerId;
	private bool _isMapCoop;
	private ExternalObjectSet PlaceExternalObjects(Class questTargetClass, float clusterDistance)
	{
		ExternalObjectSet result = default(ExternalObjectSet);
		result.ObjectList = new Dictionary<string, ObjectDef>();
		result.GroupingList = new Dictionary<string, Grouping>();
		for (int i = 0; i < base.cNumberExternalObjects; i++)
		{
			string areaName = RandomMap.ExternObjGetArea(i);
			Area area = RandomMap.FindArea(areaName);
			// Slots whose area name does not resolve to an existing area are skipped entirely.
			if (area != null)
			{
				int playerID = RandomMap.ExternObjGetTeam(i);
				// A negative team, or empty data on the next check, also skips the slot without
				// creating anything.
				if (playerID >= 0)
				{
					string data = RandomMap.ExternObjGetData(i);
					if (data != "")
					{
						// When the area has no constraint entry, constraints stays null and the
						// constraint loops below are bypassed.
						this.mQuestTargetConstraints.TryGetValue(areaName, out List<Constraint> constraints);
						bool placeAtCenter = RandomMap.ExternObjGetForceToCenter(i);
						// A per-object force flag wins. Otherwise the per-area setting is used,
						// and TryGetValue leaves it false when the area has no entry.
						if (!placeAtCenter)
						{
							this.mQuestTargetPlaceAtCenter.TryGetValue(areaName, out placeAtCenter);
						}
						string type = RandomMap.ExternObjGetType(i);
						string name = RandomMap.ExternObjGetName(i);
						if (type == "proto")
						{
							ObjectDef objectDef = new ObjectDef(name);
							// The def is registered before the count check, so a zero count still
							// returns it unplaced. Dictionary.Add throws if two slots share a
							// name.
							result.ObjectList.Add(name, objectDef);
							int count = RandomMap.ExternObjGetCount(i);
							if (count > 0)
							{
								if (RandomMap.ExternObjGetUseQuestTargetIndicator(i))
								{
									objectDef.SetQuestTargetIndicator("Effects\\GamePlay\\Highlight\\Highlight.xml");
								}
								// One item of the data is added per def and count copies are
								// placed. If AddItem fails, the def stays in ObjectList but
								// nothing is placed.
								if (objectDef.AddItem(data, 1, clusterDistance))
								{
									if (questTargetClass != null)
									{
										objectDef.AddToClass(questTargetClass);
									}
									if (constraints != null)
									{
										foreach (Constraint constraint in constraints)
										{
											objectDef.AddConstraint(constraint);
										}
									}
									if (placeAtCenter)
									{
										// PlaceAtAreaLoc targets the area's location, while
										// PlaceInArea lets placement land anywhere inside the
										// area.
										objectDef.PlaceAtAreaLoc(playerID, area, count);
									}
									else
									{
										objectDef.PlaceInArea(playerID, area, count);
									}
								}
							}
						}
						else if (type == "group")
						{
							Grouping grouping = new Grouping(name, data);
							// Groupings are allowed to extend off the map edge.
							grouping.SetGroupingPlaceOffMapOK(true);
							result.GroupingList.Add(name, grouping);
							int count = RandomMap.ExternObjGetCount(i);
							if (count > 0)
							{
								if (questTargetClass != null)
								{
									grouping.AddToClass(questTargetClass);
								}
								grouping.SetRotationType(RandomMap.ExternObjGetGroupingRotationType(i));
								grouping.SetRotateUnitOrientations(RandomMap.ExternObjGetGroupingRotateUnitOrientations(i));
								if (constraints != null)
								{
									foreach (Constraint constraint in constraints)
									{
										grouping.AddConstraint(constraint);
									}
								}
								if (placeAtCenter)
								{
									grouping.PlaceAtAreaLoc(playerID, area, count);
								}
								else
								{
									grouping.PlaceInArea(playerID, area, count);
								}
							}
						}
					}
				}
			}
		}
		return result;
	}
	private void CreatePlayerAreas(Class playerAreaClass, int tiles, bool debug, bool ignoreAI)
	{
		int areaNumber = 1;
		float tileFraction = RandomMap.AreaTilesToFraction(tiles);
		// Index 0 is never given an area. With ignoreAI set, only human players get one, and
		// spectators never do.
		for (int i = 1; i < base.cNumberPlayers; i++)
		{
			if (!ignoreAI || RandomMap.IsPlayerHuman(i))
			{
                if (!RandomMap.IsPlayerSpectator(i))
                {
                    Area area = new Area("Player" + areaNumber);
                    // Numbering counts only built areas. With player 1 an AI, player 2 human and
                    // ignoreAI true, player 2 gets "Player1".
                    areaNumber++;
                    area.SetAsPlayersArea(i);
                    area.SetSize(tileFraction, tileFraction);
                    area.AddToClass(playerAreaClass);
                    area.SetCoherence(1f);
                    if (debug)
                    {
                        area.SetTerrainType("greek\\citytile01_df");
                    }
                    area.SetMinBlobs(1);
                    area.SetMaxBlobs(1);
                    area.SetToPlayerLoc(i);
                    area.SetWarnFailure(false);
                    area.SetQuest(true);
                    area.Build();
                    // areaNumber was already incremented, so subtracting one yields the name of
                    // the area just built.
                    base.SetQuestTargetPlaceAtCenter("Player" + (areaNumber - 1), true);
                }
			}
		}
	}
	/// <summary>
	/// Defaults ignoreAI to true, so only human players receive areas.
	/// </summary>
	private void CreatePlayerAreas(Class playerAreaClass, int tiles, bool debug)
	{
		this.CreatePlayerAreas(playerAreaClass, tiles, debug, true);
	}
	/// <summary>
	/// Defaults debug to false, so no debug terrain is painted.
	/// </summary>
	private void CreatePlayerAreas(Class playerAreaClass, int tiles)
	{
		this.CreatePlayerAreas(playerAreaClass, tiles, false);
	}
}
