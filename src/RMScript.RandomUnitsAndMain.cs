/*
 * Main reads its settings from the map variables, loads the scenario, places the main player and,
 * in co-op, a second human player, gives them starting villagers, schedules thirteen naval waves
 * and then sets up each human player. Main stops early with a failure status when scenarioFile is
 * empty. Human setup forbids all of the civ's tabled units and techs, then allows the storehouse
 * and guard tower and sets the four age techs. The GetRandomUnit overloads choose a civ-specific
 * unit for an early, mid or late stage. Each choice goes through
 * Core_GetCivUnitBySubTypeNoAdvisors, which falls back to Core_GetCivUnitBySubType when nothing
 * matches. AddSpecialEnemyBoosts and ForcePlayerAgeUp strengthen AI players and raise ages through
 * triggers.
 */
using System;
using System.Collections.Generic;

public partial class RMScript : RandomMap
{
    //boosting specialized enemy.
    private void AddSpecialEnemyBoosts(bool bIsElite, bool bIsLegendary, int nTeam, bool upgradeTech)
    {
        // Player 0 is skipped, and only non-human players of nTeam are changed.
        for (int i = 1; i < cNumberPlayers; i++)
        {
            if (GetPlayerTeam(i) == nTeam)
            {
                if (!IsPlayerHuman(i))
                {
                    // Adds a flat 15000 hitpoints to the fortress, with no fractional change, so
                    // UtilsCT_ModifyUnitHealth leaves out the fraction effect.
                    UtilsCT_ModifyUnitHealth(i, UtilsCH_GetFortress(i), 15000f, 0f);

                    if (bIsLegendary)
                    {
                        // 0.5 adds half the base value to each of the fortress's ranged hack,
                        // pierce and crush attacks.
                        UtilsCT_ModifyUnitRangedDPS(i, UtilsCH_GetFortress(i), 0f, 0.5f, 0.5f, 0.5f);
                    }

                    if (bIsLegendary)
                    {
                        UtilsCT_ModifyUnitHealth(i, UtilsCH_GetGuardtower(i), 5000f, 0f);
                        UtilsCT_ModifyUnitRangedDPS(i, UtilsCH_GetGuardtower(i), 0f, 0.5f, 0.5f, 0.5f);
                    }

                    // When the SetWallsAndTowersToAgeS variable is set, it takes precedence over
                    // the elite and legendary settings for walls and towers.
                    if (VariableGet("SetWallsAndTowersToAgeS", false))
                    {
                        SetWallsAndTowersToAgeS(i);
                    }
                    else if (bIsElite || bIsLegendary)
                    {
                        // Sets the wall and tower techs of all four ages, on one trigger, for
                        // elite or legendary maps.
                        CreateTrigger("p" + i + "setWallsAndTowersToAge4", true, true);
                        for (int age = 1; age <= 4; age++)
                        {
                            TriggerEffect_SetTechStatus(i, UtilsCH_GetMiscTechByTypeAndAge(i, MiscTechType.TechWAL, age), 2);
                            TriggerEffect_SetTechStatus(i, UtilsCH_GetMiscTechByTypeAndAge(i, MiscTechType.TechTOW, age), 2);
                        }
                    }

                    if (upgradeTech)
                    {
                        // These are the times at which the age techs and misc techs for ages 1 to
                        // 4 are set. A legendary map halves each one: 480 becomes 240 and 1800
                        // becomes 900.
                        float age1Time = 480f;
                        float age2Time = 900f;
                        float age3Time = 1200f;
                        float age4Time = 1800f;
                        if (bIsLegendary)
                        {
                            age1Time = 240f;
                            age2Time = 450f;
                            age3Time = 600f;
                            age4Time = 900f;
                        }
                        // This creates four timed triggers, one per age, each with withAge true,
                        // so each one also sets the age techs up to that set's PlayerAge.
                        UtilsCH_UpgradeTech(i, new TechLevelSet(1), age1Time, true);
                        UtilsCH_UpgradeTech(i, new TechLevelSet(2), age2Time, true);
                        UtilsCH_UpgradeTech(i, new TechLevelSet(3), age3Time, true);
                        UtilsCH_UpgradeTech(i, new TechLevelSet(4), age4Time, true);
                    }
                }
            }
        }
    }

    private void SetWallsAndTowersToAgeS(int playerId)
    {
        CreateTrigger("p" + playerId + "setWallsAndTowersToAgeS", true, true);
        // 53, 54 and 268 are the age 1 to age 3 tower techs in the Civ tables.
        TriggerEffect_SetTechStatus(playerId, 53, 2);
        TriggerEffect_SetTechStatus(playerId, 54, 2);
        TriggerEffect_SetTechStatus(playerId, 268, 2);
        // A Celtic player gets its own age 1 to age 3 walls, 1502 to 1504, and then 302, which is
        // the age 4 tower in the tables.
        if (UtilsCH_IsCivMatching(playerId, CivType.CELT))
        {
            TriggerEffect_SetTechStatus(playerId, 1502, 2);
            TriggerEffect_SetTechStatus(playerId, 1503, 2);
            TriggerEffect_SetTechStatus(playerId, 1504, 2);
            TriggerEffect_SetTechStatus(playerId, 302, 2);
            return;
        }
        // Every other civ gets the age 1 to age 3 walls 57 to 59 and the age 4 tower 302.
        TriggerEffect_SetTechStatus(playerId, 57, 2);
        TriggerEffect_SetTechStatus(playerId, 58, 2);
        TriggerEffect_SetTechStatus(playerId, 59, 2);
        TriggerEffect_SetTechStatus(playerId, 302, 2);
    }

    private void ForcePlayerAgeUp(int playerId, int age, bool upgradeTech)
    {
        if (upgradeTech)
        {
            // Time 0 sets the misc techs up to age at once, without the age techs.
            UtilsCH_UpgradeTech(playerId, new TechLevelSet(age), 0f);
        }
        // An age below 1 still allows the tech upgrade above, but creates no age trigger.
        if (age < 1)
        {
            return;
        }
        // With age 1 the loop below does not run, so this trigger gets no effects.
        CreateTrigger("UtilsSelmevo_Force_Age_" + age + "_P" + playerId, true, true, false, 4, false, false);
        for (int i = 2; i <= age; i++)
        {
            // The test uses age, not i. A Greek player gets no age techs at any age, and a Celtic
            // player gets none for age 2. For age 3, a Celtic player gets the age 2 and age 3
            // techs.
            if (UtilsCH_IsCivMatching(playerId, CivType.GRK) || (age == 2 && UtilsCH_IsCivMatching(playerId, CivType.CELT)))
            {
                break;
            }
            TriggerEffect_SetTechStatus(playerId, UtilsCH_GetAgeTechID(playerId, i), 2);
        }
    }

    private string Core_GetCivUnitBySubTypeNoAdvisors(int playerId, FactorySubType subType, int nMinAge, int nMaxAge)
    {
        // This method does the same clamping as Core_GetCivUnitBySubType, but writes an Info line
        // for each change. For example, (0, 3) is logged and becomes (1, 3).
        if (nMinAge < 1)
        {
            Info("UtilsCH Core_GetCivUnitBySubType: Invalid nMinAge... Forcing to Value 1");
            nMinAge = 1;
        }
        if (nMinAge > nMaxAge)
        {
            Info("UtilsCH Core_GetCivUnitBySubType: Invalid nMinAge... Forcing to Value nMaxAge");
            nMinAge = nMaxAge;
        }
        string playerCiv = GetPlayerCiv(playerId);
        // An unknown civ name is logged and mapped to index 0, the Greek tables.
        int civ = Array.LastIndexOf(m_CivNameArray, playerCiv);
        if (civ < 0)
        {
            Info("UtilsCH Core_GetCivUnitBySubType: Invalid CivArrayIndex... Forcing to Value 0");
            civ = 0;
        }
        string unitType = "INVALID";
        // The static constructor fills every entry of both tables, so these null checks can only
        // catch a table left without an entry.
        if (m_MILITARY_UNITS[civ] == null)
        {
            Info("UtilsCH Core_GetCivUnitBySubType: m_MILITARY_UNITS has no valid entry for CivArrayIndex[" + civ + "]");
            return unitType;
        }
        if (m_MILITARY_FACTORIES[civ] == null)
        {
            Info("UtilsCH Core_GetCivUnitBySubType: m_MILITARY_FACTORIES has no valid entry for CivArrayIndex[" + civ + "]");
            return unitType;
        }
        List<string> units = new List<string>();
        FactorySubType unitProductionType = m_MILITARY_FACTORIES[civ][(int)subType].UnitProductionType;
        // This is the same filter as Core_GetCivUnitBySubType, except that units marked IsAdvisor
        // are left out.
        foreach (UnitTechInfo unitTechInfo in m_MILITARY_UNITS[civ])
            if (unitTechInfo.SubType == unitProductionType && !unitTechInfo.IsAdvisor && unitTechInfo.MinAge >= nMinAge && unitTechInfo.MinAge <= nMaxAge)
            {
                units.Add(m_CivPrefixArray[civ] + unitTechInfo.UnitType);
            }

        if (units.Count > 0)
        {
            unitType = units[RandInt(0, units.Count - 1)];
        }
        else if (nMinAge == nMaxAge && nMinAge > 1)
        {
            // The fallbacks call Core_GetCivUnitBySubType, so advisors are allowed from the first
            // retry on. For example, a Greek (2, 2) INF01 request has no match and becomes (1, 1),
            // which yields Gr_Inf_Spearman.
            unitType = Core_GetCivUnitBySubType(playerId, subType, nMinAge - 1, nMinAge - 1);
        }
        else if (nMinAge != 1 || nMaxAge != 4)
        {
            unitType = Core_GetCivUnitBySubType(playerId, subType, 1, 4);
        }
        // The chosen unit is logged, including "INVALID".
        Info("UtilsCH Core_GetCivUnitBySubType: CIV[" + playerCiv + "]SubType[" + unitProductionType + "] UnitType[" + unitType + "]");
        return unitType;
    }

    public string GetRandomUnit(int playerId, List<RandomInfo> randomList)
    {
        // An empty list throws an exception, because otherwise there would be nothing to pick from
        // below.
        if (randomList.Count < 1)
        {
            throw new Exception("Invalid randomList");
        }

        List<string> units = new List<string>();

        foreach (var info in randomList)
        {
            // Each entry resolves to exactly one unit before the final draw. This means an entry's
            // weight does not depend on how many units match it, and a repeated entry doubles its
            // chance.
            string unit = Core_GetCivUnitBySubTypeNoAdvisors(playerId, info.ThisFactory, info.MinAge, info.MaxAge);
            units.Add(unit);
        }
        // Makes one uniform draw among the per-entry results.
        return units[RandInt(0, units.Count - 1)];
    }
    public string GetRandomUnit(int playerId, int minAge, int maxAge, List<FactorySubType> factorySubTypes)
    {
        if (factorySubTypes.Count < 1)
        {
            throw new Exception("Invalid factorySubTypes");
        }

        List<string> units = new List<string>();

        foreach (var factorySubType in factorySubTypes)
        {
            // As above, one unit per subtype. For example, {INF01, INF01, ARC01, CAV01} gives a
            // barracks unit half of the time.
            string unit = Core_GetCivUnitBySubTypeNoAdvisors(playerId, factorySubType, minAge, maxAge);
            units.Add(unit);
        }
        return units[RandInt(0, units.Count - 1)];
    }

    public string GetRandomUnit(int playerId, int minAge, int maxAge, bool alsoSiege)
    {
        // Archery, cavalry and infantry are the base subtypes for every civ.
        List<FactorySubType> subTypes =
            new List<FactorySubType>()
            {
                FactorySubType.ARC01,
                FactorySubType.CAV01,
                FactorySubType.INF01
            };
        switch (GetPlayerCiv(playerId))
        {
            case "Egyptian":
                // Only Egyptian and Persian players with minAge of at least 3 get their extra
                // subtype, FORT or INF02.
                if (minAge >= 3)
                {
                    subTypes.Add(FactorySubType.FORT);
                }
                break;
            case "Persian":
                if (minAge >= 3)
                {
                    subTypes.Add(FactorySubType.INF02);
                }
                break;
            default:
                break;
        }

        if (alsoSiege)
        {
            // Siege is added only when minAge is exactly 3 (SIE01) or 4 (PALI). Other values of
            // minAge add no siege.
            switch (minAge)
            {
                case 3:
                    subTypes.Add(FactorySubType.SIE01);
                    break;
                case 4:
                    subTypes.Add(FactorySubType.PALI);
                    break;
                default:
                    break;
            }
        }
        return GetRandomUnit(playerId, minAge, maxAge, subTypes);
    }
    public string GetRandomUnit(int playerId, EnumGameOfUnit stage, bool autoBuildings)
    {
        // The civ name chooses the per-civ picker. A name outside these six throws an exception.
        switch (GetPlayerCiv(playerId))
        {
            case "Greek":
                return GreekRandomUnit(playerId, stage, autoBuildings);
            case "Egyptian":
                return EgyptianRandomUnit(playerId, stage, autoBuildings);
            case "Celtic":
                return CelticsRandomUnit(playerId, stage, autoBuildings);
            case "Persian":
                return PersianRandomUnit(playerId, stage, autoBuildings);
            case "Babylonian":
                return BabylonianRandomUnit(playerId, stage, autoBuildings);
            case "Norse":
                return NorseRandomUnit(playerId, stage, autoBuildings);
            default:
                throw new Exception("Civ Not Supported");
        }
    }

    public string GetRandomUnit(int playerId, EnumGameOfUnit stage)
    {
        // This overload never takes the autoBuildings siege branches.
        return GetRandomUnit(playerId, stage, false);
    }

    private string GreekRandomUnit(int playerId, EnumGameOfUnit stage, bool autoBuildings)
    {
        switch (stage)
        {
            case EnumGameOfUnit.Early:
                // Within ages 1 to 2, Greek INF01 yields only Inf_Spearman, ARC01 only Arc_Archer
                // and CAV01 only Cav_Horseman. Spearman therefore comes up half of the time.
                return GetRandomUnit(playerId, 1, 2, new List<FactorySubType>() { FactorySubType.INF01, FactorySubType.INF01, FactorySubType.ARC01, FactorySubType.CAV01 });
            case EnumGameOfUnit.Mid:
                // Each entry has its own age band. Greek INF01 has no unit at age 2, so that entry
                // falls back to age 1 and gives Gr_Inf_Spearman.
                return GetRandomUnit(playerId, new List<RandomInfo>
                {
                    new RandomInfo()
                    {
                        MinAge = 2,
                        MaxAge = 2,
                        ThisFactory = FactorySubType.INF01,
                    },
                    new RandomInfo()
                    {
                        MinAge = 3,
                        MaxAge = 3,
                        ThisFactory = FactorySubType.INF01,
                    },
                    new RandomInfo()
                    {
                        MinAge = 2,
                        MaxAge = 3,
                        ThisFactory = FactorySubType.ARC01,
                    },
                    new RandomInfo()
                    {
                        MinAge = 3,
                        MaxAge = 3,
                        ThisFactory = FactorySubType.CAV01,
                    },
                });
            case EnumGameOfUnit.Late:
                if (autoBuildings)
                {
                    // With autoBuildings, a coin flip sends half of the late picks to
                    // GetRandomSiege.
                    if (RandInt(1, 2) == 2)
                    {
                        return GetRandomSiege(playerId);
                    }
                    return GetRandomUnit(playerId, 4, 4, new List<FactorySubType>() { FactorySubType.CAV01, FactorySubType.ARC01 });
                }
                // Greek CAV01 and ARC01 have no age 4 units, so those entries fall back to lower
                // ages: Cav_Horseman at age 2 and Arc_Slinger at age 3.
                return GetRandomUnit(playerId, 4, 4, new List<FactorySubType>() { FactorySubType.SIE01, FactorySubType.CAV01, FactorySubType.ARC01 });
            default:
                throw new Exception("No stage found");
        }
    }
    private string EgyptianRandomUnit(int playerId, EnumGameOfUnit stage, bool autoBuildings)
    {
        switch (stage)
        {
            case EnumGameOfUnit.Early:
                return GetRandomUnit(playerId, 1, 2, new List<FactorySubType>() { FactorySubType.INF01, FactorySubType.INF01, FactorySubType.ARC01, FactorySubType.CAV01 });
            case EnumGameOfUnit.Mid:
                // Cavalry fills three of the five entries, so a late-age-3 Egyptian mid pick is
                // cavalry 60 % of the time.
                return GetRandomUnit(playerId, 3, 3, new List<FactorySubType>() { FactorySubType.CAV01, FactorySubType.CAV01, FactorySubType.CAV01, FactorySubType.FORT, FactorySubType.SPC02 });
            case EnumGameOfUnit.Late:
                if (autoBuildings)
                {
                    if (RandInt(1, 2) == 2)
                    {
                        return GetRandomSiege(playerId);
                    }
                    // In the Egyptian table, FORT at age 3 is Inf_Guardian and at age 4 is
                    // Arc_Marksman, so each comes up half of the time.
                    return GetRandomUnit(playerId, new List<RandomInfo>{
                        new RandomInfo()
                        {
                            MinAge = 3,
                            MaxAge = 3,
                            ThisFactory = FactorySubType.FORT,
                        },
                        new RandomInfo()
                        {
                            MinAge = 4,
                            MaxAge = 4,
                            ThisFactory = FactorySubType.FORT,
                        },
                    });
                }
                return GetRandomUnit(playerId, new List<RandomInfo>{
                        new RandomInfo()
                        {
                            MinAge = 3,
                            MaxAge = 3,
                            ThisFactory = FactorySubType.FORT,
                        },
                        new RandomInfo()
                        {
                            MinAge = 4,
                            MaxAge = 4,
                            ThisFactory = FactorySubType.FORT,
                        },
                        new RandomInfo()
                        {
                            MinAge = 4,
                            MaxAge = 4,
                            ThisFactory = FactorySubType.SIE01,
                        }
            });
            default:
                throw new Exception("No Stage Found");
        }
    }
    private string CelticsRandomUnit(int playerId, EnumGameOfUnit stage, bool autoBuildings)
    {
        switch (stage)
        {
            case EnumGameOfUnit.Early:
                return GetRandomUnit(playerId, 1, 2, new List<FactorySubType>() { FactorySubType.INF01, FactorySubType.INF01, FactorySubType.ARC01, FactorySubType.SPC01 });
            case EnumGameOfUnit.Mid:
                return GetRandomUnit(playerId, 2, 3, new List<FactorySubType>() { FactorySubType.INF01, FactorySubType.INF01, FactorySubType.INF01, FactorySubType.ARC01, FactorySubType.ARC01, FactorySubType.SPC01, FactorySubType.CAV01 });
            case EnumGameOfUnit.Late:
                // RandInt(1, 3) == 3 gives siege one time in three, only with autoBuildings.
                if (autoBuildings && RandInt(1, 3) == 3)
                {
                    return GetRandomSiege(playerId);
                }
                return GetRandomUnit(playerId, 3, 4, new List<FactorySubType>() { FactorySubType.INF01, FactorySubType.CAV01 });
            default:
                throw new Exception("No Stage Found");
        }


    }
    private string PersianRandomUnit(int playerId, EnumGameOfUnit stage, bool autoBuildings)
    {
        switch (stage)
        {
            case EnumGameOfUnit.Early:
                return GetRandomUnit(playerId, 1, 2, new List<FactorySubType>() { FactorySubType.INF01, FactorySubType.ARC01, FactorySubType.CAV01 });
            case EnumGameOfUnit.Mid:
                return GetRandomUnit(playerId, new List<RandomInfo>()
                {
                    new RandomInfo()
                    {
                        MinAge = 1,
                        MaxAge = 1,
                        ThisFactory =FactorySubType.INF01,
                    },
                    new RandomInfo()
                    {
                        MinAge = 3,
                        MaxAge =3,
                        ThisFactory =FactorySubType.INF02,
                    },
                    new RandomInfo()
                    {
                        MinAge = 3,
                        MaxAge =3,
                        ThisFactory =FactorySubType.ARC01,
                    },
                    new RandomInfo()
                    {
                        MinAge = 2,
                        MaxAge =3,
                        ThisFactory =FactorySubType.CAV01,
                    },
                });
            case EnumGameOfUnit.Late:
                // Persian late siege uses SIE01 at ages 3 and 4, Sie_Ram or Sie_Catapult, rather
                // than GetRandomSiege, so Persian siege here never yields the PALI unit.
                if (autoBuildings && RandInt(1, 3) == 3)
                {
                    return GetRandomUnit(playerId, new List<RandomInfo>()
                    {
                        new RandomInfo()
                        {
                            MinAge = 3,
                            MaxAge =3,
                            ThisFactory =FactorySubType.SIE01,
                        },
                        new RandomInfo()
                        {
                            MinAge = 4,
                            MaxAge =4,
                            ThisFactory =FactorySubType.SIE01,
                        },
                    });
                }
                return GetRandomUnit(playerId, 4, 4, new List<FactorySubType>() { FactorySubType.CAV01, FactorySubType.SIE01 });
            default:
                throw new Exception("No Stage Found");
        }
    }
    private string BabylonianRandomUnit(int playerId, EnumGameOfUnit stage, bool autoBuildings)
    {
        switch (stage)
        {
            case EnumGameOfUnit.Early:
                return GetRandomUnit(playerId, 1, 2, new List<FactorySubType>() { FactorySubType.INF01, FactorySubType.ARC01, FactorySubType.CAV01 });
            case EnumGameOfUnit.Mid:
                return GetRandomUnit(playerId, 2, 3, new List<FactorySubType>() { FactorySubType.ARC01, FactorySubType.CAV01 });
            case EnumGameOfUnit.Late:
                if (autoBuildings && RandInt(1, 3) == 3)
                {
                    return GetRandomSiege(playerId);
                }
                return GetRandomUnit(playerId, 4, 4, new List<FactorySubType>() { FactorySubType.INF01, FactorySubType.CAV01 });
            default:
                throw new Exception("No Stage Found");
        }
    }
    private string NorseRandomUnit(int playerId, EnumGameOfUnit stage, bool autoBuildings)
    {
        switch (stage)
        {
            case EnumGameOfUnit.Early:
                return GetRandomUnit(playerId, 1, 2, new List<FactorySubType>() { FactorySubType.INF01, FactorySubType.INF01, FactorySubType.INF01, FactorySubType.ARC01, FactorySubType.CAV01, FactorySubType.CAV02 });
            case EnumGameOfUnit.Mid:
                return GetRandomUnit(playerId, 2, 3, new List<FactorySubType>() { FactorySubType.INF01, FactorySubType.INF01, FactorySubType.INF01, FactorySubType.ARC01, FactorySubType.CAV01 });
            case EnumGameOfUnit.Late:
                // The siege chance is one in four with autoBuildings. Of the remaining picks, one
                // in three returns the Berserker directly.
                if (autoBuildings && RandInt(1, 4) == 4)
                {
                    return GetRandomSiege(playerId);
                }
                if (RandInt(1, 3) == 3)
                {
                    return "No_Inf_Berserker";
                }
                // Norse INF01 at age 4 holds only Inf_Berserker, so this path also yields
                // No_Inf_Berserker.
                return GetRandomUnit(playerId, 4, 4, new List<FactorySubType>() { FactorySubType.INF01 });
            default:
                throw new Exception("No Stage Found");
        }
    }
    private string GetRandomSiege(int playerId)
    {
        // For ages 3 to 4, SIE01 gives a ram or catapult where the civ has them, and PALI gives
        // Sie_BoltThrower. Each subtype is half of the draw.
        List<FactorySubType> types = new List<FactorySubType> { FactorySubType.SIE01, FactorySubType.PALI };
        return GetRandomUnit(playerId, 3, 4, types);
    }

    public override void Main()
    {
        //Initialize some stuff.
        UtilsGT_PreInit();

        // An empty status text at the smallest progress step marks the start. Main ends at "Done."
        // with 1.0.
        SetStatusText("", 0.01f);
        //Determine repeat, and difficulty
        _bIsLegendary = VariableGet("IsLEGENDARY", false);
        _bIsRepeat = VariableGet("IsREPEAT", false);
        _bIsElite = VariableGet("bIsELITE", false);

        // Without a scenarioFile, Main sets a failure status and returns before anything is
        // placed.
        string scenarioFile = VariableGet("scenarioFile", "");
        if (string.IsNullOrEmpty(scenarioFile))
        {
            SetStatusText("Failed to load. Invalid scenarioFile.", 1.0f);
            return;
        }

        // The terrain is taken before the scenario is loaded, and beautifying is skipped after it.
        GetTerrain("Greek Inland");
        InitializeFromScenario(scenarioFile);
        SetSkipBeautify(true);

        Class questTargets = new Class("questTargets");
        PlaceExternalObjects(questTargets, 5f);

        UtilsGT_Init();

        // -1 means the variable is unset. In that case the main player defaults to 1, and an Info
        // line says so.
        _mainPlayerId = VariableGet("MainPlayerID", -1);
        if (_mainPlayerId == -1)
        {
            Info("No MainPlayerID specified, defaulting to 1");
            _mainPlayerId = 1;
        }
        _coopPlayerId = VariableGet("CoopPlayerID", -1);
        // Co-op needs a CoopPlayerID that is set and whose player is human. Without both, only the
        // main player is placed and set up.
        _isMapCoop = _coopPlayerId != -1 && IsPlayerHuman(_coopPlayerId);

        //PLACE PLAYERS.
        PlacePlayer(_mainPlayerId, 0.565f, 0.39f);
        // Positions are fractions of the map, 0 to 1 on each axis.
        if (_isMapCoop)
        {
            PlacePlayer(_coopPlayerId, 0.31f, 0.56f);
        }
        //PLACE PLAYERS

        //PLACE STARTING UNITS
        if (_isMapCoop)
        {
            ObjectDef villagersDef = new ObjectDef("starting villagers");
            // In co-op each player gets 17 villagers. A single player gets 25 instead.
            villagersDef.AddItem(UtilsCH_GetVillager(_mainPlayerId), 17, 7f);
            // A minimum and maximum distance of 0 place the group at the player's own location.
            villagersDef.SetMinDistance(0f);
            villagersDef.SetMaxDistance(0f);
            villagersDef.PlaceAtLoc(_mainPlayerId, PlayerLocXFraction(_mainPlayerId), PlayerLocZFraction(_mainPlayerId), 1);

            ObjectDef villagersDef2 = new ObjectDef("starting villagers2");
            villagersDef2.AddItem(UtilsCH_GetVillager(_coopPlayerId), 17, 7f);
            villagersDef2.SetMinDistance(0f);
            villagersDef2.SetMaxDistance(0f);
            villagersDef2.PlaceAtLoc(_coopPlayerId, PlayerLocXFraction(_coopPlayerId), PlayerLocZFraction(_coopPlayerId), 1);
        }
        else
        {
            ObjectDef villagersDef = new ObjectDef("starting villagers");
            villagersDef.AddItem(UtilsCH_GetVillager(_mainPlayerId), 25, 9f);
            villagersDef.SetMinDistance(0.0f);
            villagersDef.SetMaxDistance(0.0f);
            villagersDef.PlaceAtLoc(_mainPlayerId, PlayerLocXFraction(_mainPlayerId), PlayerLocZFraction(_mainPlayerId), 1);
        }
        //PLACE STARTING UNITS

        SetupWaves();
        // Runs after the waves, so the human setup triggers are created last.
        PostInitSetup();

        //We are done creating the map
        SetStatusText("Done.", 1.0f);
    }

    public void SetupWaves()
    {
        List<WaveDataSet> waves = new List<WaveDataSet>();

        // Every wave shares these same spawn and target lists.
        List<string> spawnLoc = new List<string>();
        List<string> targetLoc = new List<string>();

        // Each area becomes an "x,z" string of map fractions, the form the trigger effects take.
        // The Player1 to Player4 areas are spawn points, and Quest_Area_C is the only target.
        spawnLoc.Add(UtilsAH_ConvertAreaToTriggerString("Player1"));
        spawnLoc.Add(UtilsAH_ConvertAreaToTriggerString("Player2"));
        spawnLoc.Add(UtilsAH_ConvertAreaToTriggerString("Player3"));
        spawnLoc.Add(UtilsAH_ConvertAreaToTriggerString("Player4"));
        targetLoc.Add(UtilsAH_ConvertAreaToTriggerString("Quest_Area_C"));

        // There are thirteen waves, and their first value rises from 120 to 840. The first wave
        // holds a single trireme.
        waves.Add(new WaveDataSet(120, 8, new List<UnitDataSet>
        {
            new UnitDataSet("Gr_Shp_Trireme"  , 1),
        }, 1, 0, spawnLoc, targetLoc));

        waves.Add(new WaveDataSet(160, 8, new List<UnitDataSet>
        {
            new UnitDataSet("Gr_Shp_Trireme"  , 3),
        }, 1, 0, spawnLoc, targetLoc));

        waves.Add(new WaveDataSet(190, 8, new List<UnitDataSet>
        {
            new UnitDataSet("Gr_Shp_Trireme"  , 3),
        }, 1, 0, spawnLoc, targetLoc));

        waves.Add(new WaveDataSet(240, 8, new List<UnitDataSet>
        {
            new UnitDataSet("Gr_Shp_FireShip"  , 6),
        }, 1, 0, spawnLoc, targetLoc));

        waves.Add(new WaveDataSet(280, 8, new List<UnitDataSet>
        {
            new UnitDataSet("Gr_Shp_Trireme"  , 3),
        }, 1, 0, spawnLoc, targetLoc));

        waves.Add(new WaveDataSet(340, 8, new List<UnitDataSet>
        {
            new UnitDataSet("Gr_Shp_FireShip"  , 4),
        }, 1, 0, spawnLoc, targetLoc));

        waves.Add(new WaveDataSet(380, 8, new List<UnitDataSet>
        {
            new UnitDataSet("Gr_Shp_Trireme"  , 7),
        }, 1, 0, spawnLoc, targetLoc));

        waves.Add(new WaveDataSet(420, 8, new List<UnitDataSet>
        {
            new UnitDataSet("Gr_Shp_FireShip"  , 8),
            new UnitDataSet("Gr_Shp_Trireme"  , 8),
        }, 1, 0, spawnLoc, targetLoc));

        waves.Add(new WaveDataSet(480, 8, new List<UnitDataSet>
        {
            new UnitDataSet("Gr_Shp_FireShip"  , 12),
        }, 1, 0, spawnLoc, targetLoc));

        waves.Add(new WaveDataSet(580, 8, new List<UnitDataSet>
        {
            new UnitDataSet("Gr_Shp_Trireme"  , 13),
        }, 1, 0, spawnLoc, targetLoc));

        // A unit type can appear in more than one set, and each UnitDataSet stays a separate entry
        // in UnitData.
        waves.Add(new WaveDataSet(720, 8, new List<UnitDataSet>
        {
            new UnitDataSet("Gr_Shp_FireShip"  , 4),
            new UnitDataSet("Gr_Shp_CatTrireme"  , 4),
            new UnitDataSet("Gr_Shp_CatTrireme"  , 1),

        }, 1, 0, spawnLoc, targetLoc));

        waves.Add(new WaveDataSet(790, 8, new List<UnitDataSet>
        {
            new UnitDataSet("Gr_Shp_FireShip"  , 12),
            new UnitDataSet("Gr_Shp_Trireme"  , 12),
            new UnitDataSet("Gr_Shp_Trireme"  , 12),
        }, 1, 0, spawnLoc, targetLoc));

        waves.Add(new WaveDataSet(840, 8, new List<UnitDataSet>
        {
            new UnitDataSet("Gr_Shp_FireShip"  , 20),
            new UnitDataSet("Gr_Shp_Trireme"  , 8),
            new UnitDataSet("Gr_Shp_CatTrireme"  , 4),
            new UnitDataSet("Gr_Shp_CatTrireme"  , 4),
        }, 1, 0, spawnLoc, targetLoc));


        foreach (var wave in waves)
        {
            // Only StartAt, Player, UnitData and the two location lists of each wave are passed
            // on.
            UtilsWA_SpawnWave(wave.StartAt, wave.Player, wave.UnitData, wave.SpawnLocList, wave.TargetLocList);
        }
    }

    private void PostInitSetup()
    {
        if (_isMapCoop)
        {
            // The log line shows CoopPlayerID only for co-op maps.
            Info("MAP SETTINGS: bIsREPEAT:[" + _bIsRepeat.ToString() + "], bIsELITE:[" + _bIsElite.ToString() + "], bIsLEGENDARY:[" + _bIsLegendary.ToString() + "], region:[" + region + "], MainPlayerID:[" + _mainPlayerId + "], CoopPlayerID:[" + _coopPlayerId + "]");
        }
        else
        {
            Info("MAP SETTINGS: bIsREPEAT:[" + _bIsRepeat.ToString() + "], bIsELITE:[" + _bIsElite.ToString() + "], bIsLEGENDARY:[" + _bIsLegendary.ToString() + "], region:[" + region + "], MainPlayerID:[" + _mainPlayerId + "]");
        }

        // The shared setup receives the three difficulty flags read in Main.
        CommonMapSetup(_bIsRepeat, _bIsElite, _bIsLegendary);

        SetupHumanPlayer(_mainPlayerId);
        if (_isMapCoop)
        {
            // The co-op player gets the same restrictions and forced ages as the main player.
            SetupHumanPlayer(_coopPlayerId);
        }
    }

    private void SetupHumanPlayer(int playerId)
    {
        //Setup forbidden buildings
        UtilsCH_ForbidAllUnits(playerId);
        // Tech is disabled before the storehouse and guard tower are allowed again. Each of these
        // calls creates its own trigger.
        UtilsCH_DisableAllCivTech(playerId);
        UtilsCH_EnableUnitTypeBySuffix(playerId, "Bldg_StoreHouse");
        UtilsCH_EnableUnitTypeBySuffix(playerId, "Bldg_GuardTower");
        // The four age effects below are added to this newly created trigger.
        CreateTrigger("Force_Age_4_P" + playerId, true, true, false, 4, false, false);

        // Age techs 1 to 4 are set to status 2, after the disabling trigger above has set them to
        // m_TechStatusInactive.
        TriggerEffect_SetTechStatus(playerId, UtilsCH_GetAgeTechID(playerId, 1), 2);
        TriggerEffect_SetTechStatus(playerId, UtilsCH_GetAgeTechID(playerId, 2), 2);
        TriggerEffect_SetTechStatus(playerId, UtilsCH_GetAgeTechID(playerId, 3), 2);
        TriggerEffect_SetTechStatus(playerId, UtilsCH_GetAgeTechID(playerId, 4), 2);
    }
}
