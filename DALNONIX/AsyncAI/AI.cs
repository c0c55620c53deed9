/*
 * Chooses a player's moves in a turn-based game of regions, infantry, tanks, airplanes, castles
 * and auctioned project cards, with one public method per kind of decision. GetTurnAction reseeds
 * the shared random generator from the serialized game state and config, returns a winning
 * work-of-art activation if one exists, and otherwise runs the turn planners in the order the
 * config's priorities give, returning the first non-empty plan. Planners share a per-decision
 * cache of valid actions keyed by action type, which GetTurnAction and several other entry points
 * clear first. Attack planning runs from PlanAttackOrInvasion into PlanAttackToTarget, which moves
 * from a direct attack to deploy-then-attack and finally to movements plus deploys. Private
 * planners draw from whatever generator the last reseeding entry point created.
 */
#define DEBUG

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using MagnificoModel;
using MagnificoModel.Actions;

namespace DALNONIX.AsyncAI
{
    public class AI
    {
        /// <summary>
        /// Log forwards messages only while this delegate is non-null.
        /// </summary>
        private Action<string> DebugLog;
        /// <summary>
        /// Reseeded by GetTurnAction, GetBidAction, GetSelectBaseAction and
        /// GetAutoDestructionAction from the state and config. It is read by the attack, bidding
        /// and reinforcement planners, so those planners depend on an earlier entry-point call
        /// having set it.
        /// </summary>
        private Random random;

        // The turn actions combined with their priority
        // They are called in order of priority
        private Func<GameStateData, int, AIConfig, MAction[]>[] turnActions;

        // We keep the valid actions of every type during a TurnAction
        // to save us the work of recomputing it
        private Dictionary<Type, MAction[]> turnPossibleActions = 
            new Dictionary<Type,MAction[]>();

        /// <summary>
        /// Only fills the planner slots; the random generator is created later by the entry points.
        /// </summary>
        public AI()
        {
            // Slot order matters: GetTurnAction uses config.turnActionPriority[i] as the priority
            // of slot i, so the priority array indexes into these 17 slots. NoOp slots return
            // nothing, so GetTurnAction moves on to the next planner while later slots keep their
            // indexes.
            turnActions = new Func<GameStateData, int, AIConfig, MAction[]>[] 
            { 
                GetPerfectCityUpgradeAction,
                GetActivateWorkofArtAction,

                GetInvasionAction,

                FirstTierCastleAttack,
                NoOp,
                NoOp,

                NoOp,
                FirstTierAttack,
                NoOp,

                NoOp,
                NoOp,

                GetDeployMachineAction,
                GetActivateProjectAction,
                GetUpgradeCastleAction,
                GetBuildCastleAction,

                PlanReinforcementMovementActions,

                GetEndTurnAction
            };
        }

#region Debug

        /// <summary>
        /// Marked Conditional on DEBUG, which the file defines at its top, so calls stay compiled
        /// in. Without that define the compiler drops each call together with its argument
        /// expressions, including the string.Format work in GetTurnAction.
        /// </summary>
        [Conditional("DEBUG")]
        void Log(string message)
        {
            if (DebugLog != null) DebugLog(message);
        }

        /// <summary>
        /// The message argument is built before this call, so callers pay for formatting even when
        /// the condition is false.
        /// </summary>
        [Conditional("DEBUG")]
        void LogC(bool condition, string message)
        {
            if (condition) Log(message);
        }
#endregion

#region Helper Methods

        /// <summary>
        /// Generates the possible actions of the specified type
        /// and filters the valid ones.
        /// </summary>
        /// <typeparam name="T">The type of action.</typeparam>
        /// <param name="generator">
        /// Generator method that returns every combination of actions.
        /// Can return invalid actions.
        /// </param>
        /// <param name="gsd">GameStateData.</param>
        /// <returns>Returns all the valid action of the specified type.</returns>
        IEnumerable<T> GetValidActions<T>(
            Func<GameStateData, KeyValuePair<MAction, Validity>[]> generator,
            GameStateData gsd) 
            where T : MAction
        {
            // The cache key is the requested type alone. Two callers asking for the same T with
            // different generators would share whatever was stored first. Every caller in this
            // class pairs each T with one generator, so the entries stay consistent.
            if (!turnPossibleActions.ContainsKey(typeof(T)))
            {
                // Keeps only entries whose validity is OK and materializes them to an array, so
                // later calls in the same decision reuse it without rerunning the generator.
                turnPossibleActions[typeof(T)] =
                    generator(gsd)
                    .Where(kv => kv.Value == Validity.OK)
                    .Select(kv => kv.Key)
                    .ToArray();
            }
            // Cast<T> expects every stored key to be a T; a key of another type would make the
            // enumeration throw when it is consumed.
            return turnPossibleActions[typeof(T)].Cast<T>();
        }

        /// <summary>
        /// Invokes one planner slot with the turn arguments; GetTurnAction wraps each call in its
        /// own stopwatch.
        /// </summary>
        MAction[] Call(
            Func<GameStateData, int, AIConfig, MAction[]> f,
            GameStateData gsd, int playerId, AIConfig config)
        {
            return f(gsd, playerId, config);
        }
#endregion

        /// <summary>
        /// Chooses and returns the next action this AI is going to perform.
        /// We make sure that randomised things in the AI follow from the given game 
        /// state by seeding a random number generator with the serialized representations
        /// of the game state and the AI's config.
        /// This is a requirement for a fair game of Magnifico in the turn-based case,
        /// and we cannot guarantee it within the rules for the async game.
        /// </summary>
        /// <param name="gsd">GameStateData.</param>
        /// <param name="playerId">This AI's player ID.</param>
        /// <param name="config">This AI's config.</param>
        /// <returns>The action this AI is going to perform.</returns>
        public MAction[] GetTurnAction(GameStateData gsd, int playerId, AIConfig config)
        {
            // Times the whole decision. The finally block logs it after early returns and after
            // exceptions as well.
            Stopwatch sw = Stopwatch.StartNew();

            try
            {
                // Valid actions computed for a previous state are stale here, so the cache is
                // emptied before any planner reads it.
                turnPossibleActions.Clear();

                // The seed is the string hash of the serialized state followed by the serialized
                // config. Repeated calls with identical inputs therefore draw the same random
                // sequence wherever string hashes are stable between runs.
                random = new Random((
                    ProtobufWrapper.ProtobufWrapper.SerializeToString(gsd) +
                    ProtobufWrapper.ProtobufWrapper.SerializeToString(config)
                    ).GetHashCode());

                MAction[] result;

                // Checked before the priority loop, so a winning work-of-art activation beats
                // whatever planner ranks first. The list holds at most one action: the MAGNIFICO
                // card with the most victory points.
                var wonPlanActions = GetActivateWorkofArtAction(gsd, playerId, config);
                // Fires when current points plus the card's points reach the target. With a target
                // of 20, 17 points and a 3-point card, 17 >= 20 - 3 returns the activation. A
                // target of 0 disables the shortcut.
                if (wonPlanActions.Length > 0 && gsd.targetVictoryPoints != 0 &&
                    gsd.players[playerId].victoryPoints >=
                    gsd.targetVictoryPoints -
                    gsd.players[playerId].disabledCards[wonPlanActions[0].cardPosition].victoryPoints)
                {
                    return wonPlanActions;
                }

                // ordering indexes to sort by priority
                var actions = new List<object>();
                // Slot indexes are boxed into a list of objects; the foreach below casts them back
                // to int.
                foreach (int ta in Enumerable.Range(0, config.turnActionPriority.Length))
                    actions.Add(ta);
                // Lower priority values run first, and OrderBy is stable, so slots with equal
                // priority keep array order. If slot 0 has priority 3, slots 1 and 2 have priority
                // 1 and all others are higher, then slot 1 runs, then slot 2, then slot 0.
                foreach (int i in actions.OrderBy(i => config.turnActionPriority[(int)i]))
                {
                    Stopwatch stopwatch = Stopwatch.StartNew();

                    // An empty result means the planner has nothing to do, and the loop tries the
                    // next slot.
                    result = Call(turnActions[i], gsd, playerId, config);

                    stopwatch.Stop();

                    // Logs only planners taking 10 ms or more. The format puts ticks at index 1,
                    // the result text at index 2 and milliseconds at index 3.
                    LogC(stopwatch.ElapsedMilliseconds >= 10,
                        string.Format(
                        "Executed {0} in {1:# ###} ticks ({3} ms)\n{2}", 
                        turnActions[i].Method.Name,
                        stopwatch.ElapsedTicks,
                        !result.Any() ?
                            "(No results, trying next action)" :
                            string.Format("Returning {0}", string.Join(", ", result.Select(
                                    (r) => "[" + r.ToString(gsd) + "]"
                                    ).ToArray()))
                            ,
                        stopwatch.Elapsed.TotalMilliseconds)
                    );

                    // The first non-empty plan wins whole. Plans list their prerequisite actions
                    // first, such as a deploy before the attack that counts the new machine.
                    if (result.Any())
                    {
                        return result;
                    }
                }

                // default action
                Log("Default Action: End Turn");
                // Reached only when every slot returned nothing, for example when the priority
                // array is empty, since the end-turn slot runs only if it is ranked.
                return GetEndTurnAction(gsd, playerId, config);
            }
            finally
            {
                // Runs after the return value is chosen, and on exceptions too.
                Log(string.Format(
                    "Total GetTurnAction time: {0:# ###} ticks ({1} ms)\n",
                    sw.ElapsedTicks,
                    sw.Elapsed.TotalMilliseconds));
            }
        }

        /// <summary>
        /// Placeholder planner; its empty array makes GetTurnAction continue with the next
        /// priority.
        /// </summary>
        private MAction[] NoOp(GameStateData gsd, int playerId, AIConfig config)
        {
            return new MAction[0];
        }

        /// <summary>
        /// Chooses an auction offer through four cases: near victory, an empty auction deck, a card
        /// whose interest exceeds config.projectBidThreshold, and otherwise a small random bid.
        /// </summary>
        public BidAction GetBidAction(GameStateData gsd, int playerId, AIConfig config)
        {
            // Reseeded from state and config like GetTurnAction, so identical auction inputs draw
            // the same random values.
            random = new Random((
                ProtobufWrapper.ProtobufWrapper.SerializeToString(gsd) +
                ProtobufWrapper.ProtobufWrapper.SerializeToString(config)
                ).GetHashCode());

            // if we're close to the target victory points, we just want to be total douches
            bool letsBeDouchesForTheWin = gsd.targetVictoryPoints != 0 &&
                !(gsd.players[playerId].victoryPoints <
                (gsd.targetVictoryPoints - 2));
            // Triggers when the target is nonzero and points are at least target minus 2. With a
            // target of 20, 18 or more points qualifies, and the offer becomes the richest
            // opponent's coins plus 10, capped at the player's own coins.
            if (letsBeDouchesForTheWin)
            {
                // offers up to theMax of the other players
                return new BidAction()
                {
                    offer = Math.Min(gsd.players[playerId].coins,
                        gsd.players.Where(player => player != gsd.players[playerId]).
                        Select(player => player.coins).Max() + 10)
                };
            }
            
            // if there are no cards available its not useful to compute
            // model-based values
            if (gsd.auctionDeck.Count == 0)
            {
                // With expected points from any of the three listed sources and at least 20 coins,
                // the offer follows below. Otherwise the offer is 10 times Next(1, max(1,
                // coins/10)): 45 coins give 10 to 30, and below 20 coins the offer is 10.
                if (new[]{
                    gsd.players[playerId].expectedVictoryPoints.greatCourt,
                    gsd.players[playerId].expectedVictoryPoints.imperialCrown,
                    gsd.players[playerId].expectedVictoryPoints.leonardoWorkshop
                    }.Sum() > 0 && gsd.players[playerId].coins >= 20)
                {
                    // Next's upper bound is exclusive: with 100 coins, Next(5, 10) yields 5 to 9,
                    // so the offer is 50 to 90.
                    return new BidAction()
                    {
                        offer = 10 * random.Next(gsd.players[playerId].coins / 20, gsd.players[playerId].coins / 10)
                    };
                }
                else
                {
                    // just offers a random value
                    return new BidAction()
                    {
                        offer = 10 * random.Next(1, Math.Max(1, gsd.players[playerId].coins / 10))
                    };
                }
            }

            // the maximum card value > the bidding threshold
            else if (gsd.auctionDeck.Max(card =>
                ProjectInterestValue(gsd, playerId, config, card)) > config.projectBidThreshold)
            {
                // The planners called below fill the cache from this auction-time state, so
                // entries from a previous decision are cleared first.
                turnPossibleActions.Clear();

                // after the first round, if there's something above the bid-all threshold,
                // we allow ourselves to bid up to all our coins for that thing
                var forceBid = gsd.roundNumber > 1 && gsd.auctionDeck.Max(card =>
                    ProjectInterestValue(gsd, playerId, config, card)) > config.projectBidAllThreshold;

                // bidScore estimates the coins the turn will need after the auction. It stays 0
                // under forceBid, and a score of 0 makes the offer start from all coins.
                int bidScore = 0;

                if (!forceBid)
                {
                    // Each term counts planned actions: up to 3 invasions, one attack only when
                    // fewer than 3 invasions are planned, one castle build, up to 3 upgrades, and
                    // one deploy of whichever machine kind has a candidate. These calls run the
                    // real planners on the current state and may draw from the shared random
                    // generator.
                    int neededInvasions = Math.Min(3, GetInvasionAction(gsd, playerId, config).Length); // 10 cs per
                    int neededAttacking = neededInvasions == 3 ? 0 :
                        Math.Min(1, PlanNumberOfAttacks(gsd, playerId, config));
                    int neededBuilding = !GetBuildCastleAction(gsd, playerId, config).Any() ? 0 : 1; // 70 + 20
                    int neededUpgrade = Math.Min(3, GetUpgradeCastleAction(gsd, playerId, config).Length); // up to 3, 40 cs
                    int neededMaterialisation = Math.Max(
                        GetDeployTankAction(gsd, playerId, config).Length,
                        GetDeployAirplaneAction(gsd, playerId, config).Length
                        ); // either of these, 40 cs

                    // Example: 2 invasions, 1 attack, a build, 1 upgrade and 1 deploy give 50 + 20
                    // + 90 + 40 + 40 = 240.
                    bidScore =
                        neededAttacking * 50 +
                        neededInvasions * 10 +
                        neededBuilding * (70 + 20) +
                        neededUpgrade * (40 + 0) +
                        neededMaterialisation * (40 + 0);
                }

                // this will be at most how much we can optimally spend on needed stuff
                int toOffer = forceBid || bidScore == 0 ? gsd.players[playerId].coins :
                    Math.Max(10,
                    gsd.players[playerId].coins - (10 * random.Next(1, bidScore / 10)));

                // toOffer first reserves a random multiple of 10 below bidScore: with 300 coins
                // and a score of 240, Next(1, 24) reserves 10 to 230, leaving 70 to 290. This
                // limit then caps the offer at 10 above the richest opponent's coins.
                int maxSpendLimit = Math.Min(toOffer, gsd.players.Where(player => player != gsd.players[playerId]).
                    Select(player => player.coins).Max() + 10); // don't go over

                if (!forceBid)
                {
                    // Without forceBid, scales the limit by a random factor in [0.5, 0.8) and
                    // truncates to a multiple of 10: a limit of 200 with factor 0.65 gives 130.
                    maxSpendLimit = 10 * (int)(maxSpendLimit * (random.NextDouble() * 0.3 + 0.5) / 10d);
                }

                int overboost = 0;

                // Clamps the offer into the range from 10 to the coins held, for a player holding
                // at least 10 coins.
                return new BidAction()
                {
                    offer = Math.Max(10,
                        Math.Min(gsd.players[playerId].coins,
                            maxSpendLimit + overboost))
                };
            }
            else
            {
                // When no card beats the bid threshold, draws 10, 20 or 30 from the weighted table
                // with chances 4/7, 2/7 and 1/7, then clamps against the coins held.
                return new BidAction()
                {
                    offer = Math.Max(10, Math.Min(gsd.players[playerId].coins,
                        10 * new[] { 1, 1, 1, 1, 2, 2, 3 }[random.Next(7)]))
                };
            }
        }

        /// <summary>
        /// After the auction, picks which card to take, or -1 for none. The bar a card must clear
        /// depends on the bid paid and on whether this player is the magnifico.
        /// </summary>
        public BidChoiceAction GetBidChoiceAction(GameStateData gsd, int playerId, AIConfig config)
        {
            // An empty auction deck leaves nothing to choose.
            if (gsd.auctionDeck.Count == 0) return new BidChoiceAction() { cardPosition = -1 };

            int selectedCard = -1;
            // With a bid of 30 or less, or as magnifico, the bar is the first card's interest
            // minus 1, so the first card passes the test below. Otherwise a partial bid uses
            // projectTakeThreshold, and a bid of all coins uses projectBidAllThreshold.
            float threshold = gsd.players[playerId].bid <= 30 || gsd.magnificoID == playerId ?
                ProjectInterestValue(gsd, playerId, config, gsd.auctionDeck[0]) - 1 : // always take in the 1st round or if we're magnifico
                    gsd.players[playerId].bid != gsd.players[playerId].coins ?
                        config.projectTakeThreshold :
                        config.projectBidAllThreshold;

            // Each chosen card raises the bar to its own interest, so the scan ends on the
            // highest-interest card. Interests 2, 5, 5 against a bar of 1 select index 1.
            for (int i = 0; i < gsd.auctionDeck.Count; i++)
            {
                float interest = ProjectInterestValue(gsd, playerId, config, gsd.auctionDeck[i]);

                // A tie replaces the current choice only when the new card is a MAGNIFICO card
                // with fewer victory points than the chosen one; in the example, index 2 wins only
                // under that condition.
                if (interest > threshold ||
                    (
                    interest == threshold && selectedCard != -1 &&
                    gsd.auctionDeck[i].type == CardType.MAGNIFICO &&
                    gsd.auctionDeck[i].victoryPoints < gsd.auctionDeck[selectedCard].victoryPoints
                    )
                    )
                {
                    threshold = interest;
                    selectedCard = i;
                }
            }

            // -1 means no card cleared the bar, which happens only with one of the configured
            // thresholds.
            return new BidChoiceAction() { cardPosition = selectedCard };
        }

        /// <summary>
        /// Scores a card by config.projectPriority indexed by card type. It returns -1 for a second
        /// AUTOMATON or PARATROOPER, and for an airplane upgrade once enabled upgrades fill the
        /// first enabled airplane card's upgradeSlots.
        /// </summary>
        float ProjectInterestValue(GameStateData gsd, int playerId, AIConfig config, Card card)
        {
            if (card.type == CardType.AUTOMATON || card.type == CardType.PARATROOPER)
            {
                if (gsd.players[playerId].GetEnabledCardsOfType(card.type).Count > 0)
                    return -1;
            }

            if (card.IsAirplaneUpgrade())
            {
                // Requires the player to have an enabled AIRPLANE card when an upgrade is scored,
                // since First throws on an empty list.
                if (gsd.players[playerId].enabledCards.Count(c => c.IsAirplaneUpgrade()) >=
                    gsd.players[playerId].GetEnabledCardsOfType(CardType.AIRPLANE).First().upgradeSlots)
                {
                    return -1;
                }
            }

            float value;
            // Any exception from the lookup, such as a card type past the end of the priority
            // array, gives an interest of 0.
            try
            {
                value = config.projectPriority[(int)card.type];
            }
            catch { value = 0.0f; }
            return value;
        }

        /// <summary>
        /// Lazily yields the region, then every region reached by following key-to-value pairs in
        /// lookup, depth first. GetInvasionAction counts the result to size troop chains. There is
        /// no visited set, so termination relies on the pairs forming chains without cycles. That
        /// holds for GetInvasionAction's pairs, where keys that are targets point only to later
        /// targets.
        /// </summary>
        IEnumerable<Region> Transitive(Region region, List<KeyValuePair<Region, Region>> lookup)
        {
            yield return region;
            foreach (var t in lookup.Where(kv => kv.Key == region))
                foreach (Region element in Transitive(t.Value, lookup))
                    yield return element;
        }

        /// <summary>
        /// Picks a uniformly random valid base selection. The cache is cleared and the generator
        /// reseeded first, so identical inputs give the same choice.
        /// </summary>
        public SelectBaseAction GetSelectBaseAction(GameStateData gsd, int playerId, AIConfig config)
        {
            turnPossibleActions.Clear();
            random = new Random((
                ProtobufWrapper.ProtobufWrapper.SerializeToString(gsd) +
                ProtobufWrapper.ProtobufWrapper.SerializeToString(config)
                ).GetHashCode());

            SelectBaseAction[] allCombs = GetValidActions<SelectBaseAction>(
                ActionExtensions.SelectBaseActionCombinations, gsd).ToArray();

            return allCombs[random.Next(allCombs.Length)];
        }

#region Beginning of the game: invading

        /// <summary>
        /// Plans up to three invasions of unowned regions in one turn, where a region taken earlier
        /// in the plan may launch a later invasion. Regions get infantry capacities, and candidates
        /// are grouped by steps from strong own regions. Every combination of up to three targets
        /// is ranked by config-weighted value, and the first one whose chains some attacker
        /// assignment can supply is returned.
        /// </summary>
        InvasionAction[] GetInvasionAction(GameStateData gsd, int playerId, AIConfig config)
        {
            // Availability is checked again below, where each invasion takes 10 coins' worth of
            // the budget.
            if (gsd.players[playerId].numberOfAttacks >= 3 || gsd.players[playerId].coins < 10)
            {
                return new InvasionAction[] { };
            }

            // we will produce 3 invasions of about three regions

            Region[] myRegions = gsd.regions.Where(region => region.ownerID == playerId && region.infantry >= 3).ToArray();

            // Indexed by regionId, so region ids are expected to run from 0 to regions.Count - 1.
            // An own source's capacity is its infantry; a target's capacity is what a chain
            // through it could still carry.
            int[] infantryCapacity = new int[gsd.regions.Count];

            foreach (var region in myRegions)
                infantryCapacity[region.regionId] = region.infantry;

            // Only unowned regions next to our regions with at least 3 infantry can be invaded
            // first: a source sends 2 and keeps 1.
            Region[] regionsOneStepAway =
                (from region in myRegions
                 from rid in Utils.NeighbouringRegions(gsd, region.regionId)
                 select new { region = region, rid = rid })
                 .Where(a => gsd.regions[a.rid].ownerID == -1).Select(a => gsd.regions[a.rid])
                 .Distinct().ToArray();

            if (regionsOneStepAway.Length == 0)
                return new InvasionAction[0];

            // A one-step target's capacity is its strongest neighbour's capacity minus 1: next to
            // a source with 5 infantry it gets 4. Values set earlier in this same loop also count
            // as neighbours, so the visiting order can affect the result.
            foreach (var region in regionsOneStepAway)
                infantryCapacity[region.regionId] =
                    Utils.NeighbouringRegions(gsd, region.regionId).Max(rid => infantryCapacity[rid]) - 1;


            // Two-step targets are considered only when fewer than two attacks have been used, and
            // only from one-step targets with capacity at least 2. Three-step targets need no
            // attack used yet, and each tier excludes regions already in nearer tiers.
            Region[] regionsTwoStepsAway =
                gsd.players[playerId].numberOfAttacks < 2 ?
                (
                    (from region in regionsOneStepAway
                     where infantryCapacity[region.regionId] >= 2
                     from rid in Utils.NeighbouringRegions(gsd, region.regionId)
                     select new { region = region, rid = rid })
                     .Where(a => gsd.regions[a.rid].ownerID == -1).Select(a => gsd.regions[a.rid])
                     .Except(regionsOneStepAway).Distinct().ToArray()
                ) : new Region[0];

            // Capacities shrink by 1 per step, so a chain from a source with 5 infantry yields 4,
            // 3 and 2 along three steps.
            foreach (var region in regionsTwoStepsAway)
                infantryCapacity[region.regionId] =
                    Utils.NeighbouringRegions(gsd, region.regionId).Max(rid => infantryCapacity[rid]) - 1;

            Region[] regionsThreeStepsAway =
                gsd.players[playerId].numberOfAttacks < 1 ?
                (
                    (
                    from region in regionsTwoStepsAway where infantryCapacity[region.regionId] >= 2
                    from rid in Utils.NeighbouringRegions(gsd, region.regionId)
                    select new { region = region, rid = rid }
                    ).Where(a => gsd.regions[a.rid].ownerID == -1).Select(a => gsd.regions[a.rid])
                    .Except(regionsOneStepAway).Except(regionsTwoStepsAway).Distinct().ToArray()
                ) : new Region[0];

            foreach (var region in regionsThreeStepsAway)
                infantryCapacity[region.regionId] =
                    Utils.NeighbouringRegions(gsd, region.regionId).Max(rid => infantryCapacity[rid]) - 1;

            // Example: with no attacks yet, 5 candidates and 25 coins, min(3, 5, 2) = 2, so plans
            // hold at most two invasions.
            int availableInvasions = Math.Min(Math.Min(
                3 - gsd.players[playerId].numberOfAttacks,
                regionsOneStepAway.Length + regionsTwoStepsAway.Length + regionsThreeStepsAway.Length), gsd.players[playerId].coins / 10);

            // Null stands for an empty slot and scores 0, so shorter plans compete with longer
            // ones on value.
            Func<Region, float> regionValue = region => region == null ? 0 :
                config.invasionInfantryWeight * region.resourceBundle.recruitment +
                config.invasionCoinsWeight * region.resourceBundle.revenue +
                config.invasionBorderCountWeight * Utils.TotalBorderCount(gsd, region.regionId);

            // The first target is any one-step region. The second is another one-step region, a
            // two-step region next to the first, or null. The third is a further one-step region,
            // a two-step region next to the first or second, a three-step region next to the
            // second, or null. Slots beyond availableInvasions are forced to null, and plans are
            // sorted by summed value, highest first.
            var invasionTargets = regionsOneStepAway
                .Select(firstInvasion => new { firstInvasion = firstInvasion, v1 = regionValue(firstInvasion) })
                .Select(a => new
                {
                    a,
                    secondTargets = Utils.NeighbouringRegions(gsd, a.firstInvasion.regionId)
                        .Select(rid => gsd.regions[rid]).ToArray()
                })
                .SelectMany(
                    a => availableInvasions < 2 ?
                        new Region[] { null } :
                        regionsOneStepAway.Except(new[] { a.a.firstInvasion })
                        .Concat(regionsTwoStepsAway.Intersect(a.secondTargets))
                        .Concat(new Region[] { null }),
                    (a, secondInvasion) => new { a, secondInvasion })
                .Select(a => new { a, v2 = regionValue(a.secondInvasion) })
                .Select(a => new
                {
                    a,
                    thirdTargets = a.a.secondInvasion != null ?
                        Utils.NeighbouringRegions(gsd, a.a.secondInvasion.regionId)
                        .Select(rid => gsd.regions[rid]).ToArray() : new Region[0]
                })
                .SelectMany(
                    a => availableInvasions < 3 || a.a.a.secondInvasion == null ?
                        new Region[] { null } :
                        regionsOneStepAway.Except(new[] { a.a.a.a.a.firstInvasion, a.a.a.secondInvasion })
                        .Concat(regionsTwoStepsAway.Intersect(a.a.a.a.secondTargets.Union(a.thirdTargets))
                            .Except(new[] { a.a.a.secondInvasion })
                            .Concat(regionsThreeStepsAway.Intersect(a.thirdTargets)))
                        .Concat(new Region[] { null }),
                    (a, thirdInvasion) => new
                    {
                        firstInvasion = a.a.a.a.a.firstInvasion,
                        secondInvasion = a.a.a.secondInvasion,
                        thirdInvasion = thirdInvasion,
                        v = a.a.a.a.a.v1 + a.a.v2 + regionValue(thirdInvasion)
                    })
                .OrderByDescending(it => it.v);


            // Plans are tried in value order; a plan is skipped only when no attacker assignment
            // can supply it.
            foreach (var invasionTarget in invasionTargets)
            {
                // Each slot's attacker is a source with at least 3 infantry adjacent to that
                // target. For later slots, targets invaded earlier in the plan also qualify, and
                // an empty slot gets a single null attacker.
                var attackers =
                    (from region in myRegions.Intersect(
                         Utils.NeighbouringRegions(gsd, invasionTarget.firstInvasion.regionId).Select(rid => gsd.regions[rid]))
                     from secondAttacker in (
                        invasionTarget.secondInvasion != null ?
                        myRegions.Union(new[] { invasionTarget.firstInvasion })
                        .Intersect(Utils.NeighbouringRegions(gsd, invasionTarget.secondInvasion.regionId).Select(rid => gsd.regions[rid])) :
                        new Region[] { null }
                        )
                     from thirdAttacker in (
                        invasionTarget.thirdInvasion != null ?
                        myRegions.Union(new[] { invasionTarget.firstInvasion, invasionTarget.secondInvasion })
                        .Intersect(Utils.NeighbouringRegions(gsd, invasionTarget.thirdInvasion.regionId).Select(rid => gsd.regions[rid])) :
                        new Region[] { null }
                        )
                     select new
                     {
                         firstAttacker = region,
                         secondAttacker = secondAttacker,
                         thirdAttacker = thirdAttacker
                     });

                foreach (var a in attackers)
                {
                    // Records attacker-to-target pairs so Transitive can follow a chain. With A to
                    // T1 and T1 to T2, Transitive(A) yields A, T1, T2.
                    var lookup = new List<KeyValuePair<Region, Region>>();
                    lookup.Add(new KeyValuePair<Region, Region>(a.firstAttacker, invasionTarget.firstInvasion));
                    lookup.Add(new KeyValuePair<Region, Region>(a.secondAttacker, invasionTarget.secondInvasion));
                    lookup.Add(new KeyValuePair<Region, Region>(a.thirdAttacker, invasionTarget.thirdInvasion));

                    // A region can feed its chain only if its capacity exceeds the chain length
                    // counted from it. A with 5 infantry and chain A, T1, T2 passes, since 5 > 3.
                    if (infantryCapacity[a.firstAttacker.regionId] > Transitive(a.firstAttacker, lookup).Count())
                    {
                        if (a.secondAttacker == null || infantryCapacity[a.secondAttacker.regionId] > Transitive(a.secondAttacker, lookup).Count())
                        {
                            if (a.thirdAttacker == null || infantryCapacity[a.thirdAttacker.regionId] > Transitive(a.thirdAttacker, lookup).Count())
                            {
                                // Each invasion sends one infantry per region downstream plus one
                                // that stays. In the chain T1, T2, T1 receives 3 and forwards 2,
                                // keeping 1, and T2 ends with 2.
                                var results = new InvasionAction[3];
                                results[0] = new InvasionAction()
                                {
                                    regionID = a.firstAttacker.regionId,
                                    regionID2 = invasionTarget.firstInvasion.regionId,
                                    infantry = Transitive(invasionTarget.firstInvasion, lookup).Count() + 1
                                };
                                results[1] = a.secondAttacker == null ? null : new InvasionAction()
                                {
                                    regionID = a.secondAttacker.regionId,
                                    regionID2 = invasionTarget.secondInvasion.regionId,
                                    infantry = Transitive(invasionTarget.secondInvasion, lookup).Count() + 1
                                };
                                results[2] = a.thirdAttacker == null ? null : new InvasionAction()
                                {
                                    regionID = a.thirdAttacker.regionId,
                                    regionID2 = invasionTarget.thirdInvasion.regionId,
                                    infantry = Transitive(invasionTarget.thirdInvasion, lookup).Count() + 1
                                };
                                // Null slots are dropped, so one to three actions remain in slot
                                // order, and each earlier target is invaded before it launches a
                                // later invasion.
                                return results.Where(i => i != null).ToArray();
                            }
                        }
                    }
                }
            }

            // Reached when no plan has a feasible attacker assignment; the exception then leaves
            // GetTurnAction or GetBidAction uncaught.
            throw new Exception("GetInvasionAction: non devo arrivare in fondo. l'assenza di invasioni deve essere filtrata prima.");
        }

#endregion

#region Post-Turn fortifications
        /// <summary>
        /// Plans one post-turn movement. It reinforces a level-5 castle first. Otherwise it moves
        /// infantry toward the own region that later players are predicted to attack, and failing
        /// that it pulls machines from an unfortified region into a reachable castle.
        /// </summary>
        MovementAction[] PlanReinforcementMovementActions(GameStateData gsd, int playerId, AIConfig config)
        {
            // if movement is frozen there is nothing to do
            if (gsd.players[playerId].movementState == 2) return new MovementAction[0];

            // Perfect-city reinforcement takes precedence, though GetReinforcePerfectCity may skip
            // it at random.
            var reinforce = GetReinforcePerfectCity(gsd, playerId, config);
            if (reinforce.Length > 0)
                return reinforce;

            Stopwatch sw = Stopwatch.StartNew();

            // Attacks are predicted by running PlanAttackOrInvasion as each player after this one
            // in turn order. The last action of each plan is kept only when it is an attack, so
            // invasions drop out. All of them use this player's greatCourt expectation as the
            // castle flag, and these simulations draw from the shared random generator.
            Region[] myRegions = gsd.regions.Where(region => region.ownerID == playerId).ToArray();

            // the attacks the players after us would plan
            AttackAction[] enemyAttacks = Rules.PlayerTurnEnumerator(gsd.players.Count, gsd.magnificoID)
                .SkipWhile(pid => pid != playerId).Skip(1) // all players after us, so it's never our turn here
                .Select(pid => new
                {
                    pid = pid,
                    aa = PlanAttackOrInvasion(gsd, pid, config,
                        gsd.players[playerId].expectedVictoryPoints.greatCourt > 0).LastOrDefault() as AttackAction
                })
                .Where(a => a.aa != null)
                .Select(a => a.aa).ToArray();

            // Returns the infantry total boxed as object; OrderBy below compares the boxed ints
            // through the default comparer.
            Func<AttackAction[], object> mySum = (AttackAction[] a) =>
                {
                    int s = 0;
                    foreach (AttackAction aa in a)
                        s += aa.infantry;
                    return s;
                };

            var targetRegions = enemyAttacks.
                // group them by targetted region
                GroupBy(aa => gsd.regions[aa.regionID2], aa => aa).
                // select only our regions
                Where(g => myRegions.Contains(g.Key)).
                // return it paired with how many soldiers attack it
                Select(g => new { region = g.Key, need = mySum(g.ToArray()) }).ToArray();

            // Every player but the last in turn order keeps config.infantryLeftDefending in each
            // source region; the last keeps config.infantryLeftDefendingWhenLastInTurnOrder.
            int infantryThreshold = Rules.PlayerTurnEnumerator(gsd.players.Count, gsd.magnificoID).ToList()
                .IndexOf(playerId) != gsd.players.Count - 1 ?
                config.infantryLeftDefending : config.infantryLeftDefendingWhenLastInTurnOrder;

            // With two threatened regions facing 4 and 9 attacking infantry, the one facing 4 is
            // reinforced.
            if (targetRegions.Any())
            {
                // the least attacked of our regions
                Region threatened = targetRegions.OrderBy(r => r.need).Select(r => r.region).First();

                // Dijkstra runs from the threatened region over own regions using land adjacency,
                // and entries with a non-null value count as reachable. Own regions touching it by
                // any link are added, so direct sea neighbours can also send troops.
                var path = new Dijkstra<Region>(threatened, myRegions.ToList(),
                    (u, v) => gsd.liveMapData.adjacencyMatrix.GetLandAdjacency(u.regionId, v.regionId)).path;

                Region[] reachable = path
                    .Where(kv => kv.Value != null && kv.Key != threatened)
                    .Select(kv => kv.Key)
                    .Union(Utils.SpecificPlayerNeighbouringRegions(gsd, threatened.regionId, playerId)
                        .Select(rid => gsd.regions[rid]))
                    .ToArray();

                // Only regions holding more than the threshold can send, and the largest sends
                // everything above it. With a threshold of 2, a source of 7 sends 5.
                Region[] sources = reachable
                    .Where(r => r.infantry > infantryThreshold)
                    .OrderByDescending(r => r.infantry)
                    .ToArray();

                if (sources.Any())
                {
                    return new MovementAction[]
                    {
                        new MovementAction()
                        {
                            regionID = sources[0].regionId,
                            regionID2 = threatened.regionId,
                            infantry = sources[0].infantry - infantryThreshold
                        }
                    };
                }
            }

            // move the machines of a region without a castle into the best reachable castle
            Region retreat = myRegions
                .Where(r => r.castleLevel == 0 && r.airplane + r.tank > 0)
                .OrderBy(r => r.airplane + r.tank)
                .FirstOrDefault();

            // The chosen region is the unfortified one with the fewest machines, so a region with
            // 1 machine retreats before one with 4.
            if (retreat != null)
            {
                var retreatPath = new Dijkstra<Region>(retreat, myRegions.ToList(),
                    (u, v) => gsd.liveMapData.adjacencyMatrix.GetLandAdjacency(u.regionId, v.regionId)).path;

                Region[] retreatReachable = retreatPath
                    .Where(kv => kv.Value != null && kv.Key != retreat)
                    .Select(kv => kv.Key)
                    .Union(Utils.SpecificPlayerNeighbouringRegions(gsd, retreat.regionId, playerId)
                        .Select(rid => gsd.regions[rid]))
                    .ToArray();

                // The reachable castle with the highest level receives all tanks and airplanes. If
                // no castle is reachable, no movement is planned.
                Region castle = retreatReachable
                    .Where(r => r.castleLevel > 0)
                    .OrderByDescending(r => r.castleLevel)
                    .FirstOrDefault();

                if (castle != null)
                {
                    return new MovementAction[]
                    {
                        new MovementAction()
                        {
                            regionID = retreat.regionId,
                            regionID2 = castle.regionId,
                            tank = retreat.tank,
                            airplane = retreat.airplane
                        }
                    };
                }
            }

            return new MovementAction[0];
        }
#endregion

#region Game ending optimisations
        /// <summary>
        /// Shares the UpgradeCastleAction cache entry with GetPerfectCityUpgradeAction, so within
        /// one decision the combinations are generated once.
        /// </summary>
        UpgradeCastleAction[] GetUpgradeCastleAction(GameStateData gsd, int playerId, AIConfig config)
        {
            return this.GetValidActions<UpgradeCastleAction>(
                ActionExtensions.UpgradeCastleActionCombinations, gsd)
                // Maximum accessible border count
                .OrderByDescending(x => Utils.MaximumBorderCount(gsd, x.regionID, playerId))
                // For tie breaking, first maximise current level, then number of region borders
                .ThenByDescending(x => gsd.regions[x.regionID].castleLevel)
                .ThenByDescending(x => Utils.TotalBorderCount(gsd, x.regionID))
                // Only one upgrade per round
                .Take(1).ToArray();
        }
        
        // prefers upgrading castles of level 4
        UpgradeCastleAction[] GetPerfectCityUpgradeAction(GameStateData gsd, int playerId, AIConfig config)
        {
            // Keeps only level-4 castles, one below the level 5 that GetReinforcePerfectCity
            // reinforces, ranked by MaximumBorderCount and then total borders.
            return this.GetValidActions<UpgradeCastleAction>(
                ActionExtensions.UpgradeCastleActionCombinations, gsd)
                .Where(uca => gsd.regions[uca.regionID].castleLevel == 4)
                .OrderByDescending(x => Utils.MaximumBorderCount(gsd, x.regionID, playerId))
                .ThenByDescending(x => Utils.TotalBorderCount(gsd, x.regionID))
                .Take(1).ToArray();
        }

        BuildCastleAction[] GetBuildCastleAction(GameStateData gsd, int playerId, AIConfig config)
        {
            // Sorts ascending, the reverse of the upgrade ranking, so the lowest
            // MaximumBorderCount wins and ties go to fewer total borders.
            return this.GetValidActions<BuildCastleAction>(
                ActionExtensions.BuildCastleCombinations, gsd)
                // Maximum accessible border count
                .OrderBy(x => Utils.MaximumBorderCount(gsd, x.regionID, playerId))
                // For tie breaking minimise number of region borders (even dodgier places, they might provide space for UPG later)
                .ThenBy(x => Utils.TotalBorderCount(gsd, x.regionID))
                // Only one castle per round
                .Take(1).ToArray();
        }

        DeployMachineAction[] GetDeployMachineAction(GameStateData gsd, int playerId, AIConfig config)
        {
            // Counts castles on the whole map regardless of owner: with fewer than 10, tanks are
            // deployed, otherwise airplanes.
            if (gsd.regions.Where(region=>region.castleLevel > 0).Count() < 10)
                return GetDeployTankAction(gsd, playerId, config);
            else
                return GetDeployAirplaneAction(gsd, playerId, config);
        }
        
        DeployMachineAction[] GetDeployAirplaneAction(GameStateData gsd, int playerId, AIConfig config) {
            // Both deploy planners share the DeployMachineAction cache entry and filter it by
            // machine kind, keeping the candidate with the highest MaximumBorderCount.
            return this.GetValidActions<DeployMachineAction> (
                ActionExtensions.DeployMachineActionCombinations, gsd)
                .Where(dma => dma.machineID == (int)AvailableMachines.air)
                .OrderByDescending(x => Utils.MaximumBorderCount(gsd, x.regionID, playerId))
                .Take(1) .ToArray ();
        }

        DeployMachineAction[] GetDeployTankAction(GameStateData gsd, int playerId, AIConfig config) {
            return this.GetValidActions<DeployMachineAction> (
                ActionExtensions.DeployMachineActionCombinations, gsd)
                .Where (dma => dma.machineID == (int)AvailableMachines.tank)
                .OrderByDescending (x => Utils.MaximumBorderCount (gsd, x.regionID, playerId))
                .Take (1) .ToArray ();
        }

        ActivateProjectAction[] GetActivateProjectAction(GameStateData gsd, int playerId, AIConfig config)
        {
            // The card is read from disabledCards at the action's position. Interest ties go to
            // the higher activation cost.
            return this.GetValidActions<ActivateProjectAction>(
                ActionExtensions.ActivateProjectActionCombinations, gsd)
                // the most interesting project possible
                .OrderByDescending(x => ProjectInterestValue(gsd, playerId, config,
                    gsd.players[playerId].disabledCards[x.cardPosition]))
                .ThenByDescending(x => gsd.players[playerId].disabledCards[x.cardPosition].activationCost)
                .Take(1).ToArray();
        }



        ActivateProjectAction[] GetActivateWorkofArtAction(GameStateData gsd, int playerId, AIConfig config)
        {
            // Restricted to MAGNIFICO cards, highest victory points first; GetTurnAction reads the
            // first element as that card.
            return this.GetValidActions<ActivateProjectAction>(
                ActionExtensions.ActivateProjectActionCombinations, gsd)
                .Where(apa => gsd.players[playerId].disabledCards[apa.cardPosition].type == CardType.MAGNIFICO)
                .OrderByDescending(x => gsd.players[playerId].disabledCards[x.cardPosition].
                    victoryPoints).Take(1).ToArray();
        }

        /// <summary>
        /// Always returns one end-turn action, whatever the state.
        /// </summary>
        EndTurnAction[] GetEndTurnAction(GameStateData gsd, int playerId, AIConfig config)
        {
            return new EndTurnAction[] { new EndTurnAction() };
        }
#endregion

        /// <summary>
        /// Slot wrapper that plans attacks only on regions without a castle; FirstTierCastleAttack
        /// covers castled regions.
        /// </summary>
        MAction[] FirstTierAttack(GameStateData gsd, int playerId, AIConfig config)
        {
            return PlanAttackOrInvasion(gsd, playerId, config, false);
        }

        MAction[] FirstTierCastleAttack(GameStateData gsd, int playerId, AIConfig config)
        {
            return PlanAttackOrInvasion(gsd, playerId, config, true);
        }

        // returns the best attack or invasion plan for a player
        private MAction[] PlanAttackOrInvasion(GameStateData gsd, int playerId, AIConfig config, bool toCastles) {
            // if we cannot attack
            if (gsd.players [playerId].numberOfAttacks >= 3 || gsd.players [playerId].coins < 10
                || random.NextDouble () < config.randomSkipAttack)
                return new AttackAction[0];

            // first tier targets
            Region[] myRegions = gsd.regions.Where (region => region.ownerID == playerId).ToArray ();
            // Passed to AttackOrInvasionReward as a per-region store, so the target filter and the
            // comparison below reuse the same rewards.
            float?[] cache = new float?[gsd.regions.Count];

            // Targets are neighbouring regions not owned by this player, including unowned ones,
            // whose castle presence matches toCastles and whose reward beats
            // config.attackValueThreshold.
            var targets = (
                from region in myRegions
                from rid in Utils.NeighbouringRegions (gsd, region.regionId)
                select new{ region = region, rid = rid })
                .Where (a => gsd.regions [a.rid].ownerID != playerId &&
                toCastles == (gsd.regions [a.rid].castleLevel > 0) && Utils.AttackOrInvasionReward (gsd, a.rid, config, playerId, cache) > config.attackValueThreshold)
                .Select (a => gsd.regions [a.rid]).Distinct ().ToArray ();
            int n = targets.Length;
            if (n == 0)
                return new MAction[0];

            // so we don't repeat destinations
            var plans = new MAction[n][];
            var valuePerSuccessRate = new float[n];
            // Each target gets its own plan and success rate; the rate stays 0 when no plan is
            // found.
            for (int k = 0; k < targets.Length; k++) {
                var target = targets [k];
                float succ = 0;
                plans [k] = PlanAttackToTarget (gsd, playerId, config, target, ref succ);
                valuePerSuccessRate [k] = succ;
            }
             
            var actionToReturn = new MAction[0];
            float bestValue = 0f;
            // Keeps the plan with the highest rate times reward, which must be above 0. A 0.8 rate
            // on a reward of 5 (4.0) beats an invasion's rate of 1 on a reward of 3.5.
            for (int i = 0; i < plans.Length; i++)
            {
                if (plans [i].Length > 0 && valuePerSuccessRate [i] * Utils.AttackOrInvasionReward (gsd, targets [i].regionId, config, playerId, cache) > bestValue) {
                    actionToReturn = plans [i];
                    // Reads the reward back from the cache given to the reward call above, so it
                    // matches the value just compared.
                    bestValue = valuePerSuccessRate [i] * (float)cache[targets[i].regionId];
                }
            }

            return actionToReturn;
        }

        // plans how many attacks we would want to do, whatever they are
        int PlanNumberOfAttacks(GameStateData gsd, int playerId, AIConfig config) {
            // if we cannot attack
            if (gsd.players [playerId].numberOfAttacks >= 3 || gsd.players [playerId].coins < 10)
                return 0;

            // first tier targets
            Region[] myRegions = gsd.regions.Where (region => region.ownerID == playerId).ToArray ();
            float?[] cache = new float?[gsd.regions.Count];

            // Unlike PlanAttackOrInvasion, only regions owned by another player count, with no
            // reward threshold and no random skip, sorted by ascending reward.
            var targets = (
                from region in myRegions
                from rid in Utils.NeighbouringRegions (gsd, region.regionId)
                select new{ region = region, rid = rid })
                .Where (a => gsd.regions [a.rid].ownerID != playerId && gsd.regions [a.rid].ownerID != -1)
                .Select (a => gsd.regions [a.rid]).Distinct ().OrderBy(r => Utils.AttackOrInvasionReward (gsd, r.regionId, config, playerId, cache)).ToArray ();

            int numberOfPlans = 0;

            // Counts targets with any feasible plan and stops at 3. Each plan may run attack
            // simulations that draw from the shared random generator.
            foreach (var target in targets)
            {
                float successRate = 0f;
                MAction[] plan = PlanAttackToTarget(gsd, playerId, config, target, ref successRate);
                if (plan.Length > 0) ++numberOfPlans;
                if (numberOfPlans >= 3)
                    break;
            }

            return numberOfPlans;
        }

        /// <summary>
        /// Plans the actions that let this player take one target, setting successRate when a plan
        /// is found. An unowned target gets a single invasion. An owned target goes through three
        /// stages: a direct attack, a deploy then attack, and movements plus deploys gathering a
        /// full army in a neighbour. The first stage that beats the risk class wins.
        /// </summary>
        MAction[] PlanAttackToTarget(GameStateData gsd, int playerId, AIConfig config, Region target, ref float successRate) {
            Stopwatch sw = Stopwatch.StartNew ();
            // Uses the same defender rule as PlanReinforcementMovementActions, based on this
            // player's turn-order position.
            int infantryLeftDefending = new List<int> (
                Rules.PlayerTurnEnumerator (gsd.players.Count, gsd.magnificoID))
                .IndexOf (playerId) != gsd.players.Count - 1 ?
                config.infantryLeftDefending : config.infantryLeftDefendingWhenLastInTurnOrder;
            // Castles at or above this level are attacked with airplanes, lower ones with tanks.
            // Tank effectiveness 2.3 and airplane 0.5 give ceil(1.8) = 2.
            int castleLevelToAirplane = (int)Math.Ceiling (CombatUtils.TankEffectiveness (gsd, playerId) - CombatUtils.AirplaneEffectiveness (gsd, playerId));

            if (target.ownerID == -1) {
                var allowedSources = from rid in Utils.SpecificPlayerNeighbouringRegions (gsd, target.regionId, playerId)
                                     where gsd.regions [rid].infantry > infantryLeftDefending
                                     select gsd.regions [rid];

                // Invades from the qualifying neighbour with the least infantry.
                var bestSource = allowedSources.OrderBy (r => r.infantry).FirstOrDefault ();
                if (bestSource != null) {
                    // only simple invasions give success rate = 1
                    successRate = 1;
                    // Sends what the source can spare, capped by the attacks left: 4 infantry, 2
                    // defenders and no attacks used give min(2, 3) = 2.
                    var action = new InvasionAction () {
                        regionID = bestSource.regionId,
                        regionID2 = target.regionId,
                        infantry = MagnificoOverrides.Mathf.Min (bestSource.infantry - infantryLeftDefending, 3 - gsd.players [playerId].numberOfAttacks)
                    };

                    return new MAction[] { action };
                }
                else
                    return new MAction[0];
            }

            if (gsd.players[playerId].coins < CombatUtils.AttackCost(gsd, playerId))
                return new MAction[0];

            // don't attack the last region of a player
            if (gsd.regions.Count (r => r.ownerID == target.ownerID) == 1)
                return new MAction[0];


            // a list of our regions
            var myRegions = gsd.regions.Where(region => region.ownerID == playerId).ToArray();

            // all our neighbours that we can attack from, first on land then naval
            int[] allNeighbours = (
                Utils.SpecificPlayerNeighbouringRegions(gsd, target.regionId, playerId).Where(rid => gsd.liveMapData.adjacencyMatrix.GetLandAdjacency(rid, target.regionId))
                .Concat(
                    Utils.SpecificPlayerNeighbouringRegions(gsd, target.regionId, playerId).Where(rid => !gsd.liveMapData.adjacencyMatrix.GetLandAdjacency(rid, target.regionId)))
                    ).ToArray();

            // uses a cache that will be populated if it tries simulations
            float?[] rateCache = new float?[gsd.regions.Count];

            // all possible attacks uses a cache that will be populated if it tries simulations
            var actionRate = allNeighbours.Select(rid => new { region = gsd.regions[rid], rid = rid })
                .Where(a => a.region.infantry > infantryLeftDefending)
                .Select(a => new
                {
                    rid = a.rid,
                    region = a.region,
                    a = new AttackAction()
                    {
                        regionID = a.rid,
                        regionID2 = target.regionId,
                        infantry = Math.Min(6, a.region.infantry - infantryLeftDefending),
                        tank = Math.Min(target.castleLevel >= castleLevelToAirplane ? Math.Max(0, 6 - a.region.airplane) : 6, a.region.tank),
                        airplane = Math.Min(target.castleLevel < castleLevelToAirplane ? Math.Max(0, 6 - a.region.tank) : 6, a.region.airplane)
                    }
                }).Where(a => a.a.IsValid(gsd) == Validity.OK)
                .Select(a => new
                {
                    a = a,
                    successRate = Utils.CallWithCache(
                        () => CombatUtils.AttackSuccessRate(gsd, a.a, random, config.numberOfAttackSimulations),
                        a.a.regionID, rateCache)
                }).Where(a => a.successRate > CombatUtils.AttackRiskClass(gsd, a.a.rid, config));

            // Candidates send up to 6 infantry above the defenders and up to 6 machines, filling
            // the favoured kind first. Against a level-3 castle with a level threshold of 2, a
            // source with 4 airplanes and 5 tanks sends 4 airplanes and 2 tanks. Only valid
            // attacks whose simulated rate beats the source region's risk class remain, and the
            // highest rate wins.
            var bestAttack = actionRate.OrderByDescending(x => x.successRate)
                .Select(x => x.a.a).FirstOrDefault();

            if (bestAttack != null)
            {
                // The rate is read back from rateCache under the source region id it was computed
                // for.
                successRate = (float)rateCache[bestAttack.regionID];
                sw.Stop();
                return new MAction[] { bestAttack };
            }

            // all possible attacks with materialisation
            rateCache = new float?[gsd.regions.Count]; // reset the cache
            // Second stage, with a fresh cache. Each neighbour holding more than the defenders may
            // get one deploy of the favoured kind, allowed only with at least 100 coins, or 90 as
            // magnifico, and the attack counts that extra machine. WillBeValid checks the attack
            // as it would stand after the deploy.
            var deployMachineActionRate = allNeighbours.Select(rid => new { region = gsd.regions[rid], rid = rid })
                // we can add any machines we want
                .Select(a => new
                {
                    a,
                    deploy = new DeployMachineAction()
                    {
                        regionID = a.rid,
                        machineID = (int)(target.castleLevel >= castleLevelToAirplane
                            ? AvailableMachines.air : AvailableMachines.tank)
                    }
                }).Where(a => a.a.region.infantry > infantryLeftDefending &&
                    gsd.players[playerId].coins >= 
                    (gsd.magnificoID != playerId ? 100 : 90) &&
                    a.deploy.IsValid(gsd) == Validity.OK)
                .Select(a => new
                {
                    a.deploy,
                    a = new AttackAction()
                    {
                        regionID = a.a.rid,

                        regionID2 = target.regionId,
                        infantry = Math.Min(6, a.a.region.infantry - infantryLeftDefending),
                        airplane = Math.Min(target.castleLevel < castleLevelToAirplane ?
                            Math.Max(0, 6 - a.a.region.tank - (a.deploy.machineID == (int)AvailableMachines.air ? 0 : 1)) : 6,
                            a.a.region.airplane + (a.deploy.machineID == (int)AvailableMachines.air ? 1 : 0)),
                        tank = Math.Min(target.castleLevel >= castleLevelToAirplane ?
                            Math.Max(0, 6 - a.a.region.airplane - (a.deploy.machineID == (int)AvailableMachines.air ? 1 : 0)) : 6,
                            a.a.region.tank + (a.deploy.machineID == (int)AvailableMachines.air ? 0 : 1))
                    }
                })
                .Select(a => new
                {
                    a = a,
                    successRate = Utils.CallWithCache(
                        () => CombatUtils.AttackSuccessRate(gsd, a.a, random, config.numberOfAttackSimulations),
                        a.a.regionID, rateCache)
                }).Where(a => a.successRate > CombatUtils.AttackRiskClass(gsd, a.a.a.regionID, config)
                    // further checks
                    && a.a.a.WillBeValid(gsd, new MAction[] { a.a.deploy })
                 );

            var bestDeployMachineAttack = deployMachineActionRate

                .OrderByDescending(x => x.successRate)
                .Select(x => x.a).FirstOrDefault();

            if (bestDeployMachineAttack != null)
            {
                successRate = (float)rateCache[bestDeployMachineAttack.a.regionID];
                sw.Stop();
                return new MAction[] { bestDeployMachineAttack.deploy, bestDeployMachineAttack.a };
            }

            // The movement stage needs movementState 0; any other state ends planning here.
            if (gsd.players[playerId].movementState != 0)
            {
                sw.Stop();
                return new MAction[0];
            }

            // all possible attacks with materialisation + movement
            foreach (var region in allNeighbours.Select(rid => gsd.regions[rid]))
            {
                // Third stage: each neighbour is tried as a staging region. Sources are gathered
                // as in reinforcement, from land-reachable own regions plus own regions touching
                // the staging region directly.
                var distance = new Dijkstra<Region>(region,
                    myRegions.ToList(),
                    (u, v) => gsd.liveMapData.adjacencyMatrix.GetLandAdjacency(u.regionId, v.regionId)).path;

                // regions we can move from
                Region[] sources =
                    (from kv in distance
                     where kv.Value != null && kv.Key != region
                     select kv.Key).
                    Union(Utils.SpecificPlayerNeighbouringRegions(gsd, region.regionId, playerId)
                        .Select(rid => gsd.regions[rid])).
                    ToArray();

                // how many machines we can still afford to deploy
                int affordableDeploys = (gsd.players[playerId].coins - CombatUtils.AttackCost(gsd, playerId)) /
                    (gsd.magnificoID != playerId ? 50 : 40);

                // affordableDeploys sets the attack cost aside and divides the rest by 50, or 40
                // as magnifico: 130 spare coins allow 2 or 3 deploys. The favoured kind is tanks
                // below castleLevelToAirplane and airplanes otherwise.
                int deployMachine = target.castleLevel < castleLevelToAirplane ? (int)AvailableMachines.tank : (int)AvailableMachines.air;

                // Counts deploys per machine id and is indexed by deployMachine, like the {
                // airplane, tank } arrays below.
                int[] deployed = new int[2];
                var actions = new List<MAction>();

                // first deploy in the attacking region itself
                var firstDeploy = new DeployMachineAction()
                {
                    regionID = region.regionId,
                    machineID = deployMachine
                };
                // The staging region takes the first deploy when one is affordable and valid.
                if (affordableDeploys >= 1 && firstDeploy.IsValid(gsd) == Validity.OK)
                {
                    deployed[deployMachine]++;
                    affordableDeploys--;
                    actions.Add(firstDeploy);
                }

                List<Region> infantrySources = sources
                    .Where(r => r.infantry > infantryLeftDefending)
                    .OrderByDescending(r => r.infantry)
                    .ToList();

                // Takes up to min(3, affordableDeploys) sources that accept a deploy, preferring
                // those already holding more of the favoured kind.
                List<Region> newMachineSources = sources
                    .Where(r => new DeployMachineAction()
                    {
                        regionID = r.regionId,
                        machineID = deployMachine
                    }.IsValid(gsd) == Validity.OK)
                    .OrderByDescending(r => new[] { r.airplane, r.tank }[deployMachine])
                    .Take(Math.Min(3, affordableDeploys))
                    .ToList();

                // A possible deploy counts as 0.9 machine in this ranking. A deploy candidate with
                // 0 machines ranks below a region with 1, and a region with 1 plus a deploy ranks
                // above a region with 1 alone.
                List<Region> machineSources = sources
                    .Where(r => new[] { r.airplane, r.tank }[deployMachine] + (newMachineSources.Contains(r) ? 0.9f : 0f) > 0f)
                    .OrderByDescending(r => new[] { r.airplane, r.tank }[deployMachine] + (newMachineSources.Contains(r) ? 0.9f : 0f))
                    .ToList();

                // The staging region must keep its defenders: with 3 infantry and 2 defenders, 5
                // more infantry are needed for a 6-infantry attack.
                int missingInfantry = Math.Max(0, 6 - region.infantry + infantryLeftDefending);
                int missingMachines = Math.Max(0, 6 - new[] { region.airplane, region.tank }[deployMachine] - deployed[deployMachine]);

                // up to three movements towards the attacking region
                var movements = new List<MAction>();
                // At most three movements. The loop stops once both needs are met or their source
                // lists are empty.
                for (int i = 0; i < 3; i++)
                {
                    if ((missingInfantry == 0 || infantrySources.Count == 0) &&
                        (missingMachines == 0 || machineSources.Count == 0))
                        break;

                    Region source;
                    // The infantry need is served first only when it is larger than the machine
                    // need. The last branch is reached only while infantry sources remain, because
                    // the break above catches the other cases.
                    if (missingInfantry > missingMachines && infantrySources.Count > 0)
                        source = infantrySources[0];
                    else if (missingMachines > 0 && machineSources.Count > 0)
                        source = machineSources[0];
                    else
                        source = infantrySources[0];

                    // Removing the source from both lists limits each region to one movement.
                    infantrySources.Remove(source);
                    machineSources.Remove(source);

                    int machines = new[] { source.airplane, source.tank }[deployMachine];
                    if (machines > missingMachines)
                        machines = missingMachines;

                    // When machines are still short, a deploy at a deploy-capable source adds one
                    // machine, which moves along with the existing ones.
                    if (newMachineSources.Contains(source) && machines < missingMachines)
                    {
                        actions.Add(new DeployMachineAction()
                        {
                            machineID = deployMachine,
                            regionID = source.regionId
                        });
                        machines++;
                    }

                    // Infantry moved is capped by the need and by what the source can spare above
                    // its defenders, and never goes negative.
                    var movement = new MovementAction()
                    {
                        regionID = source.regionId,
                        regionID2 = region.regionId,
                        infantry = Math.Max(0, Math.Min(missingInfantry, source.infantry - infantryLeftDefending))
                    };
                    if (deployMachine == (int)AvailableMachines.air)
                        movement.airplane = machines;
                    else
                        movement.tank = machines;

                    movements.Add(movement);
                    missingInfantry -= movement.infantry;
                    missingMachines -= machines;
                }

                // Infantry is 6 minus the unmet need, and the favoured kind is 6 minus its unmet
                // need. The other kind fills the remaining slots from what the staging region
                // holds: 2 missing tanks give 4 tanks plus up to 2 airplanes.
                var attack = new AttackAction()
                {
                    regionID = region.regionId,
                    regionID2 = target.regionId,
                    infantry = 6 - missingInfantry,
                    airplane = deployMachine != (int)AvailableMachines.air ? Math.Min(missingMachines, region.airplane) : 6 - missingMachines,
                    tank = deployMachine != (int)AvailableMachines.tank ? Math.Min(missingMachines, region.tank) : 6 - missingMachines
                };

                // Deploys were added before any movement, so WillBeValid sees new machines in
                // place before they move.
                actions.AddRange(movements);

                if (attack.WillBeValid(gsd, actions.ToArray()))
                {
                    // Success needs the simulated rate to beat the target region's risk class. The
                    // plan is then returned as deploys, movements and finally the attack.
                    float rate = CombatUtils.AttackSuccessRate(gsd, attack, random, config.numberOfAttackSimulations);
                    if (rate > CombatUtils.AttackRiskClass(gsd, target.regionId, config))
                    {
                        // we've found a succesful attack and we are done
                        sw.Stop();
                        successRate = rate;
                        return actions.Concat(new MAction[] { attack }).ToArray();
                    }

                    // a full army is not enough, give up
                    if (attack.infantry == 6 && attack.airplane + attack.tank == 6)
                    {
                        // A full army of 6 infantry and 6 machines that still falls short ends the
                        // search without trying the remaining staging regions.
                        sw.Stop();
                        return new MAction[0];
                    }
                }
            }

            // no strategies found
            sw.Stop();
            return new MAction[0];
        }
#region Other Actions

        /// <summary>
        /// During an attack, decides whether machines self-destruct. Both flags turn on when a
        /// simulation of the attack from the three attacker counts, with autodestruction, succeeds
        /// more than half the time.
        /// </summary>
        public AutoDestructionAction GetAutoDestructionAction(GameStateData gsd, int playerId, AIConfig config)
        {
            random = new Random((
                ProtobufWrapper.ProtobufWrapper.SerializeToString(gsd) +
                ProtobufWrapper.ProtobufWrapper.SerializeToString(config)
                ).GetHashCode());

            AutoDestructionAction ada = new AutoDestructionAction();

            if (CombatUtils.AttackSuccessRate(gsd, gsd.attackerRegionID, gsd.defenderRegionID,
                gsd.tmpArmyAttacker[0], gsd.tmpArmyAttacker[1], gsd.tmpArmyAttacker[2],
                random, config.numberOfAttackSimulations, autodestruction: true) > 0.5f)
            {
                ada.airplaneAutoDestruction = true;
                ada.tankAutoDestruction = true;
            }
            else
            {
                ada.airplaneAutoDestruction = false;
                ada.tankAutoDestruction = false;
            }

            return ada;
        }

        /// <summary>
        /// Fires the great cannon only against castles above level 1.
        /// </summary>
        public GreatCannonAction GetGreatCannonAction(GameStateData gsd, int playerId, AIConfig config)
        {
            GreatCannonAction gca = new GreatCannonAction();
            gca.useGreatCannon = gsd.regions[gsd.defenderRegionID].castleLevel > 1;
            return gca;
        }

        /// <summary>
        /// Always uses paratroopers when asked.
        /// </summary>
        public ParaAction GetParaAction(GameStateData gsd, int playerId, AIConfig config)
        {
            ParaAction pa = new ParaAction();
            pa.usePara = true;
            return pa;
        }

        /// <summary>
        /// Always keeps the attack after paratroopers.
        /// </summary>
        public PostParaAction GetPostParaAction(GameStateData gsd, int playerId, AIConfig config)
        {
            PostParaAction ppa = new PostParaAction();
            ppa.keepAttack = true;
            return ppa;
        }

        /// <summary>
        /// Decides missile use from the attacking region's owner. uselessMissiles is the castle
        /// level minus min(first attacker count, enabled missile cards): a level-3 castle, 4
        /// attackers and 2 cards give 1.
        /// </summary>
        public MissileAction GetMissileAction(GameStateData gsd, int playerId, AIConfig config)
        {
            Player pl = gsd.players[gsd.regions[gsd.attackerRegionID].ownerID];
            int uselessMissiles = gsd.regions[gsd.defenderRegionID].castleLevel -
                Math.Min(gsd.tmpArmyAttacker[0], Math.Max(pl.GetEnabledCardsOfType(
                CardType.MISSILE).Count,
                pl.GetEnabledCardsOfType(CardType.MISSILE).Count));

            MissileAction ma = new MissileAction();
            // With uselessMissiles above 0, fires none when BinomialRipartition(0.5, first
            // attacker count, uselessMissiles + 1) is at most 1/6; otherwise one unit.
            ma.numberOfUnits = uselessMissiles > 0 && Utils.BinomialRipartition(0.5f, gsd.tmpArmyAttacker[0], uselessMissiles + 1)
                <= 1 / 6f ? 0 : 1;
            return ma;
        }
        
        public AntiTankBombAction GetAntiTankBombAction(GameStateData gsd, int playerId, AIConfig config)
        {
            Player pl = gsd.players[gsd.regions[gsd.attackerRegionID].ownerID];
            // Range is the first enabled tank card's hits, plus one per cannon lighter and two per
            // anti-tank bomb. 2 hits, 1 lighter and 1 bomb give 5, which beats a level-4 castle,
            // so one unit is used. An enabled TANK card is required.
            int range = pl.GetEnabledCardsOfType(CardType.TANK)[0].hits +
                pl.GetEnabledCardsOfType(CardType.CANNON_LIGHTER).Count +
                2 * pl.GetEnabledCardsOfType(CardType.ANTI_TANK_BOMB).Count;

            int castleLevel = gsd.regions[gsd.defenderRegionID].castleLevel;

            AntiTankBombAction atba = new AntiTankBombAction();
            atba.numberOfUnits = range <= castleLevel ? 0 : 1;

            return atba;
        }

        public WaveConfigurationAction GetWaveConfigurationAction(
            GameStateData gsd, int playerId, AIConfig config)
        {
            turnPossibleActions.Clear();
            
            // Indexed by wave type, so types are expected to be below 4; it marks which types have
            // a valid configuration.
            bool[] enabledWaves = new bool[4];

            foreach (var wca in ActionExtensions.WaveConfigurationActionCombinations(gsd)
                .Where(kv => kv.Value == Validity.OK)
                .Select(kv => kv.Key as WaveConfigurationAction))
                enabledWaves[wca.type] = true;

            // When this player attacks a castle, CANNAN is chosen first. Next comes ANTITANK if
            // the same range formula as GetAntiTankBombAction exceeds the castle level. Then
            // FEAST_OF_ARES if the boosted first attacker count beats the castle level less
            // bombards, and otherwise BLITZ when enabled, or FEAST_OF_ARES.
            if (gsd.regions[gsd.attackerRegionID].ownerID == playerId && gsd.regions[gsd.defenderRegionID].castleLevel > 0)
            {
                if (enabledWaves[(int)WaveType.CANNAN])
                    return new WaveConfigurationAction { type = (int)WaveType.CANNAN };
                else if (enabledWaves[(int)WaveType.ANTITANK] && gsd.players[playerId].GetEnabledCardsOfType(CardType.TANK)[0].hits +
                        gsd.players[playerId].GetEnabledCardsOfType(CardType.ANTI_TANK_BOMB).Count * 2
                        + gsd.players[playerId].GetEnabledCardsOfType(CardType.CANNON_LIGHTER).Count -
                        gsd.regions[gsd.defenderRegionID].castleLevel > 0)
                    return new WaveConfigurationAction { type = (int)WaveType.ANTITANK };
                else
                    // feast of ares
                    if (enabledWaves[(int)WaveType.FEAST_OF_ARES] && Math.Min(
                        gsd.tmpArmyAttacker[0] * 2, gsd.tmpArmyAttacker[0] + gsd.players[playerId].GetEnabledCardsOfType(CardType.MULTI_GUN).Count)
                        > Math.Max(0, gsd.regions[gsd.defenderRegionID].castleLevel -
                        gsd.players[playerId].GetEnabledCardsOfType(CardType.BOMBARD).Count))
                    {
                        // 3 first attackers with 1 multi-gun give min(6, 4) = 4, which beats a
                        // level-5 castle less 2 bombards, 3.
                        return new WaveConfigurationAction { type = (int)WaveType.FEAST_OF_ARES };
                    }
                    else // blitz
                    {
                        return new WaveConfigurationAction { type = (enabledWaves[(int)WaveType.BLITZ] ?
                            (int)WaveType.BLITZ : (int)WaveType.FEAST_OF_ARES) };
                    }
            }
            else // unusual invasions, do whatever applies
            {
                try
                {
                    // Otherwise takes the first enabled type in the order ANTITANK, CANNAN,
                    // FEAST_OF_ARES, BLITZ.
                    return new WaveConfigurationAction { type = (new int[] { (int)WaveType.ANTITANK, (int)WaveType.CANNAN, (int)WaveType.FEAST_OF_ARES, (int)WaveType.BLITZ }).First(i => enabledWaves[i]) };
                }
                catch (Exception e)
                {
                    // When no type is enabled, First throws. The rethrown exception carries the
                    // wave number and every generated combination, with the original as its inner
                    // exception.
                    throw new Exception("WN: " + gsd.waveNumber + "\n" + string.Join("\n", ActionExtensions.WaveConfigurationActionCombinations(gsd).Select(x => x.ToString(gsd)).ToArray()), e);
                }
            }
        }

        /// <summary>
        /// Returns at most one valid movement into a level-5 castle. The castle must hold 10 or
        /// fewer infantry, no tanks or no airplanes, and the move must carry a kind it is short of.
        /// The step is skipped with probability config.randomReinforcePerfectCities.
        /// </summary>
        private MovementAction[] GetReinforcePerfectCity(GameStateData gsd, int playerId, AIConfig config)
        {
            if (random.NextDouble() < config.randomReinforcePerfectCities)
                return new MovementAction[0];

            // Thresholds for a short castle: at most 10 infantry, no tanks, no airplanes.
            int infantry = 10, tanks = 0, airplanes = 0;

            // The score counts only units of kinds the destination is short of. Moving 4 infantry
            // and 2 tanks into a castle with 12 infantry and no tanks scores 2.
            return this.GetValidActions<MovementAction>(
                ActionExtensions.MovementActionCombinations, gsd)
                .Where(ma=>gsd.regions[ma.regionID2].castleLevel == 5 && 
				((gsd.regions[ma.regionID2].infantry <= infantry && ma.infantry > 0) ||
                    (gsd.regions[ma.regionID2].tank <= tanks && ma.tank > 0) ||
                    (gsd.regions[ma.regionID2].airplane <= airplanes && ma.airplane > 0))) // reinforce a perfect city if it has few troops
                .OrderByDescending(ma => 
                    (gsd.regions[ma.regionID2].infantry > infantry ? 0 : ma.infantry) +
                    (gsd.regions[ma.regionID2].tank > tanks ? 0 : ma.tank) +
                    (gsd.regions[ma.regionID2].airplane > airplanes ? 0 : ma.airplane))
                .Take(1).ToArray();
        }
#endregion
    }
}
