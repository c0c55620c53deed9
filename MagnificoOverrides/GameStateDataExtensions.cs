/*
 * Helpers over the game state that draw cards, filter a player's enabled cards, find regions
 * reachable over land within a region group, list regions by owner, and judge whether an attacker
 * can damage a defending region. The damage check counts the attacker's enabled cards of several
 * types and combines four conditions through StaticUtils.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public static class GameStateDataExtensions {
    public static List<Card> GetEnabledCardsOfType(this Player player, CardType cardType) {
        return (player.enabledCards.FindAll((Card c) => c.type == cardType));
    }

    /// <summary>
    /// Removing the card shifts every later card down by one, so the list's order is kept apart
    /// from the drawn card.
    /// </summary>
    public static Card DrawCard(this List<Card> deck, int cardPosition) {
        // Positions outside 0 to Count-1 throw before the list is touched.
        if (cardPosition >= deck.Count || cardPosition < 0)
            throw new IndexOutOfRangeException("No " + cardPosition + " in " + deck);
        var card = deck[cardPosition];
        deck.RemoveAt(cardPosition);
        return card;
    }

	/// <summary>
	/// Depth-first search. The result set also serves as the visited set, so each region is
	/// expanded at most once and cycles end. The start region is added only if some region in the
	/// group links back to it.
	/// </summary>
	public static void FindMoves(this GameStateData gsd, ICollection<int> regionGroup, int startRegionID, HashSet<int> result) {
	    foreach(var regionID in regionGroup) {
	        if (gsd.adjacencyMatrix.GetLandAdjacency(startRegionID, regionID) && !result.Contains(regionID)) {
	            result.Add(regionID);
	            FindMoves(gsd, regionGroup, regionID, result);
	        }
	    }
	}
	
	public static Validity CanBeDamaged(this GameStateData gsd, int attackerID, int attackerRegionID, int defenderID, int defenderRegionID, 
	                                    int[] attackerArmy, int[] defenderArmy) {
	    var numAttGreatCannons = gsd.players[attackerID].GetEnabledCardsOfType(CardType.GREAT_CANNON).Count;
	    var numAttMultiGuns = gsd.players[attackerID].GetEnabledCardsOfType(CardType.MULTI_GUN).Count;
	    var numAttBombards = gsd.players[attackerID].GetEnabledCardsOfType(CardType.BOMBARD).Count;
	    var numAttCannonLighters = gsd.players[attackerID].GetEnabledCardsOfType(CardType.CANNON_LIGHTER).Count;
	    var numAttMultiCannons = gsd.players[attackerID].GetEnabledCardsOfType(CardType.MULTI_CANNON).Count;
	    var attTank = gsd.players[attackerID].GetEnabledCardsOfType(CardType.TANK).FirstOrDefault();
	    // Negative castle levels count as 0 and levels above 5 count as 5.
	    var defCastleLevel = Math.Min(5, gsd.regions[defenderRegionID].castleLevel <= 0 ? 0 : gsd.regions[defenderRegionID].castleLevel);
	    
	    var seaAttackLevelDelta = gsd.adjacencyMatrix.GetSeaAdjacency(attackerRegionID, defenderRegionID) &&
	                              !gsd.adjacencyMatrix.GetLandAdjacency(attackerRegionID, defenderRegionID) ?
	        Math.Min(0, gsd.players[attackerID].GetEnabledCardsOfType(CardType.ARMORED_SHIP).Count - 
	             (gsd.players[defenderID].GetEnabledCardsOfType(CardType.SUBMARINE).Count + 1)) : 0;
	    seaAttackLevelDelta = 0;
	    var tmpAttackerInfantry = Math.Max(attackerArmy[0] + seaAttackLevelDelta, 0);
	    
        // The great cannon test reads the raw castle level, not the clamped one.
        Func<Validity>[] conditions = {
            //Need great cannon
            StaticUtils.ValidityCondition(() => 
                numAttGreatCannons > 0 && gsd.regions[defenderRegionID].castleLevel > 1 && !gsd.greatCannonUsed, 
               Validity.FORCED_RETREAT),
            //Just having infantry enough
            StaticUtils.ValidityCondition(() => tmpAttackerInfantry + Math.Min(tmpAttackerInfantry, numAttMultiGuns) > 
                                              Math.Max(0, defCastleLevel - numAttBombards), Validity.FORCED_RETREAT),            
            //Need at least one war ship to blow up the castle
            StaticUtils.ValidityCondition(() => attackerArmy[1] > 0, Validity.FORCED_RETREAT),            
            //Having enough tanks
            StaticUtils.ValidityCondition(() => 
                                          attTank != null && attackerArmy[2] > 0 && attTank.hits + 2 * numAttMultiCannons 
                                          + numAttCannonLighters > defCastleLevel, Validity.FORCED_RETREAT)
        };
        
        // The conditions are combined with OR, and each one is paired with FORCED_RETREAT.
        return StaticUtils.ValidateConditions(conditions, StaticUtils.ValidateConditionsOperation.OR);
	}

    /// <summary>
    /// Where is deferred, so ownership is read when the result is enumerated, not when this is
    /// called.
    /// </summary>
    public static IEnumerable<Region> RegionsOwnedBy(this GameStateData gsd, int playerID) {
        return gsd.regions.Where((region) => region.ownerID == playerID);
    }

    public static IEnumerable<Region> RegionsWithCastleOwnedBy(this GameStateData gsd, int playerID) {
        return gsd.regions.Where((region) => region.ownerID == playerID && region.castleLevel > 0);
    }
}
