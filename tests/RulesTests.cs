/*
 * Drives Rules directly, without the AI. It covers scripted whole games, the wait for a missing
 * answer, a sea crossing, a won assault, TypeSwitch, and the refusals that IsValid reports.
 * Rules.Game and Rules.Attack are enumerators that poll through RulesData.PollEvent. Each test
 * therefore either queues answers from the request callbacks or returns null to keep the game
 * waiting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class RulesTests {
	/// <summary>
	/// Answers every poll from a queue that the request callbacks fill.
	/// </summary>
	static RulesData Scripted(GameStateData gsd, GameStateInitializer gsi, Queue<MAction> answers) {
		// Queue.Dequeue throws on an empty queue, so every request a test triggers needs a
		// callback that has already enqueued its answer.
		return new RulesData {
			gsd = gsd, gsi = gsi,
			PollEvent = (p, type) => answers.Dequeue(),
			AutoDestructionAction = p => answers.Enqueue(new AutoDestructionAction()),
			WaveConfigurationAction = p => answers.Enqueue(ActionExtensions.WaveConfigurationActionCombinations(gsd).First(kv => kv.Value == Validity.OK).Key)
		};
	}

	[Fact]
	public void GameRunsToAWinnerAndDropsRefusedActions() {
		var gsd = ExampleGame.State(5);
		var gsi = new GameStateInitializer { playerSettings = new[] { new PlayerSetting { name = "A" }, new PlayerSetting { name = "B" } }, targetVictoryPoints = 12, randomSeed = 3 };
		var answers = new Queue<MAction>();
		var rd = Scripted(gsd, gsi, answers);
		int step = 0, rounds = 0;
		int[] ranking = null, points = null;
		rd.BidAction = p => answers.Enqueue(new BidAction { offer = 10 });
		rd.BidChoiceAction = p => answers.Enqueue(new BidChoiceAction { cardPosition = 0 });
		rd.StartPlayerTurnEvent = p => step = 0;
		// Each turn tries an invasion first if one is allowed, then castle attempts up to step 2,
		// then ends. Step restarts at 0 with each player's turn.
		rd.TurnAction = p => {
			step++;
			var invasion = ActionExtensions.InvasionActionCombinations(gsd).FirstOrDefault(kv => kv.Value == Validity.OK).Key;
			if (step == 1 && invasion != null) {
				answers.Enqueue(invasion);
			} else if (step <= 2) {
				// a castle on a region the player does not own: refused, so never built
				answers.Enqueue(new BuildCastleAction { regionID = gsd.regions.First(r => r.ownerID != p).regionId });
			} else {
				answers.Enqueue(new EndTurnAction());
			}
		};
		rd.EndRoundEvent = (table, vp) => rounds++;
		rd.EndGameEvent = (rank, vp) => { ranking = rank; points = vp; };

		// Every poll finds its answer already queued, so a single MoveNext runs the whole game and
		// returns false at its end.
		IEnumerator game = Rules.Game(rd);
		Assert.False(game.MoveNext());

		Assert.NotNull(ranking);
		Assert.Equal(gsd.winnerID, ranking[0]);
		Assert.True(points[gsd.winnerID] >= gsi.targetVictoryPoints);
		Assert.Equal(2, gsd.players.Count);
		Assert.True(gsd.players.All(p => p.enabledCards.Count(c => c.IsMachine()) == 2));
		Assert.True(gsd.players.Sum(p => p.disabledCards.Count) > 0);
		Assert.True(gsd.RegionsOwnedBy(0).Count() + gsd.RegionsOwnedBy(1).Count() > 2);
		Assert.Equal(rounds, gsd.roundNumber);
		// All 8 of the map's castles are still available and no region has one, so each refused
		// BuildCastleAction was dropped without effect while the game went on.
		Assert.Equal(8, gsd.liveMapData.availableCastles);
		Assert.All(gsd.regions, r => Assert.Equal(0, r.castleLevel));
	}

	[Fact]
	public void GameWaitsForAMissingAnswer() {
		var gsd = ExampleGame.State(5);
		var gsi = new GameStateInitializer { playerSettings = new[] { new PlayerSetting { name = "A" }, new PlayerSetting { name = "B" } }, targetVictoryPoints = 12, manualBaseSelection = true };
		var rd = new RulesData { gsd = gsd, gsi = gsi };
		MAction answer = null;
		rd.PollEvent = (p, type) => { MAction a = answer; answer = null; return a; };
		rd.SelectBaseAction = p => { };

		IEnumerator game = Rules.Game(rd);
		// With manual base selection, the game stops at the first poll and yields null while no
		// answer is set.
		Assert.True(game.MoveNext());
		Assert.Null(game.Current);
		// A BidAction is not the awaited base selection, yet MoveNext still returns true and the
		// game goes on waiting.
		answer = new BidAction();
		Assert.True(game.MoveNext());
		answer = new SelectBaseAction { selectedRegionID = 2 };
		Assert.True(game.MoveNext());
		Assert.Equal(0, gsd.regions[2].ownerID);
		// Region 2's own bundle has revenue 10 + 10 * (2 % 3) = 30; the value 40 shows the start
		// bundle replaced it.
		Assert.Equal(40, gsd.regions[2].resourceBundle.revenue);
	}

	/// <summary>
	/// Region 0 of player 0 faces region 4 across the sea, and player 1 has a submarine.
	/// </summary>
	static GameStateData SeaCrossing() {
		var gsd = TestGame.Battlefield();
		gsd.players[1].enabledCards.Add(ExampleGame.Card(CardType.SUBMARINE));
		gsd.regions[0].infantry = 5;
		gsd.regions[4].infantry = 1;
		return gsd;
	}

	[Fact]
	public void SeaCrossingLosesInfantryToSubmarines() {
		var gsd = SeaCrossing();
		var rd = Scripted(gsd, null, new Queue<MAction>());
		int landed = -1;
		rd.PierAttackEvent = (infantry, submarines, ships) => landed = infantry;

		// Player 0 sends 3 infantry from region 0 to region 4, and PierAttackEvent reports how
		// many land.
		IEnumerator attack = Rules.Attack(rd, new Random(1), 0, 0, 4, 3, 0, 0);
		while (attack.MoveNext()) { }

		// 0 armored ships against 1 submarine + 1: two of the three infantry are lost
		Assert.Equal(1, landed);
		Assert.Equal(1, gsd.players[0].statistics.seaAttacks);

		// with every infantry lost the attack is lost without combat and still ends
		gsd = SeaCrossing();
		gsd.regions[4].tank = 1;
		rd = Scripted(gsd, null, new Queue<MAction>());
		int state = -1, prompts = 0;
		rd.AutoDestructionAction = p => prompts++;
		rd.EndAttackEvent = (s, from, to) => state = s;

		// Sending 2 infantry against the same 2 losses leaves none to land.
		attack = Rules.Attack(rd, new Random(1), 0, 0, 4, 2, 0, 0);
		while (attack.MoveNext()) { }

		// State 2 comes with a lost combat and no AutoDestruction prompt. The attack state is
		// reset to -1, the defender's tank is untouched and region 0 keeps 5 - 2 = 3 infantry.
		Assert.Equal(2, state);
		Assert.Equal(0, prompts);
		Assert.Equal(1, gsd.players[0].numberOfAttacks);
		Assert.Equal(1, gsd.players[0].statistics.combatLost);
		Assert.Equal(-1, gsd.tmpAttackState);
		Assert.Equal(1, gsd.regions[4].tank);
		Assert.Equal(3, gsd.regions[0].infantry);
	}

	[Fact]
	public void TypeSwitchRunsTheCaseOfAnInstanceOrAType() {
		var seen = new List<string>();
		// A Case matches both an AttackAction instance and the AttackAction Type object; a Type
		// with no case falls to Default.
		foreach (object source in new object[] { new AttackAction(), typeof(AttackAction), typeof(EndTurnAction) }) {
			TypeSwitch.Do(source,
				TypeSwitch.Case<AttackAction>(a => seen.Add("attack")),
				TypeSwitch.Default(() => seen.Add("default")));
		}
		Assert.Equal(new[] { "attack", "attack", "default" }, seen);
	}

	[Fact]
	public void WonAssaultGivesRegionAndBothSidesMachines() {
		var gsd = TestGame.Battlefield();
		gsd.regions[0].infantry = 7;
		gsd.regions[0].airplane = 1;
		gsd.regions[1].infantry = 1;
		gsd.regions[1].tank = 1;
		gsd.players[0].coins = 60;
		var rd = Scripted(gsd, null, new Queue<MAction>());
		int state = -1;
		rd.EndAttackEvent = (s, from, to) => state = s;

		IEnumerator attack = Rules.Attack(rd, new Random(2), 0, 0, 1, 6, 1, 0);
		while (attack.MoveNext()) { }

		// State 1 comes with region 1 changing owner and holding the attacking airplane and the
		// defender's tank. Region 0 keeps 7 - 6 = 1 infantry, and 50 of the 60 coins are spent.
		Assert.Equal(1, state);
		Assert.Equal(0, gsd.regions[1].ownerID);
		Assert.True(gsd.regions[1].justConquered);
		Assert.Equal(1, gsd.regions[1].airplane);
		Assert.Equal(1, gsd.regions[1].tank);
		Assert.Equal(1, gsd.regions[0].infantry);
		Assert.Equal(0, gsd.regions[0].airplane);
		Assert.Equal(10, gsd.players[0].coins);
		Assert.Equal(1, gsd.players[0].numberOfAttacks);
	}

	[Fact]
	public void IsValidReportsItsOwnRefusals() {
		var gsd = TestGame.Battlefield();
		gsd.players[0].coins = 100;
		gsd.regions[0].infantry = 5;
		gsd.regions[2].castleLevel = 1;
		gsd.regions[2].castleJustBuild = true;
		// machineID 0 deploys an airplane and 1 a tank. A castle built this turn refuses both, and
		// a region that already had a machine deployed refuses the tank.
		Assert.Equal(Validity.AIRPLANE_CASTLE_JUST_BUILT_IN_TURN, new DeployMachineAction { regionID = 2, machineID = 0 }.IsValid(gsd));
		Assert.Equal(Validity.TANK_CASTLE_JUST_BUILT_IN_TURN, new DeployMachineAction { regionID = 2, machineID = 1 }.IsValid(gsd));
		gsd.regions[2].castleJustBuild = false;
		gsd.regions[2].machineDeployedCount = 1;
		Assert.Equal(Validity.TANK_MACHINE_ALREADY_DEPLOYED, new DeployMachineAction { regionID = 2, machineID = 1 }.IsValid(gsd));

		gsd.regions[1].infantry = 2;
		Assert.Equal(Validity.OK, new AttackAction { regionID = 0, regionID2 = 1, infantry = 4 }.IsValid(gsd));
		Assert.Equal(Validity.SEA_ATTACK_UNEFFECTIVE, new AttackAction { regionID = 0, regionID2 = 4, infantry = 1 }.IsValid(gsd));
		gsd.players[0].coins = 30;
		// With 30 coins the attack is refused, but an enabled bridge card makes the same attack
		// valid.
		Assert.Equal(Validity.NOT_ENOUGH_MONEY, new AttackAction { regionID = 0, regionID2 = 1, infantry = 4 }.IsValid(gsd));
		gsd.players[0].enabledCards.Add(ExampleGame.Card(CardType.BRIDGE));
		Assert.Equal(Validity.OK, new AttackAction { regionID = 0, regionID2 = 1, infantry = 4 }.IsValid(gsd));
		// This leaves player 1 with only region 1, the region the attack would take.
		gsd.regions[3].ownerID = gsd.regions[4].ownerID = -1;
		Assert.Equal(Validity.LAST_REGION, new AttackAction { regionID = 0, regionID2 = 1, infantry = 4 }.IsValid(gsd));

		gsd.players[0].disabledCards.Add(ExampleGame.Card(CardType.BRIDGE));
		// With one bridge already enabled, activating the disabled bridge is refused.
		Assert.Equal(Validity.MULTIPLE_BRIDGES, new ActivateProjectAction { cardPosition = 0 }.IsValid(gsd));
	}
}
