/*
 * Nested data types for a random-map script, built around hunting areas that place herds and
 * decorations. A HuntingArea's constructor configures an Area, two edge constraints and a herd
 * object definition, and names them all with a static counter shared by every instance. Subclass
 * constructors then swap the terrain and add tree, bush or rock decorations chosen by region name.
 * The caller sets NumAnimals and calls Place, which builds the area before filling it. The
 * remaining structs and enums are plain records for tech levels, unit and factory techs, enemy
 * waves, terrain choices and prototype unit fields.
 */
using System.Collections.Generic;

public partial class RMScript : RandomMap {
    /// <summary>
    /// Pairs an object-definition dictionary with a grouping dictionary; the constructor stores the
    /// two references it is given, so later changes to those dictionaries show through this struct.
    /// </summary>
    private struct ExternalObjectSet {
        public Dictionary<string, ObjectDef> ObjectList;
        public Dictionary<string, Grouping> GroupingList;
        public ExternalObjectSet(Dictionary<string, ObjectDef> ObjectDefIDList, Dictionary<string, Grouping> GroupingIDList) {
            ObjectList = ObjectDefIDList;
            GroupingList = GroupingIDList;
        }
    }
    /// <summary>
    /// Four animal pools sorted by role, with a helper that draws a random entry allowed in a given
    /// region.
    /// </summary>
    public struct AnimalCollective {
        public List<AnimalData> Predators;
        public List<AnimalData> Dangerous;
        public List<AnimalData> Herdables;
        public List<AnimalData> Huntables;
        /// <summary>
        /// Keeps drawing an index between 0 and Count - 1 until the picked entry has a null
        /// ExcludeList or one that does not contain regionName; a null list counts as allowed
        /// everywhere. The loop only ends on such a draw, so the caller must pass a list with at
        /// least one entry not excluding the region.
        /// </summary>
        public AnimalData GetRandomAnimalData(List<AnimalData> dataList, string regionName) {
            bool found = false;
            // Seeded with the default value only so the compiler sees result assigned; the loop
            // always overwrites it before returning.
            AnimalData result = default(AnimalData);
            while (!found) {
                int index = RandomMap.RandInt(0, dataList.Count - 1);
                result = dataList[index];
                if (result.ExcludeList == null || !result.ExcludeList.Contains(regionName)) {
                    found = true;
                }
            }
            return result;
        }
        /// <summary>
        /// One candidate animal: its prototype unit name, a suggested count, and the region names
        /// where it must not be chosen.
        /// </summary>
        public struct AnimalData {
            public string Protounit;
            public int SuggestedNumber;
            public List<string> ExcludeList;
        }
    }
    /// <summary>
    /// Builds one patch of ground that holds a herd plus decorations. The constructor fixes the
    /// area's shape and the herd definition, decorations are added afterwards, and Place creates
    /// everything in that order.
    /// </summary>
    public class HuntingArea {
        /// <summary>
        /// Each entry pairs a decoration's object definition with how many copies Place puts into
        /// MainArea.
        /// </summary>
        private List<ObjectInfo> Decorations = new List<ObjectInfo>();
        public Area MainArea;
        public ObjectDef Animals;
        /// <summary>
        /// Herd size passed to PlaceInArea; the base constructor never sets it, so it stays 0
        /// unless a subclass or caller assigns it before Place.
        /// </summary>
        public int NumAnimals;
        /// <summary>
        /// Shared by the herd definition and every inside decoration.
        /// </summary>
        private Constraint AreaEdgeConstraint;
        /// <summary>
        /// Used only by edge decorations; both constraints are built against MainArea with a
        /// distance of 2.
        /// </summary>
        private Constraint AreaNearEdgeConstraint;
        /// <summary>
        /// Static, so it is shared by every HuntingArea and its subclasses. It makes each area's
        /// object names unique and goes up by one per constructed area.
        /// </summary>
        private static int Counter;
        public HuntingArea(string terrainTexture, string animalType) {
            // The name carries the counter's value before the increment at the end of this
            // constructor; the first area is "hunting area0".
            MainArea = new Area("hunting area" + Counter);
            // The two size arguments are 60 and 80 tiles, converted by AreaTilesToFraction.
            MainArea.SetSize(RandomMap.AreaTilesToFraction(60), RandomMap.AreaTilesToFraction(80));
            MainArea.SetTerrainType(terrainTexture);
            MainArea.SetCoherence(0.6f);
            MainArea.SetSmoothDistance(3);
            MainArea.SetConstraintBufferParameters(3f, 0.3f, 0.7f);
            // Turns failure warnings off; Place still reports a failed build through its return
            // value.
            MainArea.SetWarnFailure(false);
            AreaEdgeConstraint = new EdgeDistanceConstraint("deer edge" + Counter, MainArea, 2f);
            AreaNearEdgeConstraint = new EdgeMaxDistanceConstraint("deer near edge" + Counter, MainArea, 2f);
            Animals = new ObjectDef("hunting animal" + Counter);
            // The animal type is added with 1 and 1f, and SetCreateHerd is switched on; NumAnimals
            // sets the herd size when Place runs.
            Animals.AddItem(animalType, 1, 1f);
            Animals.SetMinDistance(0f);
            Animals.SetMaxDistance(0f);
            Animals.SetCreateHerd(true);
            // The herd uses the same edge constraint as inside decorations, and not the near-edge
            // one.
            Animals.AddConstraint(AreaEdgeConstraint);
            // Incremented last, so the area, its constraints and the herd all share one number.
            // Decorations are added after this, so their names use the next value: the first
            // area's first edge decoration is "hunting area edge def 1-0".
            Counter++;
        }
        private class ObjectInfo {
            public ObjectDef Def;
            public int Count;
        }
        /// <summary>
        /// Queues a decoration bound by the same edge constraint as the herd. Nothing is placed
        /// until Place runs.
        /// </summary>
        public void AddInsideDecoration(string decorationType, int count) {
            ObjectInfo info = new ObjectInfo();
            // Suffixing Decorations.Count keeps names distinct within one area: a second
            // decoration in that area ends in "-1".
            info.Def = new ObjectDef("hunting area inside def " + Counter + "-" + Decorations.Count);
            info.Count = count;
            info.Def.AddItem(decorationType, 1, 1f);
            info.Def.SetMinDistance(0f);
            info.Def.SetMaxDistance(0f);
            info.Def.AddConstraint(AreaEdgeConstraint);
            Decorations.Add(info);
        }
        /// <summary>
        /// Same as AddInsideDecoration except for the name prefix and the near-edge constraint.
        /// Both methods append to the one shared Decorations list.
        /// </summary>
        public void AddEdgeDecoration(string decorationType, int count) {
            ObjectInfo info = new ObjectInfo();
            info.Def = new ObjectDef("hunting area edge def " + Counter + "-" + Decorations.Count);
            info.Count = count;
            info.Def.AddItem(decorationType, 1, 1f);
            info.Def.SetMinDistance(0f);
            info.Def.SetMaxDistance(0f);
            info.Def.AddConstraint(AreaNearEdgeConstraint);
            Decorations.Add(info);
        }
        /// <summary>
        /// Builds MainArea first so the placement calls have an area to fill, then places the herd,
        /// then each decoration in the order it was added. Placement runs even when Build returns
        /// false; only the returned flag shows the failure.
        /// </summary>
        public bool Place() {
            bool built = MainArea.Build();
            Animals.PlaceInArea(0, MainArea, NumAnimals);
            foreach (ObjectInfo decoration in Decorations) {
                decoration.Def.PlaceInArea(0, MainArea, decoration.Count);
            }
            return built;
        }
    }
    public class DeerHuntingArea : HuntingArea {
        /// <summary>
        /// Hunting area fixed to deer. The base terrain is replaced in every branch below, and the
        /// final else sets the same value again.
        /// </summary>
        public DeerHuntingArea(string regionName, int count) : base("Greek\\forestfloor11_df", "deer") {
            // Stored before any placement, ready for Place to use as the herd size.
            NumAnimals = count;
            // Checks regions one by one through NoCaseCompare; the first match wins. Each branch
            // sets one floor texture and adds one edge tree decoration with 1 to 2 copies.
            if (RandomMap.NoCaseCompare(regionName, "Greek Inland")) {
                MainArea.SetTerrainType("Greek\\forestfloor21_df");
                // Greek Inland is one of only two branches that also add an inside decoration,
                // alongside the fallback branch.
                AddEdgeDecoration("TreeGreekOak", RandomMap.RandInt(1, 2));
                // A coin flip between bushes and rocks, each placed 1 to 3 times.
                if (RandomMap.RandInt(0, 1) == 0) {
                    AddInsideDecoration("Env_GreekBush", RandomMap.RandInt(1, 3));
                } else {
                    AddInsideDecoration("Env_GreekRocks", RandomMap.RandInt(1, 3));
                }
            } else if (RandomMap.NoCaseCompare(regionName, "Celtic Alps")) {
                MainArea.SetTerrainType("Celt\\forestfloor41_df");
                AddEdgeDecoration("TreeCeltAlpPine", RandomMap.RandInt(1, 2));
            } else if (RandomMap.NoCaseCompare(regionName, "Celtic Valley")) {
                MainArea.SetTerrainType("Celt\\forestfloor44_df");
                AddEdgeDecoration("TreeCeltMaple", RandomMap.RandInt(1, 2));
            } else if (RandomMap.NoCaseCompare(regionName, "Celtic Shore")) {
                MainArea.SetTerrainType("Celt\\forestfloor47_df");
                AddEdgeDecoration("TreeCeltBeech", RandomMap.RandInt(1, 2));
            } else if (RandomMap.NoCaseCompare(regionName, "Egyptian Sand")) {
                MainArea.SetTerrainType("Egyptian\\forestfloor01_df");
                AddEdgeDecoration("TreeEgyptianPalm", RandomMap.RandInt(1, 2));
            } else if (RandomMap.NoCaseCompare(regionName, "Egyptian Marsh")) {
                MainArea.SetTerrainType("Egyptian\\forestfloor01_df");
                AddEdgeDecoration("TreeEgyptianPalm", RandomMap.RandInt(1, 2));
            } else if (RandomMap.NoCaseCompare(regionName, "Egyptian Rock")) {
                MainArea.SetTerrainType("Egyptian\\forestfloor01_df");
                AddEdgeDecoration("TreeEgyptianSycamore", RandomMap.RandInt(1, 2));
            } else if (RandomMap.NoCaseCompare(regionName, "Persian Rock")) {
                MainArea.SetTerrainType("Persian\\PersianRock_ForestFloor_df");
                AddEdgeDecoration("TreeEgyptianSycamore", RandomMap.RandInt(1, 2));
            } else if (RandomMap.NoCaseCompare(regionName, "Minoan Crete")) {
                MainArea.SetTerrainType("Minoan\\forestfloor51_df");
                AddEdgeDecoration("TreeMinoanOlive", RandomMap.RandInt(1, 2));
            } else if (RandomMap.NoCaseCompare(regionName, "Persian Valley")) {
                MainArea.SetTerrainType("Persian\\PersianValley_ForestFloor_df");
                AddEdgeDecoration("TreePersianSycamore", RandomMap.RandInt(1, 2));
            } else if (RandomMap.NoCaseCompare(regionName, "Celtic Autumn")) {
                MainArea.SetTerrainType("Celeste\\AutumnForestFloor44_df");
                AddEdgeDecoration("TreeAutumnMaple", RandomMap.RandInt(1, 2));
            } else if (RandomMap.NoCaseCompare(regionName, "Northern Tundra")) {
                MainArea.SetTerrainType("Celt\\TundraForestFloor51_df");
                AddEdgeDecoration("TreeTundraWillow", RandomMap.RandInt(1, 2));
            } else if (RandomMap.NoCaseCompare(regionName, "Roman Inland")) {
                MainArea.SetTerrainType("Roman\\RomanForestFloor21_df");
                AddEdgeDecoration("TreeRomanPine", RandomMap.RandInt(1, 2));
            } else if (RandomMap.NoCaseCompare(regionName, "Roman Country")) {
                MainArea.SetTerrainType("Roman\\RomanCountryForestFloor01_df");
                AddEdgeDecoration("TreeRomanSycamore", RandomMap.RandInt(1, 2));
            } else if (RandomMap.NoCaseCompare(regionName, "Indian Marsh")) {
                MainArea.SetTerrainType("Indian\\ForestFloor01_df");
                AddEdgeDecoration("TreeIndianPalm", RandomMap.RandInt(1, 2));
            } else if (RandomMap.NoCaseCompare(regionName, "Indian Rocky")) {
                MainArea.SetTerrainType("Indian\\ForestFloor02_df");
                AddEdgeDecoration("TreeIndianTeak", RandomMap.RandInt(1, 2));
            } else {
                MainArea.SetTerrainType("Greek\\forestfloor11_df");
                AddEdgeDecoration("TreeGreekPine", RandomMap.RandInt(1, 2));
                if (RandomMap.RandInt(0, 1) == 0) {
                    AddInsideDecoration("Env_GreekBush", RandomMap.RandInt(1, 3));
                } else {
                    AddInsideDecoration("Env_GreekRocks", RandomMap.RandInt(1, 3));
                }
            }
        }
    }
    /// <summary>
    /// Same region table as DeerHuntingArea, but the caller chooses the animal type.
    /// </summary>
    public class GenericHuntingArea : HuntingArea {
        /// <summary>
        /// huntableName goes to the base constructor as the herd's animal type. The terrain passed
        /// here is replaced by every branch.
        /// </summary>
        public GenericHuntingArea(string regionName, string huntableName, int count) : base("Greek\\forestfloor11_df", huntableName) {
            NumAnimals = count;
            if (RandomMap.NoCaseCompare(regionName, "Greek Inland")) {
                MainArea.SetTerrainType("Greek\\forestfloor21_df");
                AddEdgeDecoration("TreeGreekOak", RandomMap.RandInt(1, 2));
                if (RandomMap.RandInt(0, 1) == 0) {
                    AddInsideDecoration("Env_GreekBush", RandomMap.RandInt(1, 3));
                } else {
                    AddInsideDecoration("Env_GreekRocks", RandomMap.RandInt(1, 3));
                }
            } else if (RandomMap.NoCaseCompare(regionName, "Celtic Alps")) {
                MainArea.SetTerrainType("Celt\\forestfloor41_df");
                AddEdgeDecoration("TreeCeltAlpPine", RandomMap.RandInt(1, 2));
            } else if (RandomMap.NoCaseCompare(regionName, "Celtic Valley")) {
                MainArea.SetTerrainType("Celt\\forestfloor44_df");
                AddEdgeDecoration("TreeCeltMaple", RandomMap.RandInt(1, 2));
            } else if (RandomMap.NoCaseCompare(regionName, "Celtic Shore")) {
                MainArea.SetTerrainType("Celt\\forestfloor47_df");
                AddEdgeDecoration("TreeCeltBeech", RandomMap.RandInt(1, 2));
            } else if (RandomMap.NoCaseCompare(regionName, "Egyptian Sand")) {
                MainArea.SetTerrainType("Egyptian\\forestfloor01_df");
                AddEdgeDecoration("TreeEgyptianPalm", RandomMap.RandInt(1, 2));
            } else if (RandomMap.NoCaseCompare(regionName, "Egyptian Marsh")) {
                MainArea.SetTerrainType("Egyptian\\forestfloor01_df");
                AddEdgeDecoration("TreeEgyptianPalm", RandomMap.RandInt(1, 2));
            } else if (RandomMap.NoCaseCompare(regionName, "Egyptian Rock")) {
                MainArea.SetTerrainType("Egyptian\\forestfloor01_df");
                AddEdgeDecoration("TreeEgyptianSycamore", RandomMap.RandInt(1, 2));
            } else if (RandomMap.NoCaseCompare(regionName, "Persian Rock")) {
                MainArea.SetTerrainType("Persian\\PersianRock_ForestFloor_df");
                AddEdgeDecoration("TreeEgyptianSycamore", RandomMap.RandInt(1, 2));
            } else if (RandomMap.NoCaseCompare(regionName, "Minoan Crete")) {
                MainArea.SetTerrainType("Minoan\\forestfloor51_df");
                AddEdgeDecoration("TreeMinoanOlive", RandomMap.RandInt(1, 2));
            } else if (RandomMap.NoCaseCompare(regionName, "Persian Valley")) {
                MainArea.SetTerrainType("Persian\\PersianValley_ForestFloor_df");
                AddEdgeDecoration("TreePersianSycamore", RandomMap.RandInt(1, 2));
            } else if (RandomMap.NoCaseCompare(regionName, "Celtic Autumn")) {
                MainArea.SetTerrainType("Celeste\\AutumnForestFloor44_df");
                AddEdgeDecoration("TreeAutumnMaple", RandomMap.RandInt(1, 2));
            } else if (RandomMap.NoCaseCompare(regionName, "Northern Tundra")) {
                MainArea.SetTerrainType("Celt\\TundraForestFloor51_df");
                AddEdgeDecoration("TreeTundraWillow", RandomMap.RandInt(1, 2));
            } else if (RandomMap.NoCaseCompare(regionName, "Roman Inland")) {
                MainArea.SetTerrainType("Roman\\RomanForestFloor21_df");
                AddEdgeDecoration("TreeRomanPine", RandomMap.RandInt(1, 2));
            } else if (RandomMap.NoCaseCompare(regionName, "Roman Country")) {
                MainArea.SetTerrainType("Roman\\RomanCountryForestFloor01_df");
                AddEdgeDecoration("TreeRomanSycamore", RandomMap.RandInt(1, 2));
            } else {
                MainArea.SetTerrainType("Greek\\forestfloor11_df");
                AddEdgeDecoration("TreeGreekPine", RandomMap.RandInt(1, 2));
                if (RandomMap.RandInt(0, 1) == 0) {
                    AddInsideDecoration("Env_GreekBush", RandomMap.RandInt(1, 3));
                } else {
                    AddInsideDecoration("Env_GreekRocks", RandomMap.RandInt(1, 3));
                }
            }
        }
    }
    /// <summary>
    /// Holds the player's age plus one level for each of eleven tech categories.
    /// </summary>
    public struct TechLevelSet {
        public int PlayerAge;
        public int TOW_TechLevel;
        public int WAL_TechLevel;
        public int ECO_TechLevel;
        public int ARM_TechLevel;
        public int HAL_TechLevel;
        public int INF_TechLevel;
        public int ARC_TechLevel;
        public int CAV_TechLevel;
        public int NAV_TechLevel;
        public int SIE_TechLevel;
        public int SPC_TechLevel;
        /// <summary>
        /// Sets the age and every category to the same value. For example, new TechLevelSet(2)
        /// gives PlayerAge 2 and every *_TechLevel 2.
        /// </summary>
        public TechLevelSet(int defaultLevel) {
            PlayerAge = defaultLevel;
            TOW_TechLevel = defaultLevel;
            WAL_TechLevel = defaultLevel;
            ECO_TechLevel = defaultLevel;
            ARM_TechLevel = defaultLevel;
            HAL_TechLevel = defaultLevel;
            INF_TechLevel = defaultLevel;
            ARC_TechLevel = defaultLevel;
            CAV_TechLevel = defaultLevel;
            NAV_TechLevel = defaultLevel;
            SIE_TechLevel = defaultLevel;
            SPC_TechLevel = defaultLevel;
        }
    }
    /// <summary>
    /// Describes one trainable unit: its type name, champion tech, minimum age, which factory kind
    /// makes it, and its class, role and attack style.
    /// </summary>
    public struct UnitTechInfo {
        public string UnitType;
        public int ChampionTech;
        public int MinAge;
        public FactorySubType SubType;
        public bool IsAdvisor;
        public UnitClassType UnitClass;
        public UnitRoleType UnitRole;
        public UnitAttackInfo Attack;
        public UnitTechInfo(string strUnitType, int nChampionTech, int nMinAge, FactorySubType nSubType, bool bIsAdvisor, UnitClassType nClass, UnitRoleType nRole, UnitAttackInfo nUnitAttackInfo) {
            UnitType = strUnitType;
            ChampionTech = nChampionTech;
            MinAge = nMinAge;
            SubType = nSubType;
            IsAdvisor = bIsAdvisor;
            UnitClass = nClass;
            UnitRole = nRole;
            Attack = nUnitAttackInfo;
        }
    }
    /// <summary>
    /// Describes a production building; SubType classifies the building itself, while
    /// UnitProductionType names the FactorySubType of units it produces.
    /// </summary>
    public struct FactoryTechInfo {
        public string FactoryType;
        public int MinAge;
        public FactorySubType SubType;
        public FactorySubType UnitProductionType;
        public FactoryTechInfo(string strFactoryType, int nMinAge, FactorySubType nSubType, FactorySubType nUnitProductionType) {
            FactoryType = strFactoryType;
            MinAge = nMinAge;
            SubType = nSubType;
            UnitProductionType = nUnitProductionType;
        }
    }
    /// <summary>
    /// Links a building to a tech ID, its minimum age, the MiscTechType category it belongs to, and
    /// whether the tech is auto-granted.
    /// </summary>
    public struct MiscTechInfo {
        public string BuildingType;
        public int TechID;
        public int MinAge;
        public MiscTechType TechType;
        public bool IsAutoGranted;
        public MiscTechInfo(string strBuildingType, int nTechID, int nMinAge, MiscTechType nTechType, bool bIsAutoGranted) {
            BuildingType = strBuildingType;
            TechID = nTechID;
            MinAge = nMinAge;
            TechType = nTechType;
            IsAutoGranted = bIsAutoGranted;
        }
    }
    public struct MilestoneTechInfo {
        public string MilestoneTech;
        public int TechID;
        public MilestoneTechInfo(string strMilestoneTech, int nTechID) {
            MilestoneTech = strMilestoneTech;
            TechID = nTechID;
        }
    }
    /// <summary>
    /// Mutable two-axis value with X and Z components. The parameterless constructor leaves both at
    /// default(T), for example 0 for int.
    /// </summary>
    public class Vector<T> {
        public T X { get; set; }
        public T Z { get; set; }
        public Vector() { }
        public Vector(T newX, T newZ) {
            X = newX;
            Z = newZ;
        }
    }
    /// <summary>
    /// One unit type with a count. MaintainCount is -1 unless the three-argument constructor
    /// supplies it.
    /// </summary>
    public struct UnitDataSet {
        public string UnitType;
        public int UnitCount;
        public int MaintainCount;
        public UnitDataSet(string strUnitType, int nUnitCount) {
            UnitType = strUnitType;
            UnitCount = nUnitCount;
            MaintainCount = -1;
        }
        public UnitDataSet(string strUnitType, int nUnitCount, int nMaintainCount) {
            UnitType = strUnitType;
            UnitCount = nUnitCount;
            MaintainCount = nMaintainCount;
        }
        /// <summary>
        /// Chooses UnitCount from the five per-tier counts by nTier. For example, nTier 3 with
        /// counts 2, 4, 6, 8, 10 gives 6. A tier outside 1 to 5 matches no case and leaves
        /// UnitCount at 1.
        /// </summary>
        public UnitDataSet(string strUnitType, int nUnitCountT1, int nUnitCountT2, int nUnitCountT3, int nUnitCountT4, int nUnitCountT5, int nTier) {
            UnitType = strUnitType;
            UnitCount = 1;
            MaintainCount = -1;
            switch (nTier) {
                case 1:
                    UnitCount = nUnitCountT1;
                    break;
                case 2:
                    UnitCount = nUnitCountT2;
                    break;
                case 3:
                    UnitCount = nUnitCountT3;
                    break;
                case 4:
                    UnitCount = nUnitCountT4;
                    break;
                case 5:
                    UnitCount = nUnitCountT5;
                    break;
            }
        }
    }
    /// <summary>
    /// Settings for one wave: its start time, owning player, the unit mix, how many groups spawn
    /// and the interval between them, plus spawn and target location names.
    /// </summary>
    public struct WaveDataSet {
        /// <summary>
        /// The fields are readonly, but the lists are stored by reference, so their contents can
        /// still be changed through other references.
        /// </summary>
        public readonly List<string> SpawnLocList;
        public readonly List<string> TargetLocList;
        public readonly float GroupInterval;
        public readonly int GroupCount;
        public readonly List<UnitDataSet> UnitData;
        public readonly float StartAt;
        public readonly int Player;
        public WaveDataSet(float startAt, int player, List<UnitDataSet> unitData, int groupCount, float groupInterval, List<string> spawnLocList, List<string> targetLocList) {
            StartAt = startAt;
            Player = player;
            GroupCount = groupCount;
            GroupInterval = groupInterval;
            UnitData = unitData;
            SpawnLocList = spawnLocList;
            TargetLocList = targetLocList;
        }
    }
    /// <summary>
    /// Values start at 1, not 0.
    /// </summary>
    public enum EnumGameOfUnit : int {
        Early = 1,
        Mid = 2,
        Late = 3,
    }
    /// <summary>
    /// Factory and unit kinds used by UnitTechInfo, FactoryTechInfo and RandomInfo. The values run
    /// without gaps from 0 to 13.
    /// </summary>
    public enum FactorySubType : int {
        INF01 = 0,
        INF02 = 1,
        ARC01 = 2,
        ARC02 = 3,
        CAV01 = 4,
        CAV02 = 5,
        NAV01 = 6,
        SIE01 = 7,
        SPC01 = 8,
        SPC02 = 9,
        SPC03 = 10,
        OFC01 = 11,
        FORT = 12,
        PALI = 13,
    }
    /// <summary>
    /// Its eleven values, 0 to 10, follow the same category order as the tech level fields in
    /// TechLevelSet after PlayerAge.
    /// </summary>
    public enum MiscTechType : int {
        TechTOW = 0,
        TechWAL = 1,
        TechECO = 2,
        TechARM = 3,
        TechHAL = 4,
        TechINF = 5,
        TechARC = 6,
        TechCAV = 7,
        TechNAV = 8,
        TechSIE = 9,
        TechSPC = 10,
    }
    /// <summary>
    /// Numbers 0 through 68 with no gaps, so a field's number follows its position in this list.
    /// </summary>
    public enum ModifyProtoUnitFields : int {
        Hitpoints = 0,
        Speed = 1,
        LOS = 2,
        TrainPoints = 3,
        BuildPoints = 4,
        MaxContained = 5,
        PopulationCount = 6,
        PopCapAddition = 7,
        Lifespan = 8,
        RechargeTime = 9,
        BuildLimit = 10,
        Range = 11,
        MinimumRange = 12,
        HealingRate = 13,
        HealingRange = 14,
        CostGold = 15,
        CostWood = 16,
        CostFood = 17,
        CostStone = 18,
        CostHomeCityResources = 19,
        CostXP = 20,
        CostShips = 21,
        CarryCapacityGold = 22,
        CarryCapacityWood = 23,
        CarryCapacityFood = 24,
        CarryCapacityStone = 25,
        CarryCapacityHomeCityResources = 26,
        CarryCapacityXP = 27,
        CarryCapacityShips = 28,
        ArmorHack = 29,
        ArmorPierce = 30,
        ArmorCrush = 31,
        HandAttackHack = 32,
        HandAttackPierce = 33,
        HandAttackCrush = 34,
        RangedAttackHack = 35,
        RangedAttackPierce = 36,
        RangedAttackCrush = 37,
        HandBonusVsHero = 38,
        HandBonusVsAbstractCavalry = 39,
        HandBonusVsAbstractInfantry = 40,
        HandBonusVsAbstractArcher = 41,
        HandBonusVsAbstractSiege = 42,
        HandBonusVsTower = 43,
        HandBonusVsShip = 44,
        HandBonusVsBuilding = 45,
        HandBonusVsAbstractVillager = 46,
        HandBonusVsHuntable = 47,
        RangedBonusVsHero = 48,
        RangedBonusVsAbstractCavalry = 49,
        RangedBonusVsAbstractInfantry = 50,
        RangedBonusVsAbstractArcher = 51,
        RangedBonusVsAbstractSiege = 52,
        RangedBonusVsTower = 53,
        RangedBonusVsShip = 54,
        RangedBonusVsBuilding = 55,
        RangedBonusVsAbstractVillager = 56,
        RangedBonusVsHuntable = 57,
        HitPercent = 58,
        HitPercentDamageMultiplier = 59,
        HitPercentType = 60,
        BuildingWorkRate = 61,
        ResearchPoints = 62,
        BuildBounty = 63,
        PopulationCapBonus = 64,
        PopulationCapExtra = 65,
        RevealLOS = 66,
        WorkRateSpecific = 67,
        XPRate = 68,
    }
    /// <summary>
    /// A factory kind paired with a minimum and a maximum age.
    /// </summary>
    public struct RandomInfo {
        public FactorySubType ThisFactory;
        public int MinAge;
        public int MaxAge;
    }
    /// <summary>
    /// Per-terrain choices: textures and mixes, tree and decoration types, fish, one animal type
    /// per role with a suggested count for each, a bird type, lighting set names, and flags for PvP
    /// use and placing herdables in skirmish.
    /// </summary>
    public struct TerrainData {
        public string BaseMix;
        public string ForestMix;
        public string ForestType;
        public string WaterType;
        public string CliffType;
        public string Standard01TreeType;
        public string Standard02TreeType;
        public string Standard2x2TreeType;
        public string Alt2x2TreeType;
        public string StragglerTreeType;
        public string GrassBladesType;
        public string ForestTerrainTexture;
        public string FishType;
        public string PredatorType;
        public string DangerousType;
        public string HerdableType;
        public string HuntableType;
        public int SuggestedPredatorNum;
        public int SuggestedDangerousNum;
        public int SuggestedHerdableNum;
        public int SuggestedHuntableNum;
        public string BirdType;
        public List<string> LightingSets;
        public bool AllowedInPvP;
        public TerrainPickerRegionType RegionType;
        public bool PlaceHerdablesInSkirmish;
    }
    public enum TerrainPickerRegionType : int {
        Greek = 0,
        Egypt = 1,
        Celt = 2,
    }
    public enum UnitAttackInfo : int {
        None = 0,
        Melee = 1,
        Ranged = 2,
        Both = 3,
    }
    public enum UnitClassType : int {
        Infantry = 0,
        Archery = 1,
        Cavalry = 2,
        Siege = 3,
        Priest = 4,
        Ship = 5,
    }
    public enum UnitRoleType : int {
        Basic = 0,
        AntiInfantry = 1,
        AntiArchery = 2,
        AntiCavalry = 3,
        Ranged = 4,
        Heavy = 5,
        Ram = 6,
        RangedSiege = 7,
        Trebuchet = 8,
        HealOnly = 9,
        Unique = 10,
        Convert = 11,
        AntiShip = 12,
        AdvisorUnit = 13,
        Any = 14,
    }
    public enum timeOfDay : int {
        eTimeOfDayMorning = 0,
        eTimeOfDayNoon = 1,
        eTimeOfDayAfternoon = 2,
        eTimeOfDayEvening = 3,
        eTimeOfDayRandom = 4,
        /// <summary>
        /// Equal to the number of entries before it, including eTimeOfDayRandom.
        /// </summary>
        eNumTimesOfDay = 5,
    }
}
