/*
 * Checks whether game actions are legal in a given GameStateData and lists the candidate actions a
 * player could take. Each typed IsValid overload builds an array of Func<Validity> conditions.
 * Each condition pairs a predicate over the state with the Validity code it stands for, and the
 * array is passed to StaticUtils.ValidateConditions with the AND operation. A few action types are
 * OK in every state. The Combinations methods build candidate actions from the current player's
 * regions, cards and coins, and most of them pair each candidate with its validity through
 * ToTuple, which goes through the name-based dispatcher. PlayerTurnPossibleActions gathers seven
 * of these candidate lists for one turn, keyed by action type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MagnificoModel.Actions;

public static class ActionExtensions {

    /// <summary>
    /// Dispatches on the simple name of the runtime type, without namespace, to the typed overload.
    /// The cast is what makes overload resolution pick the specific IsValid; passing the MAction
    /// unchanged would call this method again. A new action class needs its own case here, or
    /// validation throws. A subclass with a name of its own is not matched by its base type's case.
    /// </summary>
    public static Validity IsValid(this MAction action, GameStateData gsd) {
        // ERROR is only a starting value: every case assigns validity, and the default throws.
        var validity = Validity.ERROR;
        switch (action.GetType().Name) {
            case "ActivateProjectAction":
                validity = IsValid((ActivateProjectAction)action, gsd);
                break;
            case "AttackAction":
                validity = IsValid((AttackAction)action, gsd);
                break;
            case "AutoDestructionAction":
                validity = IsValid((AutoDestructionAction)action, gsd);
                break;
            case "BidAction":
                validity = IsValid((BidAction)action, gsd);
                break;
            case "BidChoiceAction":
                validity = IsValid((BidChoiceAction)action, gsd);
                break;
            case "BuildCastleAction":
                validity = IsValid((BuildCastleAction)action, gsd);
                break;
            case "MissileAction":
                validity = IsValid((MissileAction)action, gsd);
                break;
            case "AntiTankBombAction":
                validity = IsValid((AntiTankBombAction)action, gsd);
                break;
            case "DeployMachineAction":
                validity = IsValid((DeployMachineAction)action, gsd);
                break;
            case "EndTurnAction":
                validity = IsValid((EndTurnAction)action, gsd);
                break;
            case "GreatCannonAction":
                validity = IsValid((GreatCannonAction)action, gsd);
                break;
            case "InvasionAction":
                validity = IsValid((InvasionAction)action, gsd);
                break;
            case "MovementAction":
                validity = IsValid((MovementAction)action, gsd);
                break;
            case "ParaAction":
                validity = IsValid((ParaAction)action, gsd);
                break;
            case "PostParaAction":
                validity = IsValid((PostParaAction)action, gsd);
                break;
            case "SelectBaseAction":
                validity = IsValid((SelectBaseAction)action, gsd);
                break;
            case "UpgradeCastleAction":
                validity = IsValid((UpgradeCastleAction)action, gsd);
                break;
            case "WaveConfigurationAction":
                validity = IsValid((WaveConfigurationAction)action, gsd);
                break;
            default:
                throw new Exception(string.Format("IsValid for {0} missing", action.GetType().ToString()));
        }

        return validity;
    }

    /// <summary>
    /// Builds a readable one-line description. It is an extension overload that takes the state, so
    /// it does not replace object.ToString(). Region ids are turned into names by indexing
    /// gsd.regions. Unit counts print as infantry-airplane-tank, so three infantry and one tank
    /// moving from X to Y read "Attack from X to Y with 3-0-1".
    /// </summary>
    public static string ToString(this MAction action, GameStateData gsd) {
        var description = "";
        TypeSwitch.Do(action, (new TypeSwitch.CaseInfo[] { TypeSwitch.Case(delegate (ActivateProjectAction a) {
            description = string.Format("Activation of disabled project {0}", a.cardPosition);
            return;
        }), TypeSwitch.Case(delegate (AttackAction a) {
            description = string.Format("Attack from {0} to {1} with {2}-{3}-{4}", gsd.regions[a.regionID].name, gsd.regions[a.regionID2].name, a.infantry, a.airplane, a.tank);
            return;
        }), TypeSwitch.Case(delegate (AutoDestructionAction a) {
            description = string.Format("Autodestruction of airplanes:{0} tanks:{1}", a.airplaneAutoDestruction, a.tankAutoDestruction);
            return;
        }), TypeSwitch.Case(delegate (BidAction a) {
            description = string.Format("Player bids {0}", a.offer);
            return;
        }), TypeSwitch.Case(delegate (BidChoiceAction a) {
            description = string.Format("Player bid choice {0}", a.cardPosition);
            return;
        }), TypeSwitch.Case(delegate (BuildCastleAction a) {
            description = string.Format("Build castle at {0}", gsd.regions[a.regionID].name);
            return;
        }), TypeSwitch.Case(delegate (MissileAction a) {
            description = string.Format("Player uses {0} airplanes for culverin", a.numberOfUnits);
            return;
        }), TypeSwitch.Case(delegate (AntiTankBombAction a) {
            description = string.Format("Player uses {0} airplanes with anti-tank bomb", a.numberOfUnits);
            return;
        }), TypeSwitch.Case(delegate (DeployMachineAction a) {
            // Only the air machine id prints as airplane; every other machine id takes the other
            // label.
            description = string.Format("Deploy {0} at {1}", a.machineID != (int)AvailableMachines.air ? "carro" : "airplane", gsd.regions[a.regionID].name);
            return;
        }), TypeSwitch.Case(delegate (EndTurnAction a) {
            description = "End Turn";
            return;
        }), TypeSwitch.Case(delegate (GreatCannonAction a) {
            description = string.Format("Use great cannon: {0}", a.useGreatCannon);
            return;
        }), TypeSwitch.Case(delegate (InvasionAction a) {
            description = string.Format("Invasion from {0} to {1} with {2}-{3}-{4}", gsd.regions[a.regionID].name, gsd.regions[a.regionID2].name, a.infantry, a.airplane, a.tank);
            return;
        }), TypeSwitch.Case(delegate (MovementAction a) {
            description = string.Format("Movement from {0} to {1} with {2}-{3}-{4}", gsd.regions[a.regionID].name, gsd.regions[a.regionID2].name, a.infantry, a.airplane, a.tank);
            return;
        }), TypeSwitch.Case(delegate (ParaAction a) {
            description = string.Format("Use paratrooper: {0}", a.usePara);
            return;
        }), TypeSwitch.Case(delegate (PostParaAction a) {
            description = string.Format("Keep airplane attack after paratrooper success: {0}", a.keepAttack);
            return;
        }), TypeSwitch.Case(delegate (SelectBaseAction a) {
            description = string.Format("Selected initial base: {0}", gsd.regions[a.selectedRegionID].name);
            return;
        }), TypeSwitch.Case(delegate (UpgradeCastleAction a) {
            description = string.Format("Upgrade castle at {0}", gsd.regions[a.regionID].name);
            return;
        }), TypeSwitch.Case(delegate (WaveConfigurationAction a) {
            // The nested conditionals map FEAST_OF_ARES to Infantry, CANNAN to Airplanes and
            // ANTITANK to Tanks. Any other type, BLITZ included, prints END.
            description = string.Format("Wave configuration: {0}", a.type != (int)WaveType.FEAST_OF_ARES ? a.type != (int)WaveType.CANNAN ? a.type != (int)WaveType.ANTITANK ? "END" : "Tanks" : "Airplanes" : "Infantry");
            return;
        }), TypeSwitch.Default(delegate () {
            description = action.GetType().ToString();
            return;
        }) }));
        return description;
    }

    /// <summary>
    /// Pairs the action with its validity under the current state, which is the shape every
    /// Combinations method returns. The validity is computed once, here, and is not refreshed if
    /// the state changes later.
    /// </summary>
    public static KeyValuePair<MAction, Validity> ToTuple(this MAction action, GameStateData gsd) {
        return new KeyValuePair<MAction, Validity>(action, IsValid(action, gsd));
    }

    /// <summary>
    /// Formats a pair as the action's description, a colon, then kv.Value as string.Format renders
    /// it.
    /// </summary>
    public static string ToString(this KeyValuePair<MAction, Validity> kv, GameStateData gsd) {
        return string.Format("{0}: {1}", ToString(kv.Key, gsd), kv.Value);
    }

    /// <summary>
    /// Card positions index the current player's disabledCards. A position outside 0 to Count-1
    /// gives ERROR before any other check. The player whose id equals magnificoID pays 10 less: a
    /// card with activationCost 60 needs 60 coins from other players and 50 from that player.
    /// </summary>
    public static Validity IsValid(this ActivateProjectAction a, GameStateData gsd) {
        if (a.cardPosition >= 0 && a.cardPosition < gsd.players[gsd.currentPlayerID].disabledCards.Count) {
            var card = gsd.players[gsd.currentPlayerID].disabledCards[a.cardPosition];
            Func<Validity>[] conditions = {StaticUtils.ValidityCondition(delegate () {
                return gsd.players[gsd.currentPlayerID].coins >= card.activationCost - (gsd.currentPlayerID != gsd.magnificoID ? 0 : 10);
            }, Validity.NOT_ENOUGH_MONEY), StaticUtils.ValidityCondition(delegate () {
                // An airplane upgrade needs an enabled airplane card and a free upgrade slot. The
                // count of enabled airplane upgrades must stay below upgradeSlots of the first
                // enabled airplane card: with 2 slots and 2 upgrades enabled the card is refused,
                // and with 1 enabled it passes. The && binds tighter than ||, and the Count > 0
                // test comes first, so First() is reached only when an airplane card exists.
                return !card.IsAirplaneUpgrade() || gsd.players[gsd.currentPlayerID].GetEnabledCardsOfType(CardType.AIRPLANE).Count > 0 && gsd.players[gsd.currentPlayerID].enabledCards.Where(delegate (Card enabledCard) {
                    return enabledCard.IsAirplaneUpgrade();
                }).Count() < gsd.players[gsd.currentPlayerID].GetEnabledCardsOfType(CardType.AIRPLANE).First().upgradeSlots;
            }, Validity.NO_AIRPLANE_PROJECT), StaticUtils.ValidityCondition(delegate () {
                return !card.IsTankUpgrade() || gsd.players[gsd.currentPlayerID].GetEnabledCardsOfType(CardType.TANK).Count > 0;
            }, Validity.NO_TANK_PROJECT), StaticUtils.ValidityCondition(delegate () {
                // Automaton, paratrooper, master constructor, motorized transport and bridge cards
                // are single-copy: each can be activated only while no card of its type is
                // enabled.
                return card.type != CardType.AUTOMATON || gsd.players[gsd.currentPlayerID].GetEnabledCardsOfType(CardType.AUTOMATON).Count == 0;
            }, Validity.MULTIPLE_AUTOMATON), StaticUtils.ValidityCondition(delegate () {
                return card.type != CardType.PARATROOPER || gsd.players[gsd.currentPlayerID].GetEnabledCardsOfType(CardType.PARATROOPER).Count == 0;
            }, Validity.MULTIPLE_PARATROOPER), StaticUtils.ValidityCondition(delegate () {
                // Up to six transmission gears may be enabled. A seventh is refused because the
                // count must be under 6 before activation.
                return card.type != CardType.MECHANICAL_TRANSMISSION_GEAR || gsd.players[gsd.currentPlayerID].GetEnabledCardsOfType(CardType.MECHANICAL_TRANSMISSION_GEAR).Count < 6;
            }, Validity.MAX_MECHANICAL_TRANSMISSION_GEARS), StaticUtils.ValidityCondition(delegate () {
                return card.type != CardType.MASTER_CONSTRUCTOR || gsd.players[gsd.currentPlayerID].GetEnabledCardsOfType(CardType.MASTER_CONSTRUCTOR).Count == 0;
            }, Validity.MULTIPLE_MASTER_CONSTRUCTOR), StaticUtils.ValidityCondition(delegate () {
                return card.type != CardType.MOTORIZED_TRANSPORT || gsd.players[gsd.currentPlayerID].GetEnabledCardsOfType(CardType.MOTORIZED_TRANSPORT).Count == 0;
            }, Validity.MULTIPLE_MOTORIZED_TRANSPORT), StaticUtils.ValidityCondition(delegate () {
                return card.type != CardType.BRIDGE || gsd.players[gsd.currentPlayerID].GetEnabledCardsOfType(CardType.BRIDGE).Count == 0;
            }, Validity.MULTIPLE_BRIDGES)};
            return StaticUtils.ValidateConditions(conditions, StaticUtils.ValidateConditionsOperation.AND);
        }

        return Validity.ERROR;
    }

    /// <summary>
    /// Checks an attack from regionID into regionID2. The current player must own regionID, and
    /// regionID2 must be held by another player, not be empty (-1) and be adjacent to it.
    /// </summary>
    public static Validity IsValid(this AttackAction a, GameStateData gsd) {
        // Starts as ERROR and is overwritten with the result of CanBeDamaged when that condition's
        // delegate runs.
        var canBeDamagedValidity = Validity.ERROR;
        Func<Validity>[] conditions = {StaticUtils.ValidityCondition(delegate () {
            return gsd.currentPlayerID == gsd.regions[a.regionID].ownerID;
        }, Validity.NOT_OWNED_REGION), StaticUtils.ValidityCondition(delegate () {
            return !(gsd.currentPlayerID == gsd.regions[a.regionID2].ownerID);
        }, Validity.DESTINATION_REGION_IS_OWNED), StaticUtils.ValidityCondition(delegate () {
            return !(gsd.regions[a.regionID2].ownerID == -1);
        }, Validity.EMPTY_REGION), StaticUtils.ValidityCondition(delegate () {
            // Compares numberOfAttacks as it stands, so a player with 2 attacks made may still
            // launch one more.
            return gsd.players[gsd.currentPlayerID].numberOfAttacks < 3;
        }, Validity.ATTACKS_INVASIONS_MAX_3), StaticUtils.ValidityCondition(delegate () {
            // Each enabled bridge card lowers the coin requirement by 20 from a base of 50. No
            // bridge needs 50 coins, one needs 30 and two need 10. Three or more make the bound
            // zero or negative, so any balance passes.
            return gsd.players[gsd.currentPlayerID].coins >= 50 - 20 * gsd.players[gsd.currentPlayerID].GetEnabledCardsOfType(CardType.BRIDGE).Count;
        }, Validity.NOT_ENOUGH_MONEY), StaticUtils.ValidityCondition(delegate () {
            return gsd.adjacencyMatrix[a.regionID, a.regionID2];
        }, Validity.NOT_REACHABLE_REGION), StaticUtils.ValidityCondition(delegate () {
            // Infantry must be 1 to 6 and strictly below the origin's count, so at least one
            // infantry stays behind: an origin holding 4 infantry can send 1 to 3.
            return a.infantry > 0;
        }, Validity.INFANTRY_OUT_OF_RANGE), StaticUtils.ValidityCondition(delegate () {
            return a.infantry <= 6;
        }, Validity.INFANTRY_OUT_OF_RANGE), StaticUtils.ValidityCondition(delegate () {
            return a.infantry < gsd.regions[a.regionID].infantry;
        }, Validity.INFANTRY_OUT_OF_RANGE), StaticUtils.ValidityCondition(delegate () {
            // An attack over sea alone, with no land link between the regions, needs enough
            // infantry to beat the defender's submarines. Each enabled armored ship
            // card of the attacker adds one; each submarine card of the defender plus one
            // base point subtracts. For example, 1 infantry with 0 landings against 0 defenses
            // gives 1 + (0 - 1) = 0, which is rejected. 2 infantry gives 1, which passes.
            return !gsd.adjacencyMatrix.GetSeaAdjacency(a.regionID, a.regionID2) || gsd.adjacencyMatrix.GetLandAdjacency(a.regionID, a.regionID2) || a.infantry + (gsd.players[gsd.regions[a.regionID].ownerID].GetEnabledCardsOfType(CardType.ARMORED_SHIP).Count - (gsd.players[gsd.regions[a.regionID2].ownerID].GetEnabledCardsOfType(CardType.SUBMARINE).Count + 1)) > 0;
        }, Validity.SEA_ATTACK_UNEFFECTIVE), StaticUtils.ValidityCondition(delegate () {
            // Airplanes and tanks follow the same pattern. A positive count needs an enabled card
            // of that type, and the count must lie between 0 and what the origin holds. Together
            // they may not exceed six, a cap separate from the infantry cap.
            return a.airplane <= 0 || gsd.players[gsd.currentPlayerID].GetEnabledCardsOfType(CardType.AIRPLANE).Count > 0;
        }, Validity.NO_AIRPLANE_PROJECT), StaticUtils.ValidityCondition(delegate () {
            return a.airplane <= gsd.regions[a.regionID].airplane;
        }, Validity.AIRPLANE_OUT_OF_RANGE), StaticUtils.ValidityCondition(delegate () {
            return a.airplane >= 0;
        }, Validity.AIRPLANE_OUT_OF_RANGE), StaticUtils.ValidityCondition(delegate () {
            return a.tank <= 0 || gsd.players[gsd.currentPlayerID].GetEnabledCardsOfType(CardType.TANK).Count > 0;
        }, Validity.NO_TANK_PROJECT), StaticUtils.ValidityCondition(delegate () {
            return a.tank <= gsd.regions[a.regionID].tank;
        }, Validity.TANK_OUT_OF_RANGE), StaticUtils.ValidityCondition(delegate () {
            return a.tank >= 0;
        }, Validity.TANK_OUT_OF_RANGE), StaticUtils.ValidityCondition(delegate () {
            return a.airplane + a.tank <= 6;
        }, Validity.AIRPLANE_TANK_MAX_6), delegate () {
            // The reason CanBeDamaged gives is reported as it is.
            canBeDamagedValidity = gsd.CanBeDamaged(gsd.currentPlayerID, a.regionID, gsd.regions[a.regionID2].ownerID, a.regionID2, new int[] { a.infantry, a.airplane, a.tank }, new int[] { gsd.regions[a.regionID2].infantry, gsd.regions[a.regionID2].airplane, gsd.regions[a.regionID2].tank });
            return canBeDamagedValidity;
        }, StaticUtils.ValidityCondition(delegate () {
            // The target's owner must hold more than one region, so an attack on a player's only
            // region is refused.
            return gsd.RegionsOwnedBy(gsd.regions[a.regionID2].ownerID).Count() > 1;
        }, Validity.LAST_REGION)};
        return StaticUtils.ValidateConditions(conditions, StaticUtils.ValidateConditionsOperation.AND);
    }

    /// <summary>
    /// Autodestruction, missile, anti-tank bomb, end turn, great cannon, para and post-para actions
    /// are OK in any state; for these types only the choices themselves are listed.
    /// </summary>
    public static Validity IsValid(this AutoDestructionAction a, GameStateData gsd) {
        return Validity.OK;
    }

    /// <summary>
    /// An offer must be at least 10 and no more than the current player's coins. Both failures
    /// report ERROR rather than a specific code.
    /// </summary>
    public static Validity IsValid(this BidAction a, GameStateData gsd) {
        Func<Validity>[] conditions = {StaticUtils.ValidityCondition(delegate () {
            return gsd.players[gsd.currentPlayerID].coins >= a.offer;
        }, Validity.ERROR), StaticUtils.ValidityCondition(delegate () {
            return a.offer >= 10;
        }, Validity.ERROR)};
        return StaticUtils.ValidateConditions(conditions, StaticUtils.ValidateConditionsOperation.AND);
    }

    /// <summary>
    /// A position from 0 to Count-1 picks a card from auctionDeck; an airplane or tank card is
    /// refused while the player already has an enabled card of that type. Position -1 with a
    /// non-empty deck is refused for the player whose id equals magnificoID. Any other case adds no
    /// condition, so the result is whatever ValidateConditions returns for an empty array.
    /// </summary>
    public static Validity IsValid(this BidChoiceAction a, GameStateData gsd) {
        var conditions = new List<Func<Validity>>();
        if (a.cardPosition >= 0 && a.cardPosition < gsd.auctionDeck.Count) {
            var selectedCard = gsd.auctionDeck[a.cardPosition];
            conditions.Add(StaticUtils.ValidityCondition(delegate () {
                return selectedCard.type != CardType.AIRPLANE || gsd.players[gsd.currentPlayerID].GetEnabledCardsOfType(CardType.AIRPLANE).Count == 0;
            }, Validity.ERROR));
            conditions.Add(StaticUtils.ValidityCondition(delegate () {
                return selectedCard.type != CardType.TANK || gsd.players[gsd.currentPlayerID].GetEnabledCardsOfType(CardType.TANK).Count == 0;
            }, Validity.ERROR));
        } else if (a.cardPosition == -1 && gsd.auctionDeck.Count > 0) {
            conditions.Add(StaticUtils.ValidityCondition(delegate () {
                return !(gsd.currentPlayerID == gsd.magnificoID);
            }, Validity.ERROR));
        }

        return StaticUtils.ValidateConditions(conditions.ToArray(), StaticUtils.ValidateConditionsOperation.AND);
    }

    /// <summary>
    /// A castle can be built only in an owned region at castleLevel 0 that was not conquered this
    /// turn and has no castle built this turn. The player must not have built a castle this turn,
    /// and liveMapData must still have a castle available. The cost is 100 coins, or 90 for
    /// magnificoID.
    /// </summary>
    public static Validity IsValid(this BuildCastleAction a, GameStateData gsd) {
        Func<Validity>[] conditions = {StaticUtils.ValidityCondition(delegate () {
            return !gsd.players[gsd.currentPlayerID].castleBuiltInThisTurn;
        }, Validity.CASTLE_JUST_BUILT_IN_TURN), StaticUtils.ValidityCondition(delegate () {
            return !gsd.regions[a.regionID].justConquered;
        }, Validity.REGION_JUST_CONQUERED_IN_TURN), StaticUtils.ValidityCondition(delegate () {
            return gsd.regions[a.regionID].ownerID == gsd.currentPlayerID;
        }, Validity.NOT_OWNED_REGION), StaticUtils.ValidityCondition(delegate () {
            return gsd.regions[a.regionID].castleLevel == 0;
        }, Validity.CASTLE_PRESENT), StaticUtils.ValidityCondition(delegate () {
            return gsd.players[gsd.currentPlayerID].coins >= (gsd.currentPlayerID != gsd.magnificoID ? 100 : 90);
        }, Validity.NOT_ENOUGH_MONEY), StaticUtils.ValidityCondition(delegate () {
            return gsd.liveMapData.availableCastles > 0;
        }, Validity.NO_MORE_CASTLES), StaticUtils.ValidityCondition(delegate () {
            return !gsd.regions[a.regionID].castleJustBuild;
        }, Validity.CASTLE_JUST_BUILT_IN_TURN)};
        return StaticUtils.ValidateConditions(conditions, StaticUtils.ValidateConditionsOperation.AND);
    }

    public static Validity IsValid(this MissileAction a, GameStateData gsd) {
        return Validity.OK;
    }

    public static Validity IsValid(this AntiTankBombAction a, GameStateData gsd) {
        return Validity.OK;
    }

    /// <summary>
    /// Both machine ids share one set of rules; the id only chooses which error code is reported,
    /// and any id other than air gets the tank variant. The region must be owned, hold a castle not
    /// built this turn, and not have been conquered this turn.
    /// </summary>
    public static Validity IsValid(this DeployMachineAction a, GameStateData gsd) {
        Func<Validity>[] conditions = {StaticUtils.ValidityCondition(delegate () {
            return gsd.regions[a.regionID].ownerID == gsd.currentPlayerID;
        }, Validity.NOT_OWNED_REGION), StaticUtils.ValidityCondition(delegate () {
            // A machine can only be deployed in a region with a castle.
            return gsd.regions[a.regionID].castleLevel > 0;
        }, Validity.CASTLE_NOT_PRESENT), StaticUtils.ValidityCondition(delegate () {
            return !gsd.regions[a.regionID].castleJustBuild;
        }, a.machineID != (int)AvailableMachines.air ? Validity.TANK_CASTLE_JUST_BUILT_IN_TURN : Validity.AIRPLANE_CASTLE_JUST_BUILT_IN_TURN), StaticUtils.ValidityCondition(delegate () {
            return !gsd.regions[a.regionID].justConquered;
        }, a.machineID != (int)AvailableMachines.air ? Validity.TANK_REGION_JUST_CONQUERED_IN_TURN : Validity.AIRPLANE_REGION_JUST_CONQUERED_IN_TURN), StaticUtils.ValidityCondition(delegate () {
            // A region takes one machine deployment, or two once the player has an enabled master
            // constructor card. With machineDeployedCount at 1, a deployment passes only with that
            // card. The cost is 50 coins, or 40 for magnificoID.
            return gsd.regions[a.regionID].machineDeployedCount < (gsd.players[gsd.currentPlayerID].GetEnabledCardsOfType(CardType.MASTER_CONSTRUCTOR).Count <= 0 ? 1 : 2);
        }, a.machineID != (int)AvailableMachines.air ? Validity.TANK_MACHINE_ALREADY_DEPLOYED : Validity.AIRPLANE_MACHINE_ALREADY_DEPLOYED), StaticUtils.ValidityCondition(delegate () {
            return gsd.players[gsd.currentPlayerID].coins >= (gsd.currentPlayerID != gsd.magnificoID ? 50 : 40);
        }, a.machineID != (int)AvailableMachines.air ? Validity.TANK_NOT_ENOUGH_MONEY : Validity.AIRPLANE_NOT_ENOUGH_MONEY), StaticUtils.ValidityCondition(delegate () {
            // The airplane machine needs an enabled airplane card and the tank machine an enabled
            // tank card; other ids are held to neither.
            return a.machineID != (int)AvailableMachines.air || gsd.players[gsd.currentPlayerID].GetEnabledCardsOfType(CardType.AIRPLANE).Count > 0;
        }, Validity.NO_AIRPLANE_PROJECT), StaticUtils.ValidityCondition(delegate () {
            return a.machineID != (int)AvailableMachines.tank || gsd.players[gsd.currentPlayerID].GetEnabledCardsOfType(CardType.TANK).Count > 0;
        }, Validity.NO_TANK_PROJECT)};
        return StaticUtils.ValidateConditions(conditions, StaticUtils.ValidateConditionsOperation.AND);
    }

    public static Validity IsValid(this EndTurnAction a, GameStateData gsd) {
        return Validity.OK;
    }

    public static Validity IsValid(this GreatCannonAction a, GameStateData gsd) {
        return Validity.OK;
    }

    /// <summary>
    /// An invasion moves into an empty region (ownerID -1) adjacent to an owned origin and costs 10
    /// coins. It is refused once numberOfAttacks reaches 3, the same limit attacks use. Unlike
    /// attacks, infantry has no upper bound of six here, and airplanes and tanks have no combined
    /// cap. The only bound is what the origin holds, with at least one infantry left behind.
    /// </summary>
    public static Validity IsValid(this InvasionAction a, GameStateData gsd) {
        Func<Validity>[] conditions = {StaticUtils.ValidityCondition(delegate () {
            return gsd.currentPlayerID == gsd.regions[a.regionID].ownerID;
        }, Validity.NOT_CURRENT_PLAYER), StaticUtils.ValidityCondition(delegate () {
            return gsd.regions[a.regionID2].ownerID == -1;
        }, Validity.NOT_EMPTY_REGION), StaticUtils.ValidityCondition(delegate () {
            return gsd.players[gsd.currentPlayerID].coins >= 10;
        }, Validity.NOT_ENOUGH_MONEY), StaticUtils.ValidityCondition(delegate () {
            return gsd.adjacencyMatrix[a.regionID, a.regionID2];
        }, Validity.NOT_REACHABLE_REGION), StaticUtils.ValidityCondition(delegate () {
            return a.infantry > 0 && a.infantry < gsd.regions[a.regionID].infantry;
        }, Validity.INFANTRY_OUT_OF_RANGE), StaticUtils.ValidityCondition(delegate () {
            return a.airplane == 0 || gsd.players[gsd.currentPlayerID].GetEnabledCardsOfType(CardType.AIRPLANE).Count > 0;
        }, Validity.NO_AIRPLANE_PROJECT), StaticUtils.ValidityCondition(delegate () {
            return a.airplane <= gsd.regions[a.regionID].airplane && !(a.airplane < 0);
        }, Validity.AIRPLANE_OUT_OF_RANGE), StaticUtils.ValidityCondition(delegate () {
            return a.tank == 0 || gsd.players[gsd.currentPlayerID].GetEnabledCardsOfType(CardType.TANK).Count > 0;
        }, Validity.NO_TANK_PROJECT), StaticUtils.ValidityCondition(delegate () {
            return a.tank <= gsd.regions[a.regionID].tank && !(a.tank < 0);
        }, Validity.TANK_OUT_OF_RANGE), StaticUtils.ValidityCondition(delegate () {
            return gsd.players[gsd.currentPlayerID].numberOfAttacks < 3;
        }, Validity.ATTACKS_INVASIONS_MAX_3)};
        return StaticUtils.ValidateConditions(conditions, StaticUtils.ValidateConditionsOperation.AND);
    }

    /// <summary>
    /// Collects the indices of the current player's regions and lets FindMoves fill
    /// landReachableIDs from the origin using that list. The destination must be in that set or
    /// sea-adjacent to the origin. Origin and destination must both belong to the current player
    /// and must differ.
    /// </summary>
    public static Validity IsValid(this MovementAction a, GameStateData gsd) {
        // The indexed Select keeps each region's position in gsd.regions, and actions use that
        // position as the region id.
        var ownedRegionIDs = gsd.regions.Select((Region region, int index) => {
            return new { region, index };
        }).Where((bundle) => {
            return bundle.region.ownerID == gsd.currentPlayerID;
        }).Select((bundle) => {
            return bundle.index;
        }).ToArray();
        var landReachableIDs = new HashSet<int>();
        gsd.FindMoves(ownedRegionIDs, a.regionID, landReachableIDs);
        Func<Validity>[] conditions = {StaticUtils.ValidityCondition(delegate () {
            return !(gsd.players[gsd.currentPlayerID].GetEnabledCardsOfType(CardType.AIRPLANE).Count == 0 && a.airplane > 0);
        }, Validity.NO_AIRPLANE_PROJECT), StaticUtils.ValidityCondition(delegate () {
            return !(gsd.players[gsd.currentPlayerID].GetEnabledCardsOfType(CardType.TANK).Count == 0 && a.tank > 0);
        }, Validity.NO_TANK_PROJECT), StaticUtils.ValidityCondition(delegate () {
            // A movementState of 2 or more blocks any further movement.
            return gsd.players[gsd.currentPlayerID].movementState < 2;
        }, Validity.MOVEMENTS_NOT_PACKED), StaticUtils.ValidityCondition(delegate () {
            return gsd.adjacencyMatrix.GetSeaAdjacency(a.regionID, a.regionID2) || landReachableIDs.Contains(a.regionID2);
        }, Validity.NOT_REACHABLE_REGION), StaticUtils.ValidityCondition(delegate () {
            return gsd.currentPlayerID == gsd.regions[a.regionID].ownerID;
        }, Validity.NOT_OWNED_REGION), StaticUtils.ValidityCondition(delegate () {
            return gsd.regions[a.regionID].ownerID == gsd.regions[a.regionID2].ownerID;
        }, Validity.DESTINATION_REGION_IS_OWNED), StaticUtils.ValidityCondition(delegate () {
            return !(a.regionID == a.regionID2);
        }, Validity.ORIGIN_EQUALS_DESTINATION_REGION), StaticUtils.ValidityCondition(delegate () {
            // Zero infantry is allowed as long as some airplane or tank moves, which the last
            // condition enforces. At least one infantry must stay in the origin.
            return a.infantry >= 0;
        }, Validity.INFANTRY_OUT_OF_RANGE), StaticUtils.ValidityCondition(delegate () {
            return a.infantry < gsd.regions[a.regionID].infantry;
        }, Validity.INFANTRY_OUT_OF_RANGE), StaticUtils.ValidityCondition(delegate () {
            return a.airplane <= 0 || gsd.players[gsd.currentPlayerID].GetEnabledCardsOfType(CardType.AIRPLANE).Count > 0;
        }, Validity.NO_AIRPLANE_PROJECT), StaticUtils.ValidityCondition(delegate () {
            return a.airplane <= gsd.regions[a.regionID].airplane;
        }, Validity.AIRPLANE_OUT_OF_RANGE), StaticUtils.ValidityCondition(delegate () {
            return a.airplane >= 0;
        }, Validity.AIRPLANE_OUT_OF_RANGE), StaticUtils.ValidityCondition(delegate () {
            return a.tank <= 0 || gsd.players[gsd.currentPlayerID].GetEnabledCardsOfType(CardType.TANK).Count > 0;
        }, Validity.NO_TANK_PROJECT), StaticUtils.ValidityCondition(delegate () {
            return a.tank <= gsd.regions[a.regionID].tank;
        }, Validity.TANK_OUT_OF_RANGE), StaticUtils.ValidityCondition(delegate () {
            return a.tank >= 0;
        }, Validity.TANK_OUT_OF_RANGE), StaticUtils.ValidityCondition(delegate () {
            // Rejects an empty 0-0-0 move.
            return a.infantry > 0 || a.tank > 0 || a.airplane > 0;
        }, Validity.UNIT_TYPE_OUT_OF_RANGE)};
        return StaticUtils.ValidateConditions(conditions, StaticUtils.ValidateConditionsOperation.AND);
    }

    public static Validity IsValid(this ParaAction a, GameStateData gsd) {
        return Validity.OK;
    }

    public static Validity IsValid(this PostParaAction a, GameStateData gsd) {
        return Validity.OK;
    }

    /// <summary>
    /// A starting base must be unowned, and no region land-adjacent to it may be owned. The loop
    /// tests every region index against the selection, and the first owned neighbour returns ERROR.
    /// </summary>
    public static Validity IsValid(this SelectBaseAction a, GameStateData gsd) {
        if (gsd.regions[a.selectedRegionID].ownerID != -1) {
            return Validity.ERROR;
        }

        for (int regionIndex = 0; regionIndex < gsd.regions.Count; regionIndex++) {
            if (gsd.adjacencyMatrix.GetLandAdjacency(a.selectedRegionID, regionIndex) && gsd.regions[regionIndex].ownerID != -1) {
                return Validity.ERROR;
            }
        }

        return Validity.OK;
    }

    /// <summary>
    /// An upgrade needs an owned region whose castle is at level 1 to 4, so level 5 is the cap. The
    /// region must not have been conquered, had its castle built, or been upgraded this turn. The
    /// cost is 50 coins, or 40 for magnificoID.
    /// </summary>
    public static Validity IsValid(this UpgradeCastleAction a, GameStateData gsd) {
        Func<Validity>[] conditions = {StaticUtils.ValidityCondition(delegate () {
            return gsd.regions[a.regionID].ownerID == gsd.currentPlayerID;
        }, Validity.NOT_CURRENT_PLAYER), StaticUtils.ValidityCondition(delegate () {
            return gsd.regions[a.regionID].castleLevel > 0;
        }, Validity.CASTLE_NOT_PRESENT), StaticUtils.ValidityCondition(delegate () {
            return gsd.regions[a.regionID].castleLevel < 5;
        }, Validity.CASTLE_AT_MAX_LEVEL), StaticUtils.ValidityCondition(delegate () {
            return !gsd.regions[a.regionID].justConquered;
        }, Validity.REGION_JUST_CONQUERED_IN_TURN), StaticUtils.ValidityCondition(delegate () {
            return !gsd.regions[a.regionID].castleJustBuild;
        }, Validity.CASTLE_JUST_BUILT_IN_TURN), StaticUtils.ValidityCondition(delegate () {
            return !gsd.regions[a.regionID].castleJustUpgraded;
        }, Validity.CASTLE_ALREADY_UPGRADED), StaticUtils.ValidityCondition(delegate () {
            return gsd.players[gsd.currentPlayerID].coins >= (gsd.currentPlayerID != gsd.magnificoID ? 50 : 40);
        }, Validity.NOT_ENOUGH_MONEY)};
        return StaticUtils.ValidateConditions(conditions, StaticUtils.ValidateConditionsOperation.AND);
    }

    /// <summary>
    /// The type is used as an index into waveTypeUsed and into the temporary army arrays, so each
    /// non-BLITZ wave type maps to one unit slot. BLITZ is refused at waveNumber 0 and is OK
    /// otherwise. Every other type can be chosen once and needs at least one unit in its slot.
    /// </summary>
    public static Validity IsValid(this WaveConfigurationAction a, GameStateData gsd) {
        if (a.type == (int)WaveType.BLITZ && gsd.waveNumber == 0) {
            return Validity.FORCED_WAVE;
        } else if (a.type != (int)WaveType.BLITZ && gsd.waveTypeUsed[a.type]) {
            return Validity.WAVE_ALREADY_USED;
        }

        if (a.type != (int)WaveType.BLITZ) {
            // During a counter-assault the defender's temporary army is read; otherwise the
            // attacker's is.
            var units = gsd.counterAssault ? gsd.tmpArmyDefender[a.type] : gsd.tmpArmyAttacker[a.type];
            if (units == 0) {
                return Validity.UNIT_TYPE_OUT_OF_RANGE;
            }
        }

        return Validity.OK;
    }

    /// <summary>
    /// Gives one candidate per disabled card position, 0 to Count-1, so a player with no disabled
    /// cards gets an empty array.
    /// </summary>
    public static KeyValuePair<MAction, Validity>[] ActivateProjectActionCombinations(GameStateData gsd) {
        var toTuple = new Func<int, KeyValuePair<MAction, Validity>>((int cardPosition) => {
            var action = new ActivateProjectAction();
            action.cardPosition = cardPosition;
            return action.ToTuple(gsd);
        });
        return Enumerable.Range(0, gsd.players[gsd.currentPlayerID].disabledCards.Count).Select(toTuple).ToArray();
    }

    /// <summary>
    /// Yields nothing once the player has made three attacks. Otherwise every owned origin with at
    /// least two infantry is paired with every region from ReachableRegions owned by another
    /// player, and with every unit split within the caps. Tanks run from 0 to min(tanks, 6),
    /// airplanes from 0 to min(airplanes, 6 - tanks), each held at 0 without the matching card, and
    /// infantry from 1 to min(infantry - 1, 6).
    /// </summary>
    public static KeyValuePair<MAction, Validity>[] AttackActionCombinations(GameStateData gsd) {
        var hasAirplane = gsd.players[gsd.currentPlayerID].GetEnabledCardsOfType(CardType.AIRPLANE).Count > 0;
        var hasTank = gsd.players[gsd.currentPlayerID].GetEnabledCardsOfType(CardType.TANK).Count > 0;
        // With both cards and an origin holding 4 infantry, 2 tanks and 5 airplanes: tank 0 allows
        // 6 airplane counts, tank 1 allows 6 and tank 2 allows 5, giving 17. Multiplied by 3
        // infantry counts, that is 51 candidates per target, each validated through ToTuple.
        return gsd.players[gsd.currentPlayerID].numberOfAttacks < 3 ? (from startRegion in gsd.regions.Where(delegate (Region region) {
                return region.ownerID == gsd.currentPlayerID && region.infantry > 1;
            })
            from endRegion in startRegion.ReachableRegions(gsd).Where(delegate (Region region) {
                return region.ownerID != -1 && !(region.ownerID == gsd.currentPlayerID);
            })
            from tank in Enumerable.Range(0, Math.Min(!hasTank ? 0 : startRegion.tank, 6) + 1)
            from airplane in Enumerable.Range(0, Math.Min(!hasAirplane ? 0 : startRegion.airplane, 6 - tank) + 1)
            from infantry in Enumerable.Range(1, Math.Min(startRegion.infantry - 1, 6))
            select new AttackAction {
                regionID = startRegion.regionId,
                regionID2 = endRegion.regionId,
                infantry = infantry,
                airplane = airplane,
                tank = tank
            }.ToTuple(gsd)).ToArray() : new KeyValuePair<MAction, Validity>[0];
    }

    /// <summary>
    /// Lists all four pairs of the two autodestruction flags: true/true, true/false, false/true and
    /// false/false.
    /// </summary>
    public static KeyValuePair<MAction, Validity>[] AutoDestructionActionCombinations(GameStateData gsd) {
        return (new bool[] { true, false }).SelectMany((bool airplaneAutoDestruction) => {
            return new bool[] { true, false };
        }, delegate (bool airplaneAutoDestruction, bool tankAutoDestruction) {
            var action = new AutoDestructionAction();
            action.airplaneAutoDestruction = airplaneAutoDestruction;
            action.tankAutoDestruction = tankAutoDestruction;
            return action.ToTuple(gsd);
        }).ToArray();
    }

    /// <summary>
    /// Offers step by 10, from 10 up to the largest multiple of 10 the player can afford. 45 coins
    /// give 10, 20, 30 and 40, and fewer than 10 coins give none.
    /// </summary>
    public static KeyValuePair<MAction, Validity>[] BidActionCombinations(GameStateData gsd) {
        var toTuple = new Func<int, KeyValuePair<MAction, Validity>>((int offerMul) => {
            var action = new BidAction();
            action.offer = 10 * offerMul;
            return action.ToTuple(gsd);
        });
        return Enumerable.Range(1, gsd.players[gsd.currentPlayerID].coins / 10).Select(toTuple).ToArray();
    }

    /// <summary>
    /// Positions run from -1 to Count-1, so a deck of 3 cards yields -1, 0, 1 and 2.
    /// </summary>
    public static KeyValuePair<MAction, Validity>[] BidChoiceActionCombinations(GameStateData gsd) {
        var toTuple = new Func<int, KeyValuePair<MAction, Validity>>((int auctionDeckPosition) => {
            var action = new BidChoiceAction();
            action.cardPosition = auctionDeckPosition;
            return action.ToTuple(gsd);
        });
        return Enumerable.Range(-1, gsd.auctionDeck.Count + 1).Select(toTuple).ToArray();
    }

    /// <summary>
    /// Gives one candidate per owned region. Regions that already have a castle are still listed
    /// and carry their failure code.
    /// </summary>
    public static KeyValuePair<MAction, Validity>[] BuildCastleCombinations(GameStateData gsd) {
        return gsd.regions.Where(delegate (Region region) {
            return region.ownerID == gsd.currentPlayerID;
        }).Select(delegate (Region buildCastleRegion) {
            var action = new BuildCastleAction();
            action.regionID = buildCastleRegion.regionId;
            return action.ToTuple(gsd);
        }).ToArray();
    }

    /// <summary>
    /// Unit counts run from 0 to passiveArmy[1] inclusive. The anti-tank bomb list below uses the
    /// same slot and range.
    /// </summary>
    public static KeyValuePair<MAction, Validity>[] MissileActionCombinations(GameStateData gsd) {
        var toTuple = new Func<int, KeyValuePair<MAction, Validity>>((int numberOfUnits) => {
            var action = new MissileAction();
            action.numberOfUnits = numberOfUnits;
            return action.ToTuple(gsd);
        });
        return Enumerable.Range(0, gsd.passiveArmy[1] + 1).Select(toTuple).ToArray();
    }

    public static KeyValuePair<MAction, Validity>[] AntiTankBombActionCombinations(GameStateData gsd) {
        var toTuple = new Func<int, KeyValuePair<MAction, Validity>>((int numberOfUnits) => {
            var action = new AntiTankBombAction();
            action.numberOfUnits = numberOfUnits;
            return action.ToTuple(gsd);
        });
        return Enumerable.Range(0, gsd.passiveArmy[1] + 1).Select(toTuple).ToArray();
    }

    /// <summary>
    /// Pairs each owned region with machine ids 0 and 1, giving two candidates per region.
    /// </summary>
    public static KeyValuePair<MAction, Validity>[] DeployMachineActionCombinations(GameStateData gsd) {
        return gsd.regions.Where(delegate (Region region) {
            return region.ownerID == gsd.currentPlayerID;
        }).SelectMany((Region deployMachineRegion) => {
            return Enumerable.Range(0, 2);
        }, delegate (Region deployMachineRegion, int machineID) {
            var action = new DeployMachineAction();
            action.regionID = deployMachineRegion.regionId;
            action.machineID = machineID;
            return action.ToTuple(gsd);
        }).ToArray();
    }

    public static KeyValuePair<MAction, Validity>[] GreatCannonActionCombinations(GameStateData gsd) {
        return new []{ true, false }.Select(delegate (bool useGreatCannon) {
            var action = new GreatCannonAction();
            action.useGreatCannon = useGreatCannon;
            return action.ToTuple(gsd);
        }).ToArray();
    }

    /// <summary>
    /// Built the same way as the attack list, but targets are reachable regions with no owner, and
    /// origins need no minimum infantry. An origin with one infantry gives an empty infantry range
    /// and so no candidates.
    /// </summary>
    public static KeyValuePair<MAction, Validity>[] InvasionActionCombinations(GameStateData gsd) {
        var hasAirplane = gsd.players[gsd.currentPlayerID].GetEnabledCardsOfType(CardType.AIRPLANE).Count > 0;
        var hasTank = gsd.players[gsd.currentPlayerID].GetEnabledCardsOfType(CardType.TANK).Count > 0;
        return gsd.players[gsd.currentPlayerID].numberOfAttacks < 3 ? (from startRegion in gsd.regions.Where(delegate (Region region) {
                return region.ownerID == gsd.currentPlayerID;
            })
            from endRegion in startRegion.ReachableRegions(gsd).Where(delegate (Region region) {
                return region.ownerID == -1;
            })
            from tank in Enumerable.Range(0, Math.Min(!hasTank ? 0 : startRegion.tank, 6) + 1)
            from airplane in Enumerable.Range(0, Math.Min(!hasAirplane ? 0 : startRegion.airplane, 6 - tank) + 1)
            from infantry in Enumerable.Range(1, Math.Min(startRegion.infantry - 1, 6))
            select new InvasionAction {
                regionID = startRegion.regionId,
                regionID2 = endRegion.regionId,
                infantry = infantry,
                airplane = airplane,
                tank = tank
            }.ToTuple(gsd)).ToArray() : new KeyValuePair<MAction, Validity>[0];
    }

    /// <summary>
    /// At movementState 2, a single default MovementAction tagged MOVEMENTS_NOT_PACKED is returned.
    /// Otherwise owned regions are grouped into land islands. Each owned region not yet in an
    /// island seeds a new set, which FindMoves fills over the owned list, so no island is searched
    /// twice.
    /// </summary>
    public static KeyValuePair<MAction, Validity>[] MovementActionCombinations(GameStateData gsd) {
        if (gsd.players[gsd.currentPlayerID].movementState == 2) {
            return new KeyValuePair<MAction, Validity>[] {new KeyValuePair<MAction, Validity>(new MovementAction(), Validity.MOVEMENTS_NOT_PACKED)};
        }

        var ownedRegions = new List<int>();
        for (int regionIndex = 0; regionIndex < gsd.regions.Count; regionIndex++) {
            if (gsd.regions[regionIndex].ownerID == gsd.currentPlayerID) {
                ownedRegions.Add(regionIndex);
            }
        }

        var landIslands = new List<HashSet<int>>();
        foreach (var ownedRegionID in ownedRegions) {
            if (landIslands.All(delegate (HashSet<int> island) {
                return !island.Contains(ownedRegionID);
            })) {
                var landIsland = new HashSet<int>();
                gsd.FindMoves(ownedRegions, ownedRegionID, landIsland);
                landIslands.Add(landIsland);
            }
        }

        var hasAirplane = gsd.players[gsd.currentPlayerID].GetEnabledCardsOfType(CardType.AIRPLANE).Count > 0;
        var hasTank = gsd.players[gsd.currentPlayerID].GetEnabledCardsOfType(CardType.TANK).Count > 0;
        // A destination is any other owned region that is sea-adjacent to the origin or in the
        // same island. Tanks and airplanes each run from 0 to the origin's count, held at 0
        // without the card, with no cap of six. Infantry runs from 0 to count - 1, and the
        // all-zero move is dropped. An origin with 3 infantry, 1 tank and no airplane card gives 2
        // times 3 minus 1, or 5 candidates per destination.
        var combinations = from startIndex in ownedRegions
            from endIndex in ownedRegions.Where(delegate (int i) {
                return i != startIndex && (gsd.adjacencyMatrix.GetSeaAdjacency(startIndex, i) || landIslands.Any(delegate (HashSet<int> landIsland) {
                    return landIsland.Contains(startIndex) && landIsland.Contains(i);
                }));
            })
            from tank in Enumerable.Range(0, (!hasTank ? 0 : gsd.regions[startIndex].tank) + 1)
            from airplane in Enumerable.Range(0, (!hasAirplane ? 0 : gsd.regions[startIndex].airplane) + 1)
            from infantry in Enumerable.Range(0, gsd.regions[startIndex].infantry)
            where infantry + airplane + tank > 0
            select new KeyValuePair<MAction, Validity>(new MovementAction {
                regionID = startIndex,
                regionID2 = endIndex,
                infantry = infantry,
                airplane = airplane,
                tank = tank
            }, Validity.OK);
        return combinations.ToArray();
    }

    /// <summary>
    /// Two candidates: using or not using the paratrooper.
    /// </summary>
    public static KeyValuePair<MAction, Validity>[] ParaActionCombinations(GameStateData gsd) {
        return (new bool[] { true, false }).Select((bool usePara) => {
            var action = new ParaAction();
            action.usePara = usePara;
            return action.ToTuple(gsd);
        }).ToArray();
    }

    /// <summary>
    /// Two candidates: keeping or dropping the airplane attack.
    /// </summary>
    public static KeyValuePair<MAction, Validity>[] PostParaActionCombinations(GameStateData gsd) {
        return (new bool[] { true, false }).Select((bool keepAttack) => {
            var action = new PostParaAction();
            action.keepAttack = keepAttack;
            return action.ToTuple(gsd);
        }).ToArray();
    }

    /// <summary>
    /// Gives one candidate per region index on the map, owned or not; IsValid marks which ones can
    /// serve as a starting base.
    /// </summary>
    public static KeyValuePair<MAction, Validity>[] SelectBaseActionCombinations(GameStateData gsd) {
        var toTuple = new Func<int, KeyValuePair<MAction, Validity>>((int selectedRegionID) => {
            var action = new SelectBaseAction();
            action.selectedRegionID = selectedRegionID;
            return action.ToTuple(gsd);
        });
        return Enumerable.Range(0, gsd.regions.Count).Select(toTuple).ToArray();
    }

    /// <summary>
    /// Gives one candidate per owned region, each validated through ToTuple, as
    /// BuildCastleCombinations does.
    /// </summary>
    public static KeyValuePair<MAction, Validity>[] UpgradeCastleActionCombinations(GameStateData gsd) {
        return gsd.regions.Where(delegate (Region region) {
            return region.ownerID == gsd.currentPlayerID;
        }).Select(delegate (Region upgradeCastleRegion) {
            var action = new UpgradeCastleAction();
            action.regionID = upgradeCastleRegion.regionId;
            return action.ToTuple(gsd);
        }).ToArray();
    }

    /// <summary>
    /// Always returns four candidates in a fixed order: infantry, airplane and tank waves at
    /// indices 0 to 2, then BLITZ at index 3.
    /// </summary>
    public static KeyValuePair<MAction, Validity>[] WaveConfigurationActionCombinations(GameStateData gsd) {
        var combinations = new KeyValuePair<MAction, Validity>[4];
        var infantryWave = new WaveConfigurationAction();
        infantryWave.type = (int)WaveType.FEAST_OF_ARES;
        combinations[0] = infantryWave.ToTuple(gsd);
        var airplaneWave = new WaveConfigurationAction();
        airplaneWave.type = (int)WaveType.CANNAN;
        combinations[1] = airplaneWave.ToTuple(gsd);
        var tankWave = new WaveConfigurationAction();
        tankWave.type = (int)WaveType.ANTITANK;
        combinations[2] = tankWave.ToTuple(gsd);
        var endWave = new WaveConfigurationAction();
        endWave.type = (int)WaveType.BLITZ;
        combinations[3] = endWave.ToTuple(gsd);
        return combinations;
    }

    /// <summary>
    /// Builds the turn's candidate lists for seven action types, keyed by the action's Type. Bids,
    /// wave choices, paratrooper and the other choice actions are not included. Each list reflects
    /// gsd at the moment of the call.
    /// </summary>
    public static Dictionary<Type, KeyValuePair<MAction, Validity>[]> PlayerTurnPossibleActions(int playerID, GameStateData gsd) {
        var actions = new Dictionary<Type, KeyValuePair<MAction, Validity>[]>();
        actions[typeof(AttackAction)] = AttackActionCombinations(gsd);
        actions[typeof(BuildCastleAction)] = BuildCastleCombinations(gsd);
        actions[typeof(DeployMachineAction)] = DeployMachineActionCombinations(gsd);
        actions[typeof(InvasionAction)] = InvasionActionCombinations(gsd);
        actions[typeof(MovementAction)] = MovementActionCombinations(gsd);
        actions[typeof(ActivateProjectAction)] = ActivateProjectActionCombinations(gsd);
        actions[typeof(UpgradeCastleAction)] = UpgradeCastleActionCombinations(gsd);
        return actions;
    }
}
