/*
 * Static helpers the AI uses to score the board held in a GameStateData. Ownership and adjacency
 * queries filter gsd.regions lazily. SingleRegionBorderCount turns one neighbour's units and its
 * owner's enabled cards into a strength figure, which the border-count methods sum or compare over
 * a region's neighbours. AttackOrInvasionReward and CallWithCache store float results in a
 * caller-owned float?[], where null means not yet computed.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace DALNONIX.AsyncAI
{
    public static class Utils
    {
        public static int PlayerRegionCount(GameStateData gsd, int playerID)
        {
            return gsd.regions.Where(region => region.ownerID == playerID).Count();
        }

        public static int PlayerCastleCount(GameStateData gsd, int playerID)
        {
            return gsd.regions.Where(region => region.ownerID == playerID && region.castleLevel > 0).Count();
        }

        public static IEnumerable<int> NeighbouringRegions(GameStateData gsd, int regionID)
        {
            // This query is lazy, so the matrix is read again on each enumeration. A region counts
            // as a neighbour whenever the entry [candidate, regionID] is true.
            return gsd.regions.Where(region => gsd.adjacencyMatrix[region.regionId, regionID]).Select(region => region.regionId);
        }

        public static IEnumerable<int> SpecificPlayerNeighbouringRegions(GameStateData gsd, int regionID, int player)
        {
            return gsd.regions.Where(region => gsd.adjacencyMatrix[region.regionId, regionID] && region.ownerID == player).Select(region => region.regionId);
        }

        // The higher number, more powerful the region is.
        // Represents roughly how hard it is for player with player id to conquer given region
        public static float SingleRegionBorderCount(GameStateData gsd, int regionID, int regionID2)
        {
            float toRet = 1;
            int playerSource = gsd.regions[regionID].ownerID;
            int playerTarget = gsd.regions[regionID2].ownerID;

            // An unowned side returns the fixed weight 1 before gsd.players is ever indexed with
            // -1.
            if (playerSource == -1 || playerTarget == -1)
            {
                return 1;
            }

            // One infantry is always left out. If the two regions touch only by sea, a further 1
            // plus the source owner's armored ships minus the target owner's submarines is
            // removed, but surplus submarines never add soldiers back.
            float soldiers = gsd.regions[regionID2].infantry - 1;
            if (gsd.adjacencyMatrix.GetSeaAdjacency(regionID, regionID2) && !gsd.adjacencyMatrix.GetLandAdjacency(regionID, regionID2))
            {
                soldiers -= Math.Max(0, 1 + gsd.players[playerSource].GetEnabledCardsOfType(CardType.ARMORED_SHIP).Count - gsd.players[playerTarget].GetEnabledCardsOfType(CardType.SUBMARINE).Count);
            }

            float airplane = gsd.regions[regionID2].airplane;
            float tank = gsd.regions[regionID2].tank;

            // Technology and statistics cards, offensive and defensive
            int battleWagons = gsd.players[playerTarget].GetEnabledCardsOfType(CardType.BATTLE_WAGON).Count;
            int multiCannons = gsd.players[playerTarget].GetEnabledCardsOfType(CardType.MULTI_CANNON).Count;
            int bombards = gsd.players[playerTarget].GetEnabledCardsOfType(CardType.BOMBARD).Count;
            int gyroscopes = gsd.players[playerTarget].GetEnabledCardsOfType(CardType.GYROSCOPE).Count;
            Card tankCard = gsd.players[playerTarget].GetEnabledCardsOfType(CardType.TANK).FirstOrDefault();
            int mechanicalTransmissionGears = gsd.players[playerTarget].GetEnabledCardsOfType(CardType.MECHANICAL_TRANSMISSION_GEAR).Count;
            int multiGuns = gsd.players[playerTarget].GetEnabledCardsOfType(CardType.MULTI_GUN).Count;
            int cannonLighters = gsd.players[playerTarget].GetEnabledCardsOfType(CardType.CANNON_LIGHTER).Count;
            // The castle level is taken from the source region regionID, capped at 5.
            int castleLevel = Math.Min(5, gsd.regions[regionID].castleLevel);

            // Half the soldiers always count. Multi gun and battle wagon cards each add at most half
            // or a third of the soldiers. The castle penalty, reduced by bombard cards, is taken
            // off last, and the result is floored at 0.
            toRet = Math.Max(0, soldiers / 2 + Math.Min(soldiers / 2, multiGuns) + Math.Min(soldiers / 3, battleWagons) - Math.Max(0, castleLevel - bombards));
            // Airplanes count only if the target owner has an enabled airplane card. Half always
            // count, plus up to another half through gyroscopes.
            if (airplane > 0 && gsd.players[playerTarget].GetEnabledCardsOfType(CardType.AIRPLANE).Count != 0)
            {
                toRet += airplane / 2 + Math.Min(airplane / 2, gyroscopes);
            }
            // Tanks only count when the target owner holds a tank card. Only the first such
            // card's dice and hits are used.
            if (tank != 0 && tankCard != null)
            {
                // Each tank adds max(0, (5/6)^d * h - castle) + max(0, (5/6)^(d-1) * d/6 *
                // floor(h/2) - castle). Here d is dice minus transmission gears and h is hits plus
                // cannon lighters plus multi cannons. Example: d = 2, h = 2 and castle 0 give
                // 1.389 + 0.278, about 1.67 per tank.
                toRet += tank * (Math.Max(0, (float)Math.Pow(5f / 6, tankCard.dice - mechanicalTransmissionGears) * (tankCard.hits + cannonLighters + multiCannons) - castleLevel) + Math.Max(0, (float)Math.Pow(5f / 6, tankCard.dice - mechanicalTransmissionGears - 1) * ((tankCard.dice - mechanicalTransmissionGears) / 6.0f) * (int)((tankCard.hits + cannonLighters + multiCannons) / 2f) - castleLevel));
            }
            return toRet;
        }

        public static float TotalBorderCount(GameStateData gsd, int regionID)
        {
            float toRet = 0;

            // Only neighbours held by some other real owner add weight, so unowned land and the
            // region's own side contribute nothing.
            foreach (int region in NeighbouringRegions(gsd, regionID).Where(region => gsd.regions[region].ownerID != -1 && gsd.regions[region].ownerID != gsd.regions[regionID].ownerID))
            {
                toRet += SingleRegionBorderCount(gsd, regionID, region);
            }

            return toRet;
        }

        // Total weight of border countries for player
        public static float PlayerBorderCount(GameStateData gsd, int regionID, int player)
        {
            float toRet = 0;

            foreach (int region in SpecificPlayerNeighbouringRegions(gsd, regionID, player))
            {
                toRet += SingleRegionBorderCount(gsd, regionID, region);
            }

            return toRet;
        }

        // Total weight of border countries of the player that has the most
        public static float MaximumBorderCount(GameStateData gsd, int regionID, int myPlayerID)
        {
            float toRet = 0;

            // Player IDs are assumed to run from 0 to players.Count - 1. The maximum starts at 0,
            // so an empty field returns 0.
            foreach (int player in Enumerable.Range(0, gsd.players.Count))
            {
                if (player != myPlayerID)
                {
                    toRet = Math.Max(toRet, PlayerBorderCount(gsd, regionID, player));
                }
            }

            return toRet;
        }

        public static float AttackOrInvasionReward(GameStateData gsd, int regionId, AIConfig config, int myPlayerId, float?[] cache)
        {
            // cache must cover every regionId. The same array is also handed to
            // CombatUtils.AttackReward.
            if (cache[regionId].HasValue)
                return cache[regionId].Value;

            var region = gsd.regions[regionId];
            // The sum is stored in cache before it is returned. An unowned region gets no attack
            // term, only weighted recruitment, revenue and border count.
            return (cache[regionId] = (
                (region.ownerID == -1 ? 0 : CombatUtils.AttackReward(gsd, regionId, config, myPlayerId, cache)) +
                (config.invasionInfantryWeight * region.resourceBundle.recruitment) +
                (config.invasionCoinsWeight * region.resourceBundle.revenue) +
                (config.invasionBorderCountWeight * TotalBorderCount(gsd, region.regionId))
            )).Value;
        }

        public static float CallWithCache(Func<float> f, int index, float?[] cache)
        {
            if (cache[index].HasValue)
                return cache[index].Value;

            // f runs only on a miss. Its result, even 0, is kept, so later calls with this index
            // skip f.
            return (cache[index] = f()).Value;
        }

        private static int BinomialCoefficient(int n, int k)
        {
            // Symmetry C(n,k) = C(n,n-k) shortens the loops. A k of 0 or below after this, which
            // includes k greater than n, yields 1.
            if (n - k < k) k = n - k;
            if (k <= 0) return 1;

            if (k == 1) return n;

            // The code multiplies out n(n-k+1)...(n-1), then divides by 1, 2, ..., k in turn. Each
            // division is exact because after dividing by i the value is that product over i!.
            // Example: n = 5, k = 2 gives 5*4 = 20, then 20/1/2 = 10.
            int result = n;
            for (int i = n - k + 1; i < n; i++)
            {
                result *= i;
            }

            for (int i = 1; i <= k; i++)
            {
                result /= i;
            }

            return result;
        }

        public static float BinomialRipartition(float p, int n, int k)
        {
            var q = 1 - p;
            // j runs from n-k to n-1 and counts trials at probability q, so the sum is the chance
            // of 1 to k successes at p in n trials. k = 0 gives 0. Example: p = 0.5, n = 2, k = 1
            // gives 2*0.25 = 0.5.
            return (float)(Enumerable.Range(n - k, k).Sum(j => BinomialCoefficient(n, j) * Math.Pow(q, j) * Math.Pow(p, n - j)));
        }
    }
}
