/*
 * Round-trips game data through ProtobufWrapper, both as a string and as a Clone, and compares the
 * result field by field with DeepEqual. PlayedState and the save fill lists, arrays, enums,
 * floats, flags and nested statistics, so each kind of field must be carried. A card type number
 * outside the enum must be rejected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtobufWrapper;
using Xunit;

public class SerializationTests {
	/// <summary>
	/// Starts from two seated players and moves values away from their defaults, since a field left
	/// at its default would match even if it were never written.
	/// </summary>
	static GameStateData PlayedState() {
		var gsd = TestGame.State(5, 2);
		gsd.regions[0].ownerID = 0;
		gsd.regions[0].infantry = 4;
		gsd.regions[0].airplane = 1;
		gsd.regions[0].castleLevel = 2;
		// Region 0's bundle list holds the map's own start bundle object, so the same object
		// appears twice in the graph.
		gsd.regions[0].regionResourceBundles = new List<RegionResourceBundle> { gsd.liveMapData.startRegionResourceBundle };
		gsd.regions[3].ownerID = 1;
		gsd.regions[3].tank = 2;
		gsd.regions[3].justConquered = true;
		gsd.magnificoID = 1;
		gsd.roundNumber = 3;
		gsd.tmpArmyAttacker = new[] { 3, 1, 0 };
		gsd.waveTypeUsed = new[] { true, false, true };
		gsd.auctionDeck.Add(ExampleGame.Card(CardType.SUBMARINE, 40, 2));
		Player p = gsd.players[1];
		p.disabledCards.Add(ExampleGame.Card(CardType.WORK_OF_ART, 50, 3));
		p.enabledCards.Add(ExampleGame.Card(CardType.BRIDGE));
		p.statistics.diceThrown.AddRange(new[] { DieResult.VITRUVIAN_MAN, DieResult.BLANK, DieResult.EXPLOSION });
		p.statistics.tankResults.AddRange(new[] { 0, 2 });
		p.statistics.maxRevenue = 70;
		p.statistics.averageRevenue = 52.5f;
		p.statistics.turnStatistics.Add(new TurnStatistics { magnifico = 1, remainingCoins = 20, activatedCards = { 1, 2 }, attacksDone = { 3 } });
		p.expectedVictoryPoints.greatCourt = 2;
		p.expectedVictoryPoints.imperialCrown = 1;
		return gsd;
	}

	[Fact]
	public void GameStateDataComesBackEqualFromStringAndClone() {
		GameStateData gsd = PlayedState();
		DeepEqual.Assert(gsd, gsd.SerializeToString().DeserializeToObject<GameStateData>());
		DeepEqual.Assert(gsd, ProtobufWrapper.ProtobufWrapper.Clone(gsd));
	}

	[Fact]
	public void GameStateSaveKeepsEachActionsConcreteType() {
		var save = new GameStateSave {
			gameStateInitializer = new GameStateInitializer {
				playerSettings = new[] { new PlayerSetting { name = "A", color = 2, isAI = true }, new PlayerSetting { name = "B", symbol = 1 } },
				targetVictoryPoints = 15, randomSeed = -7, manualBaseSelection = true, cardsPack = true
			},
			acceptedActionCount = 4,
			version = DALNONIXVersion.V1_2
		};
		// Eighteen actions of different types, all held as the base MAction.
		var actions = new MAction[] {
			new AutoDestructionAction { tankAutoDestruction = true },
			new ActivateProjectAction { cardPosition = 2 },
			new EndTurnAction(),
			new InvasionAction { regionID = 1, regionID2 = 2, infantry = 3 },
			new AttackAction { regionID = 4, regionID2 = 5, infantry = 6, airplane = 1, tank = 2 },
			new MovementAction { regionID = 2, regionID2 = 1, tank = 1 },
			new BuildCastleAction { regionID = 3 },
			new DeployMachineAction { regionID = 2, machineID = 1 },
			new UpgradeCastleAction { regionID = 6 },
			new AntiTankBombAction { numberOfUnits = 2 },
			new WaveConfigurationAction { type = 3 },
			new SelectBaseAction { selectedRegionID = 7 },
			new PostParaAction { keepAttack = true },
			new ParaAction { usePara = true },
			new GreatCannonAction { useGreatCannon = true },
			new MissileAction { numberOfUnits = 1 },
			new BidChoiceAction { cardPosition = -1 },
			new BidAction { offer = 30 }
		};
		// The final assertion expects these in back.actionHistoryList, in the same order.
		foreach (MAction a in actions) save.ActionReceived(a);

		var back = save.SerializeToString().DeserializeToObject<GameStateSave>();

		DeepEqual.Assert(save, back);
		// The list's element type is MAction, so this checks that each entry comes back as its own
		// subclass and in its original place.
		Assert.Equal(actions.Select(a => a.GetType()), back.actionHistoryList.Select(a => a.GetType()));
	}

	[Fact]
	public void AIConfigAndWorkerJobComeBackEqual() {
		var config = new AIConfig {
			turnActionPriority = Enumerable.Range(0, 17).Select(i => i / 17f).ToArray(),
			projectPriority = Enumerable.Range(0, 21).Select(i => 1 - i / 21f).ToArray(),
			projectBidThreshold = 0.4f, attackAgainstPVWeight = -0.3f, infantryLeftDefending = 2, numberOfAttackSimulations = 5
		};
		// Only some AIConfig fields are set, and the second config in the job is left at its
		// defaults.
		var job = new AIGeneticWorkerJob {
			jobGuid = "job", generation = 3, tournamentType = 1, tournamentGuid = "t",
			gameStateInitializer = new GameStateInitializer { playerSettings = new[] { new PlayerSetting { name = "A" } }, randomSeed = 9 },
			aiconfigs = new List<AIConfig> { config, new AIConfig() }
		};

		// The config goes through a string, and the job, with its nested initializer and config
		// list, through Clone.
		DeepEqual.Assert(config, config.SerializeToString().DeserializeToObject<AIConfig>());
		DeepEqual.Assert(job, ProtobufWrapper.ProtobufWrapper.Clone(job));
	}

	[Fact]
	public void UnknownCardTypeNumberIsRefused() {
		// field 10 (Card.type), varint 99
		string data = Convert.ToBase64String(new byte[] { 0x50, 99 });
		// Any exception type passes; the test only requires that the unknown number is refused
		// rather than read into Card.type.
		Assert.ThrowsAny<Exception>(() => data.DeserializeToObject<Card>());
	}
}
