/*
 * Runs a whole game of this board game as a coroutine and keeps its scoring and combat rules. Game
 * sets up players and decks, assigns base regions, then loops rounds of revenue, recruitment,
 * auction, player turns and scoring until gsd.winnerID is set, and finishes with Victory. Player
 * input arrives by invoking an action callback on rd and then polling rd.PollEvent through
 * PollAction; every enumerator yields null until the answer comes. Attack nests Assault, which
 * nests the three wave enumerators. They share combat state in gsd fields, which Attack sets up
 * before the combat and clears after it. One seeded System.Random serves every random draw, and
 * events on rd report each step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MagnificoModel.Actions;

public static partial class Rules {
	/// <summary>
	/// Rebuilds each player's expected points for the round from the current board, then raises
	/// their running maxima in the statistics. Game calls it after every turn action and once
	/// before scoring. magnificoID must already be a valid index; in Game the first call comes
	/// after the first auction has set it.
	/// </summary>
	static void	UpdateExpectedVictoryPoints(RulesData rd) {
		int i;
		// Resetting first keeps repeated calls from piling up, since every category below is added
		// onto whatever is stored.
		for (i = 0; i < rd.gsd.players.Count; i++) rd.gsd.players[i].expectedVictoryPoints.Reset();
		rd.gsd.players[rd.gsd.magnificoID].expectedVictoryPoints.leonardoMagnifico += 2;

		// Indexes of every player whose enabled card count equals the highest count. All players
		// start with the fixed machine cards, so the counts are never empty.
		List<int> playerRanksMostCard = (
			rd.gsd.players
			.Where(p1 => p1.enabledCards.Count == rd.gsd.players.Select(p2 => p2.enabledCards.Count).Max())
			.Select(p1 => rd.gsd.players.IndexOf(p1))
			.ToList()
		);
		// A sole leader gets 2 points and two tied leaders get 1 each. Three or more tied leaders
		// get nothing. Example: card counts 5, 5, 3 give players 0 and 1 one point each; counts 4,
		// 4, 4 give no one a point.
		switch (playerRanksMostCard.Count) {
		case 1:
			rd.gsd.players[playerRanksMostCard[0]].expectedVictoryPoints.leonardoWorkshop += 2;
			break;
		case 2:
			rd.gsd.players[playerRanksMostCard[0]].expectedVictoryPoints.leonardoWorkshop++;
			rd.gsd.players[playerRanksMostCard[1]].expectedVictoryPoints.leonardoWorkshop++;
			break;
		}

		// The highest number of regions that RegionsWithCastleOwnedBy returns for any player. This
		// number decides the greatCourt category.
		int maxNumberOfCastlesOwned = (
			rd.gsd.players
			.Select(p1 => rd.gsd.RegionsWithCastleOwnedBy(rd.gsd.players.IndexOf(p1)).Count())
			.Max()
		);
		// Every player whose castle count equals that maximum, kept in player order.
		List<int> playerRanksMostCastlesOwned = (
			rd.gsd.players
			.Where(p1 => rd.gsd.RegionsWithCastleOwnedBy(rd.gsd.players.IndexOf(p1)).Count() == maxNumberOfCastlesOwned)
			.Select(p1 => rd.gsd.players.IndexOf(p1))
			.ToList()
		);
		// The greatCourt category splits its points by the same rule as the workshop: 2 for a sole
		// leader, 1 each for a two-way tie, none otherwise.
		switch (playerRanksMostCastlesOwned.Count) {
		case 1:
			rd.gsd.players[playerRanksMostCastlesOwned[0]].expectedVictoryPoints.greatCourt += 2;
			break;
		case 2:
			rd.gsd.players[playerRanksMostCastlesOwned[0]].expectedVictoryPoints.greatCourt++;
			rd.gsd.players[playerRanksMostCastlesOwned[1]].expectedVictoryPoints.greatCourt++;
			break;
		}

		// The highest number of owned regions of any player. This number decides the imperialCrown
		// category.
		int maxNumberOfRegionsOwned = (
			rd.gsd.players
			.Select(p1 => rd.gsd.RegionsOwnedBy(rd.gsd.players.IndexOf(p1)).Count())
			.Max()
		);
		List<int> playerRanksMostRegionsOwned = (
			rd.gsd.players
			.Where(p1 => rd.gsd.RegionsOwnedBy(rd.gsd.players.IndexOf(p1)).Count() == maxNumberOfRegionsOwned)
			.Select(p1 => rd.gsd.players.IndexOf(p1))
			.ToList()
		);
		// The imperialCrown category uses the same 2 / 1+1 / nothing split as the two categories
		// above.
		switch (playerRanksMostRegionsOwned.Count) {
		case 1:
			rd.gsd.players[playerRanksMostRegionsOwned[0]].expectedVictoryPoints.imperialCrown += 2;
			break;
		case 2:
			rd.gsd.players[playerRanksMostRegionsOwned[0]].expectedVictoryPoints.imperialCrown++;
			rd.gsd.players[playerRanksMostRegionsOwned[1]].expectedVictoryPoints.imperialCrown++;
			break;
		}

		// Each region at castle level 5 gives its owner one perfectCities point, so a player with
		// three level-5 regions gets 3.
		foreach (Region r in rd.gsd.regions) {
			if (r.castleLevel == 5) rd.gsd.players[r.ownerID].expectedVictoryPoints.perfectCities++;
		}

		// The statistics are running maxima kept across the whole game, so each one can only rise.
		// The unit maxima look only at the regions that RegionsWithCastleOwnedBy returns for
		// player i.
		for (i = 0; i < rd.gsd.players.Count; i++) {
			int numberOfCastlesOwned = 0;
			int numberOfPerfectCities = 0;
			foreach (Region r in rd.gsd.RegionsWithCastleOwnedBy(i)) {
				numberOfCastlesOwned++;
				if (r.castleLevel == 5) numberOfPerfectCities++;
				rd.gsd.players[i].statistics.maxInfantryOnAnyRegion = MagnificoOverrides.Mathf.Max(rd.gsd.players[i].statistics.maxInfantryOnAnyRegion, r.infantry);
				rd.gsd.players[i].statistics.maxAirplanesOnAnyRegion = MagnificoOverrides.Mathf.Max(rd.gsd.players[i].statistics.maxAirplanesOnAnyRegion, r.airplane);
				rd.gsd.players[i].statistics.maxTanksOnAnyRegion = MagnificoOverrides.Mathf.Max(rd.gsd.players[i].statistics.maxTanksOnAnyRegion, r.tank);
			}
			rd.gsd.players[i].statistics.maxTerritories = MagnificoOverrides.Mathf.Max(rd.gsd.players[i].statistics.maxTerritories, rd.gsd.RegionsOwnedBy(i).Count());
			rd.gsd.players[i].statistics.maxCastles = MagnificoOverrides.Mathf.Max(rd.gsd.players[i].statistics.maxCastles, numberOfCastlesOwned);
			rd.gsd.players[i].statistics.maxPerfectCities = MagnificoOverrides.Mathf.Max(rd.gsd.players[i].statistics.maxPerfectCities, numberOfPerfectCities);
			rd.gsd.players[i].statistics.maxActiveCards = MagnificoOverrides.Mathf.Max(rd.gsd.players[i].statistics.maxActiveCards, rd.gsd.players[i].enabledCards.Count);
		}

		// Copies the five categories into a [player, category] matrix, reading them through the
		// expectedVictoryPoints indexer, so listeners get plain numbers instead of the live
		// objects.
		int[,] expectedVictoryPoints = (
			new int[rd.gsd.players.Count, 5]
		);
		rd.gsd.players.Count.Times(i => {
			5.Times(j => {
				expectedVictoryPoints[i, j] = rd.gsd.players[i].expectedVictoryPoints[j];
			});
		});
		rd.UpdateExpectedVictoryPointEvent?.Invoke(expectedVictoryPoints);
	}

	/// <summary>
	/// Runs at the end of a round, after UpdateExpectedVictoryPoints. It updates each category
	/// leader's streaks, moves expected points into victoryPoints, and picks a winner if anyone has
	/// reached the target. A category leader here means the player holding exactly 2 points in it,
	/// so a shared lead (1 point each) counts as no leader.
	/// </summary>
	static void	ScoringVictoryPoints(RulesData rd) {
		// FirstOrDefault gives null when no player holds 2 in the category, for example when two
		// players tie for it.
		Player mostMagnifico = rd.gsd.players.Where(player => player.expectedVictoryPoints.leonardoMagnifico == 2).FirstOrDefault();
		Player mostWorkshop = rd.gsd.players.Where(player => player.expectedVictoryPoints.leonardoWorkshop == 2).FirstOrDefault();
		Player mostGreatCourt = rd.gsd.players.Where(player => player.expectedVictoryPoints.greatCourt == 2).FirstOrDefault();
		Player mostImperialCrown = rd.gsd.players.Where(player => player.expectedVictoryPoints.imperialCrown == 2).FirstOrDefault();

		// Every player who is not the sole leader of a category loses that category's streak. When
		// the leader is null, everyone's streak for that category is reset.
		foreach (Player p in rd.gsd.players) {
			if (p != mostMagnifico) p.statistics.consecutiveRoundsLeaderInMagnifico = 0;
			if (p != mostWorkshop) p.statistics.consecutiveRoundsLeaderInLeonardoWorkshop = 0;
			if (p != mostGreatCourt) p.statistics.consecutiveRoundsLeaderInGreatCourt = 0;
			if (p != mostImperialCrown) p.statistics.consecutiveRoundsLeaderInImperialCrown = 0;
		}

		// The pre-increment raises the current streak before Max compares it. Example: a streak of
		// 2 with a maximum of 2 becomes a streak of 3 with a maximum of 3.
		if (mostMagnifico != null) {
			mostMagnifico.statistics.roundsLeaderInMagnifico++;
			mostMagnifico.statistics.maxConsecutiveRoundsLeaderInMagnifico = MagnificoOverrides.Mathf.Max(mostMagnifico.statistics.maxConsecutiveRoundsLeaderInMagnifico, ++mostMagnifico.statistics.consecutiveRoundsLeaderInMagnifico);
		}
		if (mostWorkshop != null) {
			mostWorkshop.statistics.roundsLeaderInLeonardoWorkshop++;
			mostWorkshop.statistics.maxConsecutiveRoundsLeaderInLeonardoWorkshop = MagnificoOverrides.Mathf.Max(mostWorkshop.statistics.maxConsecutiveRoundsLeaderInLeonardoWorkshop, ++mostWorkshop.statistics.consecutiveRoundsLeaderInLeonardoWorkshop);
		}
		if (mostGreatCourt != null) {
			mostGreatCourt.statistics.roundsLeaderInGreatCourt++;
			mostGreatCourt.statistics.maxConsecutiveRoundsLeaderInGreatCourt = MagnificoOverrides.Mathf.Max(mostGreatCourt.statistics.maxConsecutiveRoundsLeaderInGreatCourt, ++mostGreatCourt.statistics.consecutiveRoundsLeaderInGreatCourt);
		}
		if (mostImperialCrown != null) {
			mostImperialCrown.statistics.roundsLeaderInImperialCrown++;
			mostImperialCrown.statistics.maxConsecutiveRoundsLeaderInImperialCrown = MagnificoOverrides.Mathf.Max(mostImperialCrown.statistics.maxConsecutiveRoundsLeaderInImperialCrown, ++mostImperialCrown.statistics.consecutiveRoundsLeaderInImperialCrown);
		}

		// Adds each player's round total to victoryPoints, starting from the magnifico, then
		// clears the expected points. The order does not change any sum.
		foreach (int p in PlayerTurnEnumerator(rd.gsi.numberOfPlayers, rd.gsd.magnificoID)) {
			rd.gsd.players[p].victoryPoints += rd.gsd.players[p].expectedVictoryPoints.Total();
			rd.gsd.players[p].expectedVictoryPoints.Reset();
		}

		{
			// Among players at or above the target, the most points wins. Ties go to the smallest
			// offset from the magnifico, so the magnifico wins a tie, then the players after it in
			// turn order. Example: 4 players with magnifico 2, and players 0 and 3 tied: player 3
			// has offset 1 and player 0 has offset 2, so player 3 wins.
			Player winner = rd.gsd.players
				.Where(player => player.victoryPoints >= rd.gsi.targetVictoryPoints)
				.OrderByDescending(player => player.victoryPoints)
				.ThenBy(player => OffsetFromMagnifico(rd, rd.gsd.magnificoID, rd.gsd.players.IndexOf(player), rd.gsd.players.Count, 0))
				.FirstOrDefault()
			;
			// When nobody has reached the target, winnerID keeps its value and Game's round loop
			// goes on.
			if (winner != null) {
				rd.gsd.winnerID = rd.gsd.players.IndexOf(winner);
			}
		}
	}

	/// <summary>
	/// Runs a whole game: setup, bases, then rounds of revenue, recruitment, auction and turns
	/// until a player wins. It yields null only while a poll has no answer, so a caller whose
	/// answers are always ready runs it to the end with a single MoveNext.
	/// </summary>
	public static IEnumerator	Game(RulesData rd) {
		GameStateInitializer gsi = rd.gsi;
		GameStateData gsd = rd.gsd;
		int numberOfPlayers = gsi.numberOfPlayers;
		// One generator for every draw, so the same seed and answers replay the same game.
		System.Random randomGenerator = new System.Random(gsi.randomSeed);

		gsd.targetVictoryPoints = gsi.targetVictoryPoints;
		// Players are created in settings order, so a setting's index becomes that player's ID in
		// every list and event. Each player gets the result of ProtobufWrapper.Clone for every
		// fixed machine card.
		foreach (PlayerSetting playerSetting in gsi.playerSettings) {
			Player player = new Player();
			player.name = playerSetting.name;
			// The fixed machines are the permanent airplane and tank of every player.
			player.enabledCards.AddRange(gsd.fixedMachinesDeck.Select(card => ProtobufWrapper.ProtobufWrapper.Clone(card)));
			gsd.players.Add(player);
		}
		// The expansion cards join the projects deck before the shuffle, so they are mixed in with
		// the rest.
		if (gsi.cardsPack) gsd.projectsDeck.AddRange(gsd.expansionDeck);
		// The shuffle takes its randomness from the seeded generator. Any extra draw from that
		// generator before this point changes the order of the whole deck.
		ListExtensionsDll.Shuffle(gsd.projectsDeck, randomGenerator);
		rd.StartGameEvent?.Invoke(gsi, numberOfPlayers);

		// Bases are chosen in player order. The manual path calls the SelectBaseAction callback
		// directly, with no null check, so that callback must be set. It then yields until that
		// player's SelectBaseAction arrives.
		for (int p = 0; p < numberOfPlayers; p++) {
			SelectBaseAction selectBaseAction;
			if (gsi.manualBaseSelection) {
				rd.SelectBaseAction.Invoke(p);
				while ((selectBaseAction = PollAction<SelectBaseAction>(rd, p)) == null) {
					yield return null;
				}
			} else {
				// Validity is checked against the current state. That state already holds the
				// bases of earlier players, because each pass through the loop sets ownerID before
				// the next player chooses. The pick is uniform among the valid bases.
				MAction[] validBases = ActionExtensions.SelectBaseActionCombinations(gsd).Where(kv => kv.Value == Validity.OK).Select(kv => kv.Key).ToArray();
				selectBaseAction = (SelectBaseAction)validBases[randomGenerator.Next(validBases.Length)];
				rd.SelectBaseAutomaticEvent?.Invoke(p);
			}
			Region baseRegion = gsd.regions[selectBaseAction.selectedRegionID];
			baseRegion.ownerID = p;
			// The optional start bundle replaces the base region's resource bundle. Revenue and
			// recruitment are later summed from these bundles.
			if (gsd.liveMapData.startRegionResourceBundle != null) baseRegion.resourceBundle = gsd.liveMapData.startRegionResourceBundle;
		}
		rd.StartInitialRegionEvent?.Invoke();
		// At this point the first owned region of each player is the base just assigned, and it is
		// reported as that player's initial region.
		for (int p = 0; p < numberOfPlayers; p++) {
			rd.SetInitialRegionEvent?.Invoke(p, gsd.RegionsOwnedBy(p).First().regionId);
		}
		rd.EndInitialRegionEvent?.Invoke();

		// One pass of this loop is one round. The loop stops when winnerID is no longer -1.
		// ProjectActivation or UpgradeCastle can set it during a turn, and ScoringVictoryPoints
		// can set it at the end of a round.
		while (gsd.winnerID == -1) {
			gsd.roundNumber++;
			rd.StartRoundEvent?.Invoke(gsd.roundNumber);

			// Each player's revenue is the sum of the revenue of the regions they own. All
			// revenues are computed before any coins are paid.
			int[] revenues = Enumerable.Range(0, numberOfPlayers).Select(p => gsd.RegionsOwnedBy(p).Sum(r => r.resourceBundle.revenue)).ToArray();
			rd.StartRevenueEvent?.Invoke(revenues);
			for (int p = 0; p < numberOfPlayers; p++) {
				Player player = gsd.players[p];
				player.coins += revenues[p];
				rd.AddCoinEvent?.Invoke(p, revenues[p]);
				player.statistics.maxRevenue = MagnificoOverrides.Mathf.Max(player.statistics.maxRevenue, revenues[p]);
				// This keeps a running mean: avg += (x − avg) / n. Example: a revenue of 30 in
				// round 1 gives 30; a revenue of 50 in round 2 gives 30 + 20/2 = 40.
				player.statistics.averageRevenue += (revenues[p] - player.statistics.averageRevenue) / gsd.roundNumber;
			}
			rd.EndRevenueEvent?.Invoke();

			// The event gets per-player recruitment totals. Then every owned region adds its own
			// recruitment value to its infantry.
			rd.StartRecruitmentEvent?.Invoke(Enumerable.Range(0, numberOfPlayers).Select(p => gsd.RegionsOwnedBy(p).Sum(r => r.resourceBundle.recruitment)).ToArray());
			foreach (Region region in gsd.regions.Where(r => r.ownerID != -1)) {
				region.infantry += region.resourceBundle.recruitment;
			}
			rd.EndRecruitmentEvent?.Invoke();

			// One card is drawn per player from the top of the projects deck. Once the deck runs
			// out, fewer cards are drawn.
			gsd.auctionDeck = AuctionDrawCards(rd, numberOfPlayers);
			rd.StartAuctionEvent?.Invoke(gsd.auctionDeck.ToArray());
			// Bids are cleared, so a player who skips bidding this round keeps a bid of 0. A bid
			// of 0 keeps that player out of the card choice below.
			foreach (Player player in gsd.players) player.bid = 0;
			// Nobody is magnifico before the first auction, so player 0 bids first then.
			foreach (int p in PlayerTurnEnumerator(numberOfPlayers, gsd.magnificoID == -1 ? 0 : gsd.magnificoID)) {
				// Players with fewer than 10 coins are not asked to bid.
				if (gsd.players[p].coins < 10) continue;
				gsd.currentPlayerID = p;
				rd.BidAction.Invoke(p);
				BidAction bidAction;
				while ((bidAction = PollAction<BidAction>(rd, p)) == null) {
					yield return null;
				}
				gsd.players[p].bid = bidAction.offer;
			}
			// The highest bid makes the new magnifico. Ties are broken with dif 1 from the old
			// magnifico, which puts the player after the old magnifico first and the old magnifico
			// last. Example: 4 players with old magnifico 1, and players 1 and 3 tied: player 3
			// has offset 1 and player 1 has offset 3, so player 3 wins. In the first round
			// magnificoID is -1, the offset is just the player index, and player 0 wins ties.
			gsd.magnificoID = gsd.players.IndexOf(PlayerMagnificoEnumerator(rd, gsd.magnificoID, numberOfPlayers).First());
			rd.SetMagnificoEvent?.Invoke(gsd.magnificoID);
			// Card choice goes by bid, highest first, with ties broken from the new magnifico (dif
			// 0). Because the new magnifico holds the top bid, it chooses first.
			Player[] auctionOrder = PlayerAuctionEnumerator(rd, gsd.magnificoID, numberOfPlayers).ToArray();
			rd.ShowAuctionSummaryEvent?.Invoke(auctionOrder.Select(player => gsd.players.IndexOf(player)).ToArray(), auctionOrder.Select(player => player.bid).ToArray());
			foreach (Player player in auctionOrder) {
				// Players with a zero bid never choose, and once the auction deck is empty the
				// remaining players are skipped.
				if (player.bid == 0 || gsd.auctionDeck.Count == 0) continue;
				int p = gsd.players.IndexOf(player);
				gsd.currentPlayerID = p;
				rd.BidChoiceAction.Invoke(p);
				BidChoiceAction bidChoiceAction;
				while ((bidChoiceAction = PollAction<BidChoiceAction>(rd, p)) == null) {
					yield return null;
				}
				// -1 passes and pays nothing.
				if (bidChoiceAction.cardPosition != -1) {
					// The chosen card goes into disabledCards, from which ProjectActivation can
					// enable it later. The player pays their own bid.
					player.disabledCards.Add(gsd.auctionDeck.DrawCard(bidChoiceAction.cardPosition));
					player.coins -= player.bid;
					rd.RemoveCoinEvent?.Invoke(p, player.bid);
					rd.AuctionCardChosenEvent?.Invoke(p, bidChoiceAction.cardPosition);
				}
			}
			rd.EndAuctionEvent?.Invoke();

			// Turns run in order starting from the new magnifico. The per-turn counters and every
			// region's just-built, conquered, upgraded and deployed marks are cleared at the start
			// of each player's turn. So these marks only ever describe the current turn.
			foreach (int p in PlayerTurnEnumerator(numberOfPlayers, gsd.magnificoID)) {
				Player player = gsd.players[p];
				player.numberOfAttacks = 0;
				player.numberOfMovements = 0;
				player.movementState = 0;
				player.castleBuiltInThisTurn = false;
				player.motorizedTransportUsed = false;
				foreach (Region region in gsd.regions) {
					region.castleJustBuild = false;
					region.justConquered = false;
					region.castleJustUpgraded = false;
					region.machineDeployedCount = 0;
				}
				gsd.currentPlayerID = p;
				rd.StartPlayerTurnEvent?.Invoke(p);
				// Keeps asking for actions until the player ends the turn. The loop also ends as
				// soon as an action sets a winner.
				while (gsd.winnerID == -1) {
					rd.TurnAction.Invoke(p);
					TurnAction turnAction;
					while ((turnAction = PollAction<TurnAction>(rd, p)) == null) {
						yield return null;
					}
					if (turnAction is EndTurnAction) break;
					// A refused action is dropped and the player is asked again.
					if (turnAction.IsValid(gsd) != Validity.OK) continue;
					// Every handler except Attack runs at once inside the dispatch. Attack returns
					// a coroutine, which is only stored here and then run below.
					IEnumerator attack = null;
					TypeSwitch.Do(
						turnAction,
						TypeSwitch.Case<ActivateProjectAction>(a => ProjectActivation(rd, p, a.cardPosition)),
						TypeSwitch.Case<BuildCastleAction>(a => BuildCastle(rd, p, a.regionID)),
						TypeSwitch.Case<UpgradeCastleAction>(a => UpgradeCastle(rd, p, a.regionID)),
						TypeSwitch.Case<DeployMachineAction>(a => DeployMachine(rd, p, a.regionID, a.machineID)),
						TypeSwitch.Case<InvasionAction>(a => Invasion(rd, p, a.regionID, a.regionID2, a.infantry, a.airplane, a.tank)),
						TypeSwitch.Case<MovementAction>(a => Movement(rd, a.regionID, a.regionID2, a.infantry, a.airplane, a.tank)),
						TypeSwitch.Case<AttackAction>(a => attack = Attack(rd, randomGenerator, p, a.regionID, a.regionID2, a.infantry, a.airplane, a.tank))
					);
					// Running the attack here passes its yields up through Game. A poll inside
					// combat therefore suspends the whole game until it is answered.
					if (attack != null) {
						while (attack.MoveNext()) {
							yield return attack.Current;
						}
					}
					// Expected points are rebuilt after every applied action, so listeners can
					// follow the standings live.
					UpdateExpectedVictoryPoints(rd);
				}
				// A win during a turn skips the remaining turns. The check after this loop also
				// skips the round's scoring.
				if (gsd.winnerID != -1) break;
				rd.EndPlayerTurnEvent?.Invoke(p);
			}
			if (gsd.winnerID != -1) break;

			// The standings are rebuilt and copied before ScoringVictoryPoints clears them. This
			// way EndRoundEvent receives the points that were just scored, next to the new totals.
			UpdateExpectedVictoryPoints(rd);
			int[,] scoredPoints = new int[numberOfPlayers, 5];
			numberOfPlayers.Times(i => {
				5.Times(j => {
					scoredPoints[i, j] = gsd.players[i].expectedVictoryPoints[j];
				});
			});
			ScoringVictoryPoints(rd);
			rd.EndRoundEvent?.Invoke(scoredPoints, gsd.players.Select(player => player.victoryPoints).ToArray());
		}

		// Victory is run the same way as an attack, passing on anything it yields.
		IEnumerator victory = Victory(rd);
		while (victory.MoveNext()) {
			yield return victory.Current;
		}
	}

	/// <summary>
	/// Ranks every player by victory points, with ties broken by offset from the magnifico, the
	/// same tie rule ScoringVictoryPoints uses. The method is an iterator, so its event is raised
	/// only when the first MoveNext is called.
	/// </summary>
	static IEnumerator	Victory(RulesData rd) {
		int[] indexRank = (
			rd.gsd.players
			.OrderByDescending(p => p.victoryPoints)
			.ThenBy(p => OffsetFromMagnifico(rd, rd.gsd.magnificoID, rd.gsd.players.IndexOf(p), rd.gsd.players.Count, 0))
			.Select(p => rd.gsd.players.IndexOf(p))
			.ToArray()
		);
		int[] points = (
			rd.gsd.players
			.Select(p => p.victoryPoints)
			.ToArray()
		);
		rd.EndGameEvent?.Invoke(
			indexRank,
			points
		);
		yield break;
	}

	/// <summary>
	/// cardPosition indexes the player's disabledCards. The magnifico pays 10 less. Example: an
	/// activation cost of 30 costs the magnifico 20. The card is added to enabledCards and to the
	/// list that GetEnabledCardsOfType returns for its type. Combat and movement count cards of a
	/// type through that same call.
	/// </summary>
	static void	ProjectActivation(RulesData rd, int playerID, int cardPosition) {
		Player player = rd.gsd.players[playerID];
		Card card = player.disabledCards[cardPosition];
		int cost = card.activationCost - (playerID == rd.gsd.magnificoID ? 10 : 0);
		player.coins -= cost;
		rd.RemoveCoinEvent?.Invoke(playerID, cost);
		player.enabledCards.Add(card);
		player.GetEnabledCardsOfType(card.type).Add(card);
		// The card is removed after it has been read by position, so ActivateCardEvent still
		// receives the position it had.
		player.disabledCards.Remove(card);
		rd.AddEnabledCardEvent?.Invoke(playerID);
		rd.ActivateCardEvent?.Invoke(playerID, cardPosition, card.type);
		// The card's victory points count at once. Reaching the target here ends the game during
		// the turn.
		player.victoryPoints += card.victoryPoints;
		rd.AddPVEvent?.Invoke(playerID, card.victoryPoints);
		if (player.victoryPoints >= rd.gsi.targetVictoryPoints) {
			rd.gsd.winnerID = playerID;
		}
	}

	/// <summary>
	/// Building costs 100 coins, or 90 for the magnifico. It raises the region's castle level by
	/// one and takes one castle from the shared supply. Legality has already been checked by
	/// IsValid in Game.
	/// </summary>
	static void	BuildCastle(RulesData rd, int playerID, int regionID) {
		Region region = rd.gsd.regions[regionID];
		int cost = playerID == rd.gsd.magnificoID ? 90 : 100;
		rd.gsd.players[playerID].coins -= cost;
		rd.RemoveCoinEvent?.Invoke(playerID, cost);
		region.castleLevel++;
		rd.gsd.liveMapData.availableCastles--;
		region.castleJustBuild = true;
		rd.gsd.players[playerID].castleBuiltInThisTurn = true;
		rd.StartBuildCastleEvent?.Invoke(playerID, regionID, rd.gsd.liveMapData.availableCastles);
		rd.EndBuildCastleEvent?.Invoke();
	}

	/// <summary>
	/// Upgrading costs 50 coins, or 40 for the magnifico, and adds one castle level. Level 5 is
	/// what UpdateExpectedVictoryPoints counts as a perfect city.
	/// </summary>
	static void	UpgradeCastle(RulesData rd, int playerID, int regionID) {
		Region region = rd.gsd.regions[regionID];
		int cost = playerID == rd.gsd.magnificoID ? 40 : 50;
		rd.gsd.players[playerID].coins -= cost;
		rd.RemoveCoinEvent?.Invoke(playerID, cost);
		region.castleLevel++;
		// The first perfect city of the game is worth two victory points.
		if (region.castleLevel == 5 && !rd.gsd.firstPerfectCity) {
			rd.gsd.firstPerfectCity = true;
			rd.gsd.players[playerID].victoryPoints += 2;
			rd.AddPVEvent?.Invoke(playerID, 2);
			if (rd.gsd.players[playerID].victoryPoints >= rd.gsi.targetVictoryPoints) {
				rd.gsd.winnerID = playerID;
			}
		}
		// This mark lasts only until the next turn starts, when Game clears it on every region.
		region.castleJustUpgraded = true;
		rd.StartUpgradeCastleEvent?.Invoke(playerID, regionID);
		rd.EndUpgradeCastleEvent?.Invoke();
	}

	/// <summary>
	/// Deploying costs 50 coins, or 40 for the magnifico. The airplane machine ID adds an airplane,
	/// and any other ID adds a tank. The per-region count is cleared at the start of every turn.
	/// </summary>
	public static void	DeployMachine(RulesData rd, int playerID, int regionID, int machineID) {
		Region region = rd.gsd.regions[regionID];
		int cost = playerID == rd.gsd.magnificoID ? 40 : 50;
		rd.gsd.players[playerID].coins -= cost;
		rd.RemoveCoinEvent?.Invoke(playerID, cost);
		if (machineID == (int)AvailableMachines.air) region.airplane++;
		else region.tank++;
		region.machineDeployedCount++;
		rd.StartDeployMachine?.Invoke(playerID, regionID, machineID);
		rd.EndDeployMachine?.Invoke();
	}

	/// <summary>
	/// Invasion takes a region for a flat 10 coins, with no combat. The events are raised before
	/// any state changes, so a listener reading gsd still sees the old owner and unit counts.
	/// </summary>
	static void	Invasion(RulesData rd, int playerID, int regionID, int regionID2, int infantry, int airplane, int tank) {
		rd.RemoveCoinEvent?.Invoke(playerID, 10);
		rd.StartInvasionEvent?.Invoke(playerID, new int[] { regionID, regionID2 }, new int[] { infantry, airplane, tank });
		rd.EndInvasionEvent?.Invoke();
		rd.gsd.players[playerID].coins -= 10;
		rd.gsd.regions[regionID2].ownerID = playerID;
		rd.gsd.regions[regionID].infantry -= infantry;
		rd.gsd.regions[regionID2].infantry += infantry;
		rd.gsd.regions[regionID].airplane -= airplane;
		rd.gsd.regions[regionID2].airplane += airplane;
		rd.gsd.regions[regionID].tank -= tank;
		rd.gsd.regions[regionID2].tank += tank;
		// An invasion also raises numberOfAttacks, so it counts against the same per-turn limit as
		// an attack.
		rd.gsd.regions[regionID2].justConquered = true;
		rd.gsd.players[playerID].numberOfAttacks++;
	}

	/// <summary>
	/// The owner is read from the source region, and nothing in this method checks whose turn it
	/// is.
	/// </summary>
	public static void	Movement(RulesData rd, int regionID, int regionID2, int infantry, int airplane, int tank) {
		int ownerID = rd.gsd.regions[regionID].ownerID;
		rd.StartMovementEvent?.Invoke(ownerID, new int[] { regionID, regionID2 }, new int[] { infantry, airplane, tank });
		rd.EndMovementEvent?.Invoke();
		rd.gsd.regions[regionID].infantry -= infantry;
		rd.gsd.regions[regionID2].infantry += infantry;
		rd.gsd.regions[regionID].airplane -= airplane;
		rd.gsd.regions[regionID2].airplane += airplane;
		rd.gsd.regions[regionID].tank -= tank;
		rd.gsd.regions[regionID2].tank += tank;

		// The movement state runs 1 after the first and second moves and 2 after the third. A
		// motorized transport card resets the series once. Example with the card: moves 1 and 2
		// give state 1; move 3 resets the count to 0, gives state 0 and uses the card; moves 4 and
		// 5 give state 1; move 6 gives state 2.
		Player owner = rd.gsd.players[ownerID];
		owner.numberOfMovements++;
		if (owner.numberOfMovements == 3) {
			// The motorized transport grants a second series of movements once.
			if (owner.GetEnabledCardsOfType(CardType.MOTORIZED_TRANSPORT).Count > 0 && !owner.motorizedTransportUsed) {
				owner.motorizedTransportUsed = true;
				owner.movementState = 0;
				owner.numberOfMovements = 0;
			} else {
				owner.movementState = 2;
			}
		} else {
			owner.movementState = 1;
		}
	}

	/// <summary>
	/// Attack removes the attacking units from the source region at once. The defender's units are
	/// copied into tmpArmyDefender, and its region counts are only overwritten when the outcome is
	/// applied. Every army array is ordered [infantry, airplane, tank]. tmpAttackState 0 means the
	/// fight goes on, 1 means the attacker won, 2 means the attacker lost, and 3 means the fight
	/// ended with both sides left.
	/// </summary>
	public static IEnumerator	Attack(RulesData rd, System.Random randomGenerator, int attackerPlayerID, int regionID, int regionID2, int infantry, int airplane, int tank) {
		int defenderPlayerID = rd.gsd.regions[regionID2].ownerID;

		rd.gsd.attackerRegionID = regionID;
		rd.gsd.defenderRegionID = regionID2;
		rd.gsd.regions[regionID].infantry -= infantry;
		rd.gsd.regions[regionID].airplane -= airplane;
		rd.gsd.regions[regionID].tank -= tank;
		rd.gsd.tmpArmyAttacker = new int[] { infantry, airplane, tank };
		rd.gsd.tmpArmyDefender = new int[] { rd.gsd.regions[regionID2].infantry, rd.gsd.regions[regionID2].airplane, rd.gsd.regions[regionID2].tank };
		rd.gsd.waveTypeUsed = new bool[3];
		rd.gsd.tmpAttackState = 0;
		rd.gsd.greatCannonUsed = false;
		rd.gsd.counterAssault = false;
		// castleMultiplier scales castle defense for the whole attack. A paratrooper success sets
		// it to 0, and it stays at 0 until this attack ends.
		rd.gsd.castleMultiplier = 1;
		rd.gsd.activePlayerID = attackerPlayerID;
		rd.gsd.passivePlayerID = defenderPlayerID;

		// The attack costs 50 coins minus 20 per bridge card, but never less than 0. With 1 bridge
		// it costs 30, with 2 it costs 10, and with 3 it costs 0 (50 − 60 is clamped to 0).
		int numberOfBridges = rd.gsd.players[attackerPlayerID].GetEnabledCardsOfType(CardType.BRIDGE).Count;
		int attackCost = MagnificoOverrides.Mathf.Max(0, 50 - 20 * numberOfBridges);
		rd.gsd.players[attackerPlayerID].coins -= attackCost;
		rd.RemoveCoinEvent?.Invoke(attackerPlayerID, attackCost);

		// These snapshots are taken before self-destruction and before the sea-crossing losses, so
		// StartAttackEvent shows both forces as they entered the attack.
		GarrisonDetails attackerGarrison = default(GarrisonDetails);
		attackerGarrison.playerID = attackerPlayerID;
		attackerGarrison.regionID = regionID;
		attackerGarrison.castelLevel = rd.gsd.regions[regionID].castleLevel;
		attackerGarrison.armyNumber = new int[] { infantry, airplane, tank };
		attackerGarrison.activeCards = new List<Card>(rd.gsd.players[attackerPlayerID].enabledCards);
		GarrisonDetails defenderGarrison = default(GarrisonDetails);
		defenderGarrison.playerID = defenderPlayerID;
		defenderGarrison.regionID = regionID2;
		defenderGarrison.castelLevel = rd.gsd.regions[regionID2].castleLevel;
		defenderGarrison.armyNumber = new int[] { rd.gsd.regions[regionID2].infantry, rd.gsd.regions[regionID2].airplane, rd.gsd.regions[regionID2].tank };
		defenderGarrison.activeCards = new List<Card>(rd.gsd.players[defenderPlayerID].enabledCards);
		rd.StartAttackEvent?.Invoke(attackerGarrison, defenderGarrison);

		// Attack by sea only.
		if (rd.gsd.adjacencyMatrix.GetSeaAdjacency(regionID, regionID2) && !rd.gsd.adjacencyMatrix.GetLandAdjacency(regionID, regionID2)) {
			rd.gsd.players[attackerPlayerID].statistics.seaAttacks++;
			int armoredShips = rd.gsd.players[attackerPlayerID].GetEnabledCardsOfType(CardType.ARMORED_SHIP).Count;
			int submarines = rd.gsd.players[defenderPlayerID].GetEnabledCardsOfType(CardType.SUBMARINE).Count;
			// Crossing by sea loses max(0, submarines + 1 − armoredShips) infantry, and the count
			// is clamped at 0. Example: no ships and no submarines lose 1; one ship against one
			// submarine loses 1; two ships against no submarines lose 0.
			rd.gsd.tmpArmyAttacker[0] = MagnificoOverrides.Mathf.Max(0, rd.gsd.tmpArmyAttacker[0] + MagnificoOverrides.Mathf.Min(armoredShips - (submarines + 1), 0));
			rd.PierAttackEvent?.Invoke(rd.gsd.tmpArmyAttacker[0], submarines, armoredShips);
			if (rd.gsd.tmpArmyAttacker[0] == 0) {
				// When every attacking infantry is lost at sea, the attack is lost (state 2) with no
				// combat: the machines of both sides stay on the defended region, and owner and
				// infantry are not touched.
				rd.gsd.regions[regionID2].airplane = rd.gsd.tmpArmyAttacker[1] + rd.gsd.tmpArmyDefender[1];
				rd.gsd.regions[regionID2].tank = rd.gsd.tmpArmyAttacker[2] + rd.gsd.tmpArmyDefender[2];
				rd.gsd.tmpAttackState = 2;
			}
		} else {
			rd.gsd.players[attackerPlayerID].statistics.landAttacks++;
		}

		// The defender may destroy its own machines, unless the attack is already lost at sea.
		if (rd.gsd.tmpAttackState == 0 && rd.gsd.tmpArmyDefender[1] + rd.gsd.tmpArmyDefender[2] > 0) {
			// The defender is asked only if it has at least one airplane or tank in the combat.
			rd.AutoDestructionAction.Invoke(defenderPlayerID);
			AutoDestructionAction autoDestructionAction;
			while ((autoDestructionAction = PollAction<AutoDestructionAction>(rd, defenderPlayerID)) == null) {
				yield return null;
			}
			// Self-destruction only zeroes the combat copy. The region's machine counts are
			// replaced when the outcome is applied.
			if (autoDestructionAction.airplaneAutoDestruction) {
				rd.gsd.tmpArmyDefender[1] = 0;
				rd.CombatAutodestructionEvent?.Invoke(1);
			}
			if (autoDestructionAction.tankAutoDestruction) {
				rd.gsd.tmpArmyDefender[2] = 0;
				rd.CombatAutodestructionEvent?.Invoke(2);
			}
		}

		if (rd.gsd.tmpAttackState == 0) rd.StartCombatEvent?.Invoke();

		// The great cannon needs at least 2 attacking infantry, so it never comes up after a sea
		// crossing that left none. A roll of 0–9 (10%) costs one infantry, a roll of 10–29 (20%)
		// does nothing, and a roll of 30–99 (70%) lowers the defended region's castle level for
		// good. greatCannonUsed is set whether or not the player fires.
		if (rd.gsd.tmpArmyAttacker[0] > 1 && rd.gsd.players[attackerPlayerID].GetEnabledCardsOfType(CardType.GREAT_CANNON).Count > 0 && rd.gsd.regions[regionID2].castleLevel > 1) {
			rd.GreatCannonAction.Invoke(attackerPlayerID);
			GreatCannonAction greatCannonAction;
			while ((greatCannonAction = PollAction<GreatCannonAction>(rd, attackerPlayerID)) == null) {
				yield return null;
			}
			rd.gsd.greatCannonUsed = true;
			if (greatCannonAction.useGreatCannon) {
				int greatCannonResult = randomGenerator.Next(100);
				if (greatCannonResult < 10) {
					rd.gsd.tmpArmyAttacker[0]--;
					rd.gsd.tmpAttackState = rd.gsd.tmpArmyAttacker[0] == 0 ? 2 : 0;
					rd.GreatCannonResultEvent?.Invoke(attackerPlayerID, 2);
				} else if (greatCannonResult < 30) {
					rd.GreatCannonResultEvent?.Invoke(attackerPlayerID, 1);
				} else {
					rd.gsd.regions[regionID2].castleLevel--;
					rd.GreatCannonResultEvent?.Invoke(attackerPlayerID, 0);
				}
			}
		}

		// Assault and counter-assault alternate until the state is no longer 0. activeArmy and
		// passiveArmy point at the tmpArmy arrays themselves. So when the wave code subtracts from
		// them, the attacker's and defender's combat counts change directly.
		while (rd.gsd.tmpAttackState == 0) {
			rd.gsd.activePlayerID = rd.gsd.counterAssault ? defenderPlayerID : attackerPlayerID;
			rd.gsd.passivePlayerID = rd.gsd.counterAssault ? attackerPlayerID : defenderPlayerID;
			rd.gsd.activeArmy = rd.gsd.counterAssault ? rd.gsd.tmpArmyDefender : rd.gsd.tmpArmyAttacker;
			rd.gsd.passiveArmy = rd.gsd.counterAssault ? rd.gsd.tmpArmyAttacker : rd.gsd.tmpArmyDefender;
			IEnumerator assault = Assault(rd, randomGenerator, regionID, regionID2);
			while (assault.MoveNext()) {
				yield return assault.Current;
			}
			rd.gsd.counterAssault = !rd.gsd.counterAssault;
		}

		// On a win, the attacker's surviving infantry hold the region and both sides' machines
		// stay there. On a loss, the defender's infantry remain, again with every machine. When
		// both sides are left, the attacker's survivors go back to the source region.
		switch (rd.gsd.tmpAttackState) {
		case 1:
			rd.gsd.players[attackerPlayerID].statistics.combatWon++;
			rd.gsd.players[defenderPlayerID].statistics.combatLost++;
			rd.gsd.regions[regionID2].ownerID = attackerPlayerID;
			rd.gsd.regions[regionID2].infantry = rd.gsd.tmpArmyAttacker[0];
			rd.gsd.regions[regionID2].airplane = rd.gsd.tmpArmyAttacker[1] + rd.gsd.tmpArmyDefender[1];
			rd.gsd.regions[regionID2].tank = rd.gsd.tmpArmyAttacker[2] + rd.gsd.tmpArmyDefender[2];
			rd.gsd.regions[regionID2].justConquered = true;
			break;
		case 2:
			rd.gsd.players[attackerPlayerID].statistics.combatLost++;
			rd.gsd.players[defenderPlayerID].statistics.combatWon++;
			rd.gsd.regions[regionID2].infantry = rd.gsd.tmpArmyDefender[0];
			rd.gsd.regions[regionID2].airplane = rd.gsd.tmpArmyAttacker[1] + rd.gsd.tmpArmyDefender[1];
			rd.gsd.regions[regionID2].tank = rd.gsd.tmpArmyAttacker[2] + rd.gsd.tmpArmyDefender[2];
			break;
		case 3:
			rd.gsd.players[attackerPlayerID].statistics.combatLost++;
			rd.gsd.players[defenderPlayerID].statistics.combatWon++;
			rd.gsd.regions[regionID].infantry += rd.gsd.tmpArmyAttacker[0];
			rd.gsd.regions[regionID2].infantry = rd.gsd.tmpArmyDefender[0];
			rd.gsd.regions[regionID].airplane += rd.gsd.tmpArmyAttacker[1];
			rd.gsd.regions[regionID2].airplane = rd.gsd.tmpArmyDefender[1];
			rd.gsd.regions[regionID].tank += rd.gsd.tmpArmyAttacker[2];
			rd.gsd.regions[regionID2].tank = rd.gsd.tmpArmyDefender[2];
			break;
		}

		rd.EndAttackEvent?.Invoke(
			rd.gsd.tmpAttackState,
			new int[] { rd.gsd.regions[regionID].infantry, rd.gsd.regions[regionID].airplane, rd.gsd.regions[regionID].tank },
			new int[] { rd.gsd.regions[regionID2].infantry, rd.gsd.regions[regionID2].airplane, rd.gsd.regions[regionID2].tank }
		);
		// This count is raised once for the whole attack, whatever its outcome.
		rd.gsd.players[attackerPlayerID].numberOfAttacks++;

		// Clearing the shared combat fields leaves them -1 or null outside an attack. Anything
		// that reads them must run while an attack is in progress.
		rd.gsd.attackerRegionID = -1;
		rd.gsd.defenderRegionID = -1;
		rd.gsd.activeArmy = null;
		rd.gsd.passiveArmy = null;
		rd.gsd.activePlayerID = -1;
		rd.gsd.passivePlayerID = -1;
		rd.gsd.tmpArmyAttacker = null;
		rd.gsd.tmpArmyDefender = null;
		rd.gsd.tmpAttackState = -1;
		rd.gsd.waveTypeUsed = null;
		rd.gsd.greatCannonUsed = false;
		rd.gsd.castleMultiplier = -1;
	}

	/// <summary>
	/// One assault lets the active side fight up to three waves. After each wave the outcome is
	/// checked on the attacker and defender arrays, whichever side is active: no defending infantry
	/// sets state 1, no attacking infantry sets state 2, and a CanBeDamaged result other than OK
	/// sets state 3.
	/// </summary>
	static IEnumerator	Assault(RulesData rd, System.Random randomGenerator, int regionID1, int regionID2) {
		rd.StartAssaultEvent?.Invoke(rd.gsd.activePlayerID, rd.gsd.passivePlayerID);
		for (int i = 0; i < 3; i++) {
			rd.gsd.waveTypeUsed[i] = false;
		}

		rd.gsd.waveNumber = 0;
		while (rd.gsd.waveNumber < 3) {
			// The dice shown for configuration are ordered infantry, tank, airplane. This differs
			// from the army arrays' order of infantry, airplane, tank.
			int[] forwardDice = new int[] { rd.gsd.activeArmy[0], rd.gsd.activeArmy[2], rd.gsd.activeArmy[1] };
			rd.WaveConfigurationEvent?.Invoke(rd.gsd.activePlayerID, rd.gsd.passivePlayerID, forwardDice);
			rd.WaveConfigurationAction.Invoke(rd.gsd.activePlayerID);
			WaveConfigurationAction waveConfigurationAction;
			while ((waveConfigurationAction = PollAction<WaveConfigurationAction>(rd, rd.gsd.activePlayerID)) == null) {
				yield return null;
			}
			// Every wave type except BLITZ is recorded as used in waveTypeUsed. These records are
			// cleared at the start of each assault.
			if (waveConfigurationAction.type != (int)WaveType.BLITZ) {
				rd.gsd.waveTypeUsed[waveConfigurationAction.type] = true;
			}

			IEnumerator waveConfigurationActionEnumerator = null;
			switch (waveConfigurationAction.type) {
			case (int)WaveType.FEAST_OF_ARES:
				waveConfigurationActionEnumerator = InfantryWave(rd, randomGenerator, regionID2);
				break;
			case (int)WaveType.CANNAN:
				waveConfigurationActionEnumerator = AirplaneWave(rd, randomGenerator, regionID2);
				break;
			case (int)WaveType.ANTITANK:
				waveConfigurationActionEnumerator = TankWave(rd, randomGenerator, regionID2);
				break;
			case (int)WaveType.BLITZ:
				break;
			}
			if (waveConfigurationActionEnumerator != null) {
				while (waveConfigurationActionEnumerator.MoveNext()) {
					yield return waveConfigurationActionEnumerator.Current;
				}
			}

			// CanBeDamaged always receives the attacker first and the defender second. During a
			// counter-assault the attacker is the passive side, which is why the player IDs are
			// swapped.
			if (rd.gsd.tmpArmyDefender[0] == 0) {
				rd.gsd.tmpAttackState = 1;
			} else if (rd.gsd.tmpArmyAttacker[0] == 0) {
				rd.gsd.tmpAttackState = 2;
			} else if (rd.gsd.CanBeDamaged(
				rd.gsd.counterAssault ? rd.gsd.passivePlayerID : rd.gsd.activePlayerID,
				regionID1,
				rd.gsd.counterAssault ? rd.gsd.activePlayerID : rd.gsd.passivePlayerID,
				regionID2,
				rd.gsd.tmpArmyAttacker,
				rd.gsd.tmpArmyDefender
			) != Validity.OK) {
				rd.gsd.tmpAttackState = 3;
			}

			// BLITZ ends the assault after its empty wave, and the turn passes to the other side.
			// A decided outcome ends it too. Otherwise waveNumber moves on, up to three waves.
			if (rd.gsd.tmpAttackState != 0 || waveConfigurationAction.type == (int)WaveType.BLITZ) break;
			rd.gsd.waveNumber++;
		}

		rd.EndAssaultEvent?.Invoke(rd.gsd.activePlayerID, rd.gsd.passivePlayerID);
	}

	static IEnumerator	InfantryWave(RulesData rd, System.Random randomGenerator, int defenderRegionID) {
		int totalInfantryKills = 0;
		int totalInfantryLost = 0;
		bool waveOver = false;

		// Automatons only fight during the counter-assault.
		if (rd.gsd.counterAssault) {
			// Automatons throw (castle level − 1) dice per automaton card, and each Vitruvian man
			// kills one attacking infantry. Example: castle level 3 with one card throws 2 dice.
			// With a castle level of 0 or 1 the count is not positive, so nothing is thrown.
			int numAutomaton = (rd.gsd.regions[defenderRegionID].castleLevel - 1) * rd.gsd.players[rd.gsd.activePlayerID].GetEnabledCardsOfType(CardType.AUTOMATON).Count;
			if (numAutomaton > 0) {
				DieResult[] automatonDiceResult = ThrowDice(rd, randomGenerator, numAutomaton, rd.gsd.activePlayerID);
				int[] dieCount = IntExtensions.DiceResultCount(automatonDiceResult);
				int automatonResult = dieCount[(int)DieResult.VITRUVIAN_MAN];
				totalInfantryKills += MagnificoOverrides.Mathf.Min(rd.gsd.passiveArmy[0], automatonResult);
				rd.gsd.passiveArmy[0] = MagnificoOverrides.Mathf.Max(0, rd.gsd.passiveArmy[0] - automatonResult);
				rd.AutomatonResultEvent?.Invoke(rd.gsd.activePlayerID, automatonDiceResult);
				if (rd.gsd.passiveArmy[0] == 0) waveOver = true;
			}
		}

		// Missiles belong to the defender and are used only during the assault. The number of dice
		// is at most the defender's infantry. Each explosion costs the defender one of its own
		// infantry, and each Vitruvian man kills one attacking infantry. Because the dice never
		// outnumber that infantry, the unclamped subtraction cannot go below zero.
		int numberOfMissiles = rd.gsd.players[rd.gsd.passivePlayerID].GetEnabledCardsOfType(CardType.MISSILE).Count;
		if (!waveOver && !rd.gsd.counterAssault && numberOfMissiles > 0) {
			rd.MissileAction.Invoke(rd.gsd.passivePlayerID);
			MissileAction missileAction;
			while ((missileAction = PollAction<MissileAction>(rd, rd.gsd.passivePlayerID)) == null) {
				yield return null;
			}
			if (missileAction.numberOfUnits > 0) {
				int numberOfDice = MagnificoOverrides.Mathf.Min(rd.gsd.passiveArmy[0], numberOfMissiles);
				DieResult[] dieResult = ThrowDice(rd, randomGenerator, numberOfDice, rd.gsd.passivePlayerID);
				int[] missileDiceResultCount = IntExtensions.DiceResultCount(dieResult);
				rd.MissileResultEvent?.Invoke(rd.gsd.passivePlayerID, dieResult, missileDiceResultCount);
				totalInfantryKills += missileDiceResultCount[(int)DieResult.EXPLOSION];
				totalInfantryLost += MagnificoOverrides.Mathf.Min(rd.gsd.activeArmy[0], missileDiceResultCount[(int)DieResult.VITRUVIAN_MAN]);
				rd.gsd.activeArmy[0] = MagnificoOverrides.Mathf.Max(0, rd.gsd.activeArmy[0] - missileDiceResultCount[(int)DieResult.VITRUVIAN_MAN]);
				rd.gsd.passiveArmy[0] -= missileDiceResultCount[(int)DieResult.EXPLOSION];
				if (rd.gsd.passiveArmy[0] == 0) waveOver = true;
			}
		}

		if (!waveOver) {
			int numAttMultiGuns = rd.gsd.players[rd.gsd.activePlayerID].GetEnabledCardsOfType(CardType.MULTI_GUN).Count;
			int numAttBattleWagons = rd.gsd.players[rd.gsd.activePlayerID].GetEnabledCardsOfType(CardType.BATTLE_WAGON).Count;
			// Bombards and castle defense apply only during the assault. The castle level is
			// clamped to 0–5 and scaled by castleMultiplier, and each bombard cancels one level.
			// Example: castle level 3, multiplier 1 and one bombard give a defense of 2. A
			// paratrooper success makes the multiplier 0, and the defense with it.
			int numAttBombards = rd.gsd.counterAssault ? 0 : rd.gsd.players[rd.gsd.activePlayerID].GetEnabledCardsOfType(CardType.BOMBARD).Count;
			int defensivePower = 0;
			if (!rd.gsd.counterAssault) {
				int castleLevel = rd.gsd.regions[defenderRegionID].castleLevel;
				int contextualCastleLevel = MagnificoOverrides.Mathf.Min(5, castleLevel <= 0 ? 0 : castleLevel) * rd.gsd.castleMultiplier;
				int bombardShots = MagnificoOverrides.Mathf.Min(numAttBombards, contextualCastleLevel);
				rd.BombardResultEvent?.Invoke(rd.gsd.activePlayerID, bombardShots);
				defensivePower = (contextualCastleLevel - bombardShots) * rd.gsd.castleMultiplier;
			}

			// Infantry dice are thrown in batches of up to six while dice remain and the defender
			// has infantry. Explosions kill the thrower's own infantry. Power is the number of
			// Vitruvian men, plus multi-guns up to that number, plus battle wagons up to the
			// number of blanks. The defense is subtracted from every batch. Example: V, V, V, B,
			// B, E with one multi-gun, one wagon and a defense of 2 gives 1 self-loss and an
			// effective power of 3.
			int initialDiceToThrow = rd.gsd.activeArmy[0];
			int diceToThrow = initialDiceToThrow;
			while (diceToThrow > 0 && rd.gsd.passiveArmy[0] > 0) {
				int nextThrowCount = diceToThrow < 6 ? diceToThrow : 6;
				diceToThrow -= nextThrowCount;
				DieResult[] dieResults = ThrowDice(rd, randomGenerator, nextThrowCount, rd.gsd.activePlayerID);
				int[] diceResultCount = IntExtensions.DiceResultCount(dieResults);
				int numAutokills = diceResultCount[(int)DieResult.EXPLOSION];
				totalInfantryLost += numAutokills;
				rd.gsd.activeArmy[0] -= numAutokills;
				if (rd.gsd.activeArmy[0] != 0) {
					int numActivatedMultiGuns = MagnificoOverrides.Mathf.Min(diceResultCount[(int)DieResult.VITRUVIAN_MAN], numAttMultiGuns);
					int numActivatedBattleWagons = MagnificoOverrides.Mathf.Min(diceResultCount[(int)DieResult.BLANK], numAttBattleWagons);
					int attackPower = diceResultCount[(int)DieResult.VITRUVIAN_MAN] + numActivatedMultiGuns + numActivatedBattleWagons;
					int effectivePower = MagnificoOverrides.Mathf.Max(0, attackPower - defensivePower);
					int totalShots = dieResults.Length + numActivatedMultiGuns - numAutokills;
					// The shot list for display holds one entry per multi-gun and one per
					// non-exploding die. Effective power is never more than that count, because
					// wagons are limited by the blanks. So marking the first effectivePower
					// entries as SUCCESS stays within the list. The shuffle draws from the game
					// generator, which shifts every later roll.
					List<KeyValuePair<InfantryWaveShooterType, WaveShotResultType>> infantryWaveResult = new List<KeyValuePair<InfantryWaveShooterType, WaveShotResultType>>(totalShots);
					numActivatedMultiGuns.Times(() => infantryWaveResult.Add(new KeyValuePair<InfantryWaveShooterType, WaveShotResultType>(InfantryWaveShooterType.MULTIGUN, WaveShotResultType.BLOCKED)));
					(dieResults.Length - numAutokills).Times(() => infantryWaveResult.Add(new KeyValuePair<InfantryWaveShooterType, WaveShotResultType>(InfantryWaveShooterType.INFANTRY, WaveShotResultType.BLOCKED)));
					effectivePower.Times(shot => {
						infantryWaveResult[shot] = new KeyValuePair<InfantryWaveShooterType, WaveShotResultType>(infantryWaveResult[shot].Key, WaveShotResultType.SUCCESS);
					});
					ListExtensionsDll.Shuffle(infantryWaveResult, randomGenerator);
					rd.InfantryWaveResultEvent?.Invoke(
						rd.gsd.activePlayerID,
						dieResults,
						new int[] { numAutokills, effectivePower, numActivatedMultiGuns, numActivatedBattleWagons, defensivePower, initialDiceToThrow }
					);
					totalInfantryKills += MagnificoOverrides.Mathf.Min(rd.gsd.passiveArmy[0], effectivePower);
					rd.gsd.passiveArmy[0] = MagnificoOverrides.Mathf.Max(0, rd.gsd.passiveArmy[0] - effectivePower);
				} else {
					// When self-losses wipe out the active infantry, the batch is reported with no
					// dice and no damage.
					rd.InfantryWaveResultEvent?.Invoke(rd.gsd.activePlayerID, null, new int[] { numAutokills, 0, 0, 0, 0, initialDiceToThrow });
				}
			}
		}

		rd.WaveConclusionEvent?.Invoke(rd.gsd.activePlayerID, (int)WaveType.FEAST_OF_ARES, new int[] { totalInfantryKills, 0, 0 }, new int[] { totalInfantryLost, 0, 0 });
		yield break;
	}

	static IEnumerator	AirplaneWave(RulesData rd, System.Random randomGenerator, int defenderRegionID) {
		int totalInfantryKills = 0;
		int totalAirplaneKills = 0;
		int totalInfantryLost = 0;
		int totalAirplaneLost = 0;
		int paratrooperAirplaneBusy = 0;
		bool waveOver = false;

		// Paratroopers can be used only during the assault, while castles still defend, with at
		// least 2 attacking infantry, against a castle, and with the card. Using one spends an
		// infantry and keeps one airplane busy. A Vitruvian man cancels castles for the rest of
		// the attack, a blank does nothing, and an explosion destroys the airplane, which then no
		// longer counts as busy.
		if (
			!rd.gsd.counterAssault &&
			rd.gsd.castleMultiplier != 0 &&
			rd.gsd.activeArmy[0] > 1 &&
			rd.gsd.regions[defenderRegionID].castleLevel > 0 &&
			rd.gsd.players[rd.gsd.activePlayerID].GetEnabledCardsOfType(CardType.PARATROOPER).Count > 0
		) {
			rd.ParaAction.Invoke(rd.gsd.activePlayerID);
			ParaAction paraAction;
			while ((paraAction = PollAction<ParaAction>(rd, rd.gsd.activePlayerID)) == null) {
				yield return null;
			}
			if (paraAction.usePara) {
				totalInfantryLost++;
				rd.gsd.activeArmy[0]--;
				paratrooperAirplaneBusy = 1;
				DieResult dieResult = ThrowDice(rd, randomGenerator, 1, rd.gsd.activePlayerID)[0];
				switch (dieResult) {
				case DieResult.VITRUVIAN_MAN:
					rd.gsd.castleMultiplier = 0;
					break;
				case DieResult.BLANK:
					break;
				case DieResult.EXPLOSION:
					rd.gsd.activeArmy[1]--;
					totalAirplaneLost++;
					paratrooperAirplaneBusy = 0;
					break;
				}
				rd.ParatrooperResultEvent?.Invoke(rd.gsd.activePlayerID, (int)dieResult);
				// With no airplanes left the wave is over. After a success that leaves a free
				// airplane, the player chooses whether the remaining airplanes still fire.
				if (rd.gsd.activeArmy[1] == 0) {
					waveOver = true;
				} else if (rd.gsd.activeArmy[1] - paratrooperAirplaneBusy > 0 && dieResult == DieResult.VITRUVIAN_MAN) {
					rd.PostParaAction.Invoke(rd.gsd.activePlayerID);
					PostParaAction postParaAction;
					while ((postParaAction = PollAction<PostParaAction>(rd, rd.gsd.activePlayerID)) == null) {
						yield return null;
					}
					if (!postParaAction.keepAttack) waveOver = true;
				}
			}
		}

		// Each free airplane throws one die. A Vitruvian man kills one defending infantry, and
		// gyroscopes add a kill each, up to the number of Vitruvian men. Explosions, and the
		// defender's culverins up to the number of blanks, each destroy one airplane. Example: 2
		// free airplanes rolling V and B with one gyroscope and one culverin kill 2 infantry and
		// lose 1 airplane.
		if (!waveOver) {
			int numGyroscope = rd.gsd.players[rd.gsd.activePlayerID].GetEnabledCardsOfType(CardType.GYROSCOPE).Count;
			int numAntiAircraftCulverin = rd.gsd.players[rd.gsd.passivePlayerID].GetEnabledCardsOfType(CardType.ANTI_AIRCRAFT_CULVERIN).Count;
			DieResult[] dice = ThrowDice(rd, randomGenerator, rd.gsd.activeArmy[1] - paratrooperAirplaneBusy, rd.gsd.activePlayerID);
			int[] diceResult = IntExtensions.DiceResultCount(dice);
			int numActivatedGyroscope = MagnificoOverrides.Mathf.Min(diceResult[(int)DieResult.VITRUVIAN_MAN], numGyroscope);
			int numActivatedAntiAircraftCulverin = MagnificoOverrides.Mathf.Min(diceResult[(int)DieResult.BLANK], numAntiAircraftCulverin);
			totalInfantryKills += MagnificoOverrides.Mathf.Min(rd.gsd.passiveArmy[0], diceResult[(int)DieResult.VITRUVIAN_MAN] + numActivatedGyroscope);
			totalAirplaneLost += diceResult[(int)DieResult.EXPLOSION] + numActivatedAntiAircraftCulverin;
			rd.gsd.activeArmy[1] -= diceResult[(int)DieResult.EXPLOSION] + numActivatedAntiAircraftCulverin;
			rd.gsd.passiveArmy[0] = MagnificoOverrides.Mathf.Max(0, rd.gsd.passiveArmy[0] - (diceResult[(int)DieResult.VITRUVIAN_MAN] + numActivatedGyroscope));
			rd.AirplaneWaveResultEvent?.Invoke(rd.gsd.activePlayerID, new int[] { numActivatedGyroscope, numActivatedAntiAircraftCulverin }, dice, paratrooperAirplaneBusy);
		}

		rd.WaveConclusionEvent?.Invoke(rd.gsd.activePlayerID, (int)WaveType.CANNAN, new int[] { totalInfantryKills, totalAirplaneKills, 0 }, new int[] { totalInfantryLost, totalAirplaneLost, 0 });
	}

	static IEnumerator	TankWave(RulesData rd, System.Random randomGenerator, int defenderRegionID) {
		int totalInfantryKills = 0;
		int totalInfantryLost = 0;
		int totalTankLost = 0;
		bool waveOver = false;

		// Anti-tank bombs belong to the defender and are used only during the assault. The number
		// of dice is capped by the tanks, the defending infantry and the bombs. Explosions cost
		// the defender its own infantry, and Vitruvian men destroy tanks.
		int numberOfAntiTankBomb = rd.gsd.players[rd.gsd.passivePlayerID].GetEnabledCardsOfType(CardType.ANTI_TANK_BOMB).Count;
		if (!rd.gsd.counterAssault && numberOfAntiTankBomb > 0) {
			rd.AntiTankBombAction.Invoke(rd.gsd.passivePlayerID);
			AntiTankBombAction counterTankAction;
			while ((counterTankAction = PollAction<AntiTankBombAction>(rd, rd.gsd.passivePlayerID)) == null) {
				yield return null;
			}
			if (counterTankAction.numberOfUnits > 0) {
				int numberOfDice = MagnificoOverrides.Mathf.Min(rd.gsd.activeArmy[2], MagnificoOverrides.Mathf.Min(rd.gsd.passiveArmy[0], numberOfAntiTankBomb));
				DieResult[] dieResult = ThrowDice(rd, randomGenerator, numberOfDice, rd.gsd.passivePlayerID);
				int[] antiTankDiceResultCount = IntExtensions.DiceResultCount(dieResult);
				rd.AntiTankBombResultEvent?.Invoke(rd.gsd.passivePlayerID, dieResult, antiTankDiceResultCount);
				totalInfantryKills += antiTankDiceResultCount[(int)DieResult.EXPLOSION];
				totalTankLost += MagnificoOverrides.Mathf.Min(rd.gsd.activeArmy[2], antiTankDiceResultCount[(int)DieResult.VITRUVIAN_MAN]);
				rd.gsd.activeArmy[2] = MagnificoOverrides.Mathf.Max(0, rd.gsd.activeArmy[2] - antiTankDiceResultCount[(int)DieResult.VITRUVIAN_MAN]);
				rd.gsd.passiveArmy[0] -= antiTankDiceResultCount[(int)DieResult.EXPLOSION];
				if (rd.gsd.activeArmy[2] == 0 || rd.gsd.passiveArmy[0] == 0) waveOver = true;
			}
		}

		if (!waveOver) {
			int numMechanicalTransmissionGear = rd.gsd.players[rd.gsd.activePlayerID].GetEnabledCardsOfType(CardType.MECHANICAL_TRANSMISSION_GEAR).Count;
			int numCannonLighter = rd.gsd.players[rd.gsd.activePlayerID].GetEnabledCardsOfType(CardType.CANNON_LIGHTER).Count;
			int numMultiCannon = rd.gsd.players[rd.gsd.activePlayerID].GetEnabledCardsOfType(CardType.MULTI_CANNON).Count;
			// The first enabled tank card gives the dice and hits for every tank. Damage is its
			// hits, plus 2 per multi-cannon, plus 1 per cannon lighter. Each tank throws its
			// card's dice minus one per transmission gear, and never fewer than 0 dice.
			Card tankCard = rd.gsd.players[rd.gsd.activePlayerID].GetEnabledCardsOfType(CardType.TANK).First();
			int tankDamage = tankCard.hits + numMultiCannon * 2 + numCannonLighter;
			int castleLevel = rd.gsd.regions[defenderRegionID].castleLevel;
			int passiveDefense = rd.gsd.counterAssault ? 0 : MagnificoOverrides.Mathf.Min(5, castleLevel <= 0 ? 0 : castleLevel) * rd.gsd.castleMultiplier;
			int totalTanks = rd.gsd.activeArmy[2];

			for (int i = 0; i < totalTanks; i++) {
				int[] diceResult = IntExtensions.DiceResultCount(ThrowDice(rd, randomGenerator, MagnificoOverrides.Mathf.Max(0, tankCard.dice - numMechanicalTransmissionGear), rd.gsd.activePlayerID));
				int activeDamage = 0;
				int finalDamage = 0;
				int tankResult = diceResult[(int)DieResult.EXPLOSION];
				rd.gsd.players[rd.gsd.activePlayerID].statistics.tankResults.Add(tankResult);
				// The number of explosions decides each tank's shot. With 0 it deals full damage,
				// and with 1 half damage rounded down, each minus the castle defense. With 2 the
				// tank is lost and deals nothing. With 3 or more it explodes with all of the
				// active infantry. Example: 4 hits plus one multi-cannon make 6 damage; against
				// castle level 2 that is 4 kills with no explosion and 1 with one explosion.
				switch (tankResult) {
				case 0:
					activeDamage = tankDamage;
					finalDamage = MagnificoOverrides.Mathf.Max(0, activeDamage - passiveDefense);
					break;
				case 1:
					activeDamage = MagnificoOverrides.Mathf.FloorToInt(tankDamage / 2);
					finalDamage = MagnificoOverrides.Mathf.Max(0, activeDamage - passiveDefense);
					break;
				case 2:
					totalTankLost++;
					rd.gsd.activeArmy[2] -= 1;
					break;
				default:
					// The tank explodes and takes the infantry with it.
					activeDamage = -1;
					totalInfantryLost += rd.gsd.activeArmy[0];
					totalTankLost++;
					rd.gsd.activeArmy[0] = 0;
					rd.gsd.activeArmy[2] -= 1;
					break;
				}
				if (diceResult[(int)DieResult.EXPLOSION] < 3) {
					totalInfantryKills += MagnificoOverrides.Mathf.Min(rd.gsd.passiveArmy[0], finalDamage);
					rd.gsd.passiveArmy[0] = MagnificoOverrides.Mathf.Max(0, rd.gsd.passiveArmy[0] - finalDamage);
				}
				rd.TankWaveResultEvent?.Invoke(
					rd.gsd.activePlayerID,
					new int[] { passiveDefense, activeDamage, finalDamage, diceResult[(int)DieResult.EXPLOSION], tankCard.dice, tankCard.hits, totalTanks },
					new int[] { numMechanicalTransmissionGear, numCannonLighter, numMultiCannon }
				);
				// The remaining tanks stop firing once either side has no infantry left.
				if (rd.gsd.passiveArmy[0] == 0 || rd.gsd.activeArmy[0] == 0) break;
			}
		}

		rd.WaveConclusionEvent?.Invoke(rd.gsd.activePlayerID, (int)WaveType.ANTITANK, new int[] { totalInfantryKills, 0, 0 }, new int[] { totalInfantryLost, 0, totalTankLost });
	}

	/// <summary>
	/// Yields numberOfPlayers IDs, starting at the given ID and wrapping around. Example: with 4
	/// players and a start of 2, it yields 2, 3, 0, 1. The start must not be negative, so Game
	/// passes 0 while there is no magnifico yet.
	/// </summary>
	public static IEnumerable<int>	PlayerTurnEnumerator(int numberOfPlayers, int magnificoID) {
		for (int i = 0; i < numberOfPlayers; i++)
			yield return magnificoID++ % numberOfPlayers;
	}

	static IEnumerable<Player>	PlayerMagnificoEnumerator(RulesData rd, int magnificoID, int numberOfPlayers) {
		// The new magnifico is the player ranked first here. Ties are broken with dif 1, which
		// puts the previous magnifico last among them.
		return rd.gsd.players.OrderByDescending(player => player.bid).ThenBy(player => OffsetFromMagnifico(rd, magnificoID, rd.gsd.players.IndexOf(player), numberOfPlayers, 1));
	}

	static IEnumerable<Player>	PlayerAuctionEnumerator(RulesData rd, int magnificoID, int numberOfPlayers) {
		// Same ordering with dif 0, so the current magnifico wins ties for the auction order.
		return rd.gsd.players.OrderByDescending(player => player.bid).ThenBy(player => OffsetFromMagnifico(rd, magnificoID, rd.gsd.players.IndexOf(player), numberOfPlayers, 0));
	}

	static int	OffsetFromMagnifico(RulesData rd, int magnificoID, int playerID, int numberOfPlayers, int dif) {
		// In C#, % keeps the sign of the left operand, so a negative result is wrapped into the
		// range 0 to n−1. Example: n = 4, magnifico 3, player 1, dif 0: (1 − 3) % 4 = −2, which
		// becomes 2.
		int offset = (playerID - magnificoID - dif) % numberOfPlayers;
		if (offset < 0) offset = numberOfPlayers + offset;
		return offset;
	}

	/// <summary>Draw project cards for the auction phase.</summary>
	static List<Card>	AuctionDrawCards(RulesData rd, int expectedCards) {
		// Every draw takes position 0 of the projects deck. A draw that throws
		// IndexOutOfRangeException adds nothing, so the returned list can be shorter than
		// expectedCards, or empty.
		List<Card> rtn = new List<Card>();
		for (int i = 0 ; i < expectedCards ; i++) {
			try {
				rtn.Add(rd.gsd.projectsDeck.DrawCard(0));
			} catch (IndexOutOfRangeException) {
			}
		}
		return rtn;
	}

	/// <summary>Asks for the answer of playerID; null until that answer is a T.</summary>
	static T PollAction<T>(RulesData rd, int playerID) where T : MAction {
		return rd.PollEvent(playerID, typeof(T)) as T;
	}

	/// <summary>Throw a single die and updates the statistics on the associated player.</summary>
	static DieResult ThrowDie(RulesData rd, System.Random randomGenerator, int playerID) {
		int dieOutput;
		DieResult rtn;
		dieOutput = randomGenerator.Next(0, 6);
		// Six outcomes, values 0 to 5: 0 to 2 give VITRUVIAN_MAN, 3 and 4 give BLANK and 5 gives
		// EXPLOSION, so a die succeeds one time in two and fails one time in six. Every throw is
		// recorded in the player's statistics.
		rtn = dieOutput < 3 ? DieResult.VITRUVIAN_MAN : dieOutput < 5 ? DieResult.BLANK : DieResult.EXPLOSION;
		rd.gsd.players[playerID].statistics.diceThrown.Add(rtn);
		return rtn;
	}

	/// <summary>Throw a number of dices and updates the statistics on the associated player.</summary>
	static DieResult[] ThrowDice(RulesData rd, System.Random randomGenerator, int numDice, int playerID) {
		// numDice must not be negative. Each die is recorded in the given player's statistics in
		// the order it is thrown, and each one takes a draw from the shared generator.
		var rtn = new DieResult[numDice];
		for (int i = 0; i < numDice; i++) {
			rtn[i] = ThrowDie(rd, randomGenerator, playerID);
		}
		return rtn;
	}
}
