/*
 * Checks the AI side both whole and in parts. It plays complete matches through AITester, alone
 * and on threads, estimates combat odds with CombatUtils, and tests single decisions of AI for
 * bids, card choice, attack plans and wave types. Most cases start from TestGame.Battlefield
 * through Skirmish and change only the fields that steer the decision under test.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using DALNONIX.AsyncAI;
using Xunit;

public class AITests {
	[Theory]
	[InlineData(2, 1)]
	[InlineData(2, 2)]
	[InlineData(3, 3)]
	[InlineData(3, 4)]
	public void AIMatchEndsWithAWinnerAtTheTarget(int players, int seed) {
		// Each row plays a full match with the given player count and seed. SimulateGame seats the
		// players in gsd itself, so the assertions read that state afterwards.
		GameStateInitializer gsi = ExampleGame.Initializer(players, seed);
		GameStateData gsd = ExampleGame.State(9);

		Exception error = AITester.SimulateGame(gsi, gsd, ExampleGame.AIConfigs(players), () => false);

		Assert.Null(error);
		Assert.Equal(players, gsd.players.Count);
		Assert.True(gsd.players[gsd.winnerID].victoryPoints >= gsi.targetVictoryPoints);
	}

	[Fact]
	public void ThreadedSimulationReportsEachMatchsOwnState() {
		GameStateInitializer gsi = ExampleGame.Initializer(2, 5);
		GameStateData gsd = ExampleGame.State(9);
		var finished = new ConcurrentBag<GameStateData>();
		var errors = new ConcurrentBag<Exception>();
		var done = new CountdownEvent(2);

		AITester.SimulateGameThreaded(2, gsi, gsd, ExampleGame.AIConfigs(2), true, 4,
			(i, d) => { finished.Add(d); done.Signal(); }, e => { errors.Add(e); done.Signal(); }, () => false);

		// Waiting at most 120 seconds turns a hung worker into a failed test instead of a blocked
		// run.
		Assert.True(done.Wait(TimeSpan.FromSeconds(120)));
		Assert.Empty(errors);
		Assert.Equal(2, finished.Count);
		Assert.All(finished, d => {
			// Every reported state is a separate object and gsd still has no players, so the
			// matches ran on copies and left the input untouched.
			Assert.NotSame(gsd, d);
			Assert.True(d.players[d.winnerID].victoryPoints >= gsi.targetVictoryPoints);
		});
		Assert.Empty(gsd.players);
	}

	/// <summary>
	/// Player 0 attacks from region 0 with 7 infantry; region 1, held by player 1, gets the given
	/// number of defenders.
	/// </summary>
	static GameStateData Skirmish(int defenders) {
		var gsd = TestGame.Battlefield();
		gsd.regions[0].infantry = 7;
		gsd.regions[1].infantry = defenders;
		return gsd;
	}

	[Fact]
	public void AttackSuccessRateFallsAsTheDefenceGrows() {
		// Each call gets a fresh Random(1), so the falling trend and the margins below come out
		// the same on every run.
		float[] neural = new[] { 1, 3, 6 }.Select(d => CombatUtils.AttackSuccessRate(Skirmish(d), 0, 1, 6, 0, 0, new Random(1))).ToArray();
		float[] simulated = new[] { 1, 8 }.Select(d => CombatUtils.AttackSuccessRate(Skirmish(d), 0, 1, 6, 0, 0, new Random(1), 200, false)).ToArray();

		Assert.True(neural[0] > neural[1] && neural[1] > neural[2]);
		Assert.True(simulated[0] > simulated[1] + 0.2f);

		// the defender's machines fight back unless it destroys them
		GameStateData armoured = Skirmish(3);
		armoured.regions[1].tank = 3;
		float kept = CombatUtils.AttackSuccessRate(armoured, 0, 1, 6, 0, 0, new Random(1), 200, false);
		float destroyed = CombatUtils.AttackSuccessRate(armoured, 0, 1, 6, 0, 0, new Random(1), 200, false, true);
		Assert.True(destroyed > kept + 0.1f);
	}

	[Fact]
	public void BidsStayBetweenTenAndTheBiddersCoins() {
		var ai = new AI();
		var config = ExampleGame.AIConfigs(1)[0];
		// Each of the three coin totals is tried with an empty auction deck and with one card on
		// offer.
		foreach (int coins in new[] { 10, 57, 230 }) {
			foreach (bool emptyDeck in new[] { true, false }) {
				var gsd = Skirmish(2);
				gsd.roundNumber = 2;
				gsd.players[0].coins = coins;
				if (!emptyDeck) gsd.auctionDeck.Add(ExampleGame.Card(CardType.MULTI_GUN));
				int offer = ai.GetBidAction(gsd, 0, config).offer;
				Assert.InRange(offer, 10, coins);
			}
		}
		// with an empty deck and fewer than 10 coins the offer stays at the minimum
		var poor = Skirmish(2);
		poor.players[0].coins = 5;
		Assert.Equal(10, ai.GetBidAction(poor, 0, config).offer);
	}

	[Fact]
	public void AttackTargetsAreWeighedByTheirOwnReward() {
		var config = ExampleGame.AIConfigs(1)[0];
		// the attack plan goes first, then the end of the turn
		config.turnActionPriority = Enumerable.Range(0, 8).Select(i => i == 7 ? 0f : 1f).ToArray();
		// Region 1's revenue is 1000 and every other bundle is emptied, so the test expects an
		// attack on region 1 even under a value threshold of 100.
		config.attackValueThreshold = 100;
		var gsd = Skirmish(2);
		foreach (Region r in gsd.regions) r.resourceBundle = new RegionResourceBundle();
		gsd.regions[1].resourceBundle = new RegionResourceBundle { revenue = 1000 };

		MAction[] plan = new AI().GetTurnAction(gsd, 0, config);

		var attack = Assert.IsType<AttackAction>(plan[0]);
		Assert.Equal(1, attack.regionID2);
	}

	[Fact]
	public void MagnificoNeverPassesOnACard() {
		var ai = new AI();
		var config = ExampleGame.AIConfigs(1)[0];
		// All-zero priorities leave the AI no preference between the two cards.
		config.projectPriority = new float[24];
		var gsd = Skirmish(2);
		gsd.auctionDeck.Add(ExampleGame.Card(CardType.MULTI_GUN));
		gsd.auctionDeck.Add(ExampleGame.Card(CardType.BOMBARD));
		gsd.players[0].coins = 100;
		gsd.players[0].bid = 50;

		gsd.magnificoID = 1;
		// A cardPosition of -1 is a pass; as magnifico, player 0 must take a card instead.
		Assert.Equal(-1, ai.GetBidChoiceAction(gsd, 0, config).cardPosition);
		gsd.magnificoID = 0;
		Assert.NotEqual(-1, ai.GetBidChoiceAction(gsd, 0, config).cardPosition);
	}

	[Fact]
	public void WaveChoiceAgainstACastle() {
		var ai = new AI();
		var config = ExampleGame.AIConfigs(1)[0];
		// Builds a wave decision against region 1 from the given attacking army, castle level and
		// wave number. From the second wave on, the first wave type is marked used.
		Func<int[], int, int, int> choose = (army, castle, wave) => {
			var gsd = Skirmish(2);
			gsd.regions[1].castleLevel = castle;
			gsd.attackerRegionID = 0;
			gsd.defenderRegionID = 1;
			gsd.tmpArmyAttacker = army;
			gsd.tmpArmyDefender = new[] { 2, 0, 0 };
			gsd.waveNumber = wave;
			gsd.waveTypeUsed = new[] { wave > 0, false, false };
			return ai.GetWaveConfigurationAction(gsd, 0, config).type;
		};

		// airplanes first, then tanks that beat the castle, then infantry that beats it
		Assert.Equal(1, choose(new[] { 3, 1, 1 }, 2, 0));
		Assert.Equal(2, choose(new[] { 3, 0, 1 }, 2, 0));
		Assert.Equal(0, choose(new[] { 3, 0, 0 }, 2, 0));
		// too weak: the assault ends, but never before its first wave
		Assert.Equal(0, choose(new[] { 1, 0, 0 }, 5, 0));
		Assert.Equal(3, choose(new[] { 1, 0, 0 }, 5, 1));
	}

	[Fact]
	public void WillBeValidPlaysTheMovementsBeforeTheAttack() {
		// Region 0 keeps only 1 infantry, too few to send 4. A move of 5 from region 4 raises it
		// to 6, but a move of 2 only to 3.
		var gsd = Skirmish(2);
		gsd.regions[0].infantry = 1;
		// region 4 reaches region 0 by sea
		gsd.regions[4].ownerID = 0;
		gsd.regions[4].infantry = 6;
		var attack = new AttackAction { regionID = 0, regionID2 = 1, infantry = 4 };

		Assert.NotEqual(Validity.OK, attack.IsValid(gsd));
		Assert.True(attack.WillBeValid(gsd, new MovementAction { regionID = 4, regionID2 = 0, infantry = 5 }));
		Assert.False(attack.WillBeValid(gsd, new MovementAction { regionID = 4, regionID2 = 0, infantry = 2 }));
		// WillBeValid only tries the movement: the board still shows region 0 at 1 infantry.
		Assert.Equal(1, gsd.regions[0].infantry);
	}
}
