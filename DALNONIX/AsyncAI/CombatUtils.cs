/*
 * Scores possible attacks for the AI. AttackRiskClass and AttackReward turn region and player
 * state into config-weighted values. The two leader helpers feed AttackReward with the expected
 * point change from a capture. The effectiveness and cost methods read the player's enabled cards.
 * AttackSuccessRate either asks the shared CombatNeuralNetwork for a probability or replays
 * Rules.Attack on a cloned state, calling combatIntercept first when it is set.
 */
using System;
using System.Linq;

namespace DALNONIX.AsyncAI {

	/// <summary>
	/// Utilità per i combattimenti. In questa classe le azioni di combattimento vengono simulate tramite Rules.
	/// </summary>
	public static class CombatUtils {

		/// <summary>
		/// Proprietà che rappresenta un metodo da eseguire ogni volta che avviene un combattimento.
		/// </summary>
		public static Action<GameStateData, AttackAction> combatIntercept;

		/// <summary>
		/// Log callback.
		/// </summary>
		static Action<string> LogCallback;

		#region Attack Rate of Return

		/// <summary>
		/// Attack risk class
		/// </summary>
		public static float AttackRiskClass(GameStateData gsd, int regionId, AIConfig config) {
			// A castle level of 0 selects attackRiskClass, 5 selects attackPerfectCityRiskClass,
			// and any other level selects attackCastleRiskClass. The top-player additive applies
			// when the owner's victory points are not below the maximum, so tied leaders all get
			// it.
			return (gsd.regions[regionId].castleLevel == 0 ? config.attackRiskClass : gsd.regions[regionId].castleLevel == 5 ? config.attackPerfectCityRiskClass : config.attackCastleRiskClass) + (gsd.players[gsd.regions[regionId].ownerID].victoryPoints < gsd.players.Max(p => p.victoryPoints) ? 0 : config.attackAgainstTopPlayerRiskClassAdditive);
		}

		/// <summary>
		/// Indica quanti punti vittoria si otterranno conquistando la regione indicata.
		/// </summary>
		public static float AttackReward(GameStateData gsd, int regionId, AIConfig config, int myPlayerId, float?[] cache) {
			// Entries are keyed by region alone, so a value stored for one player or config is
			// returned for any other call that passes the same array.
			if (cache[regionId].HasValue) { return cache[regionId].Value; }
			var topPlayerVictoryPoints = gsd.players.OrderByDescending(x => x.victoryPoints).First().victoryPoints;
			// Indexed by player id; every player tied at the top score is marked true.
			var topPlayers = gsd.players.Select(p => p.victoryPoints == topPlayerVictoryPoints).ToArray();
			// The assignment stores the sum in the cache and returns it in one step.
			return (cache[regionId] = config.attackTerritoryWeight +
				(gsd.regions[regionId].castleLevel <= 0 ? 0 : config.attackCastleWeight) +
				(gsd.regions[regionId].castleLevel == 5 ? config.attackPerfectCityWeight : 0) +
				gsd.players[myPlayerId].expectedVictoryPoints.imperialCrown * config.attackTerritoriesLeaderWeight +
				DiventoLeaderDeiTerritori(gsd, myPlayerId, gsd.regions[regionId].ownerID) * config.attackBecomeTerritoriesLeaderWeight +
				gsd.players[gsd.regions[regionId].ownerID].expectedVictoryPoints.imperialCrown * config.attackAgainstTerritoriesLeaderWeight +
				gsd.players[myPlayerId].expectedVictoryPoints.greatCourt * config.attackCastleLeaderWeight +
				(gsd.regions[regionId].castleLevel <= 0 ? 0 : DiventoLeaderDeiCastelli(gsd, myPlayerId, gsd.regions[regionId].ownerID) * config.attackBecomeCastleLeaderWeight) +
				gsd.players[gsd.regions[regionId].ownerID].expectedVictoryPoints.greatCourt * config.attackAgainstCastleLeaderWeight +
				gsd.players[myPlayerId].expectedVictoryPoints.leonardoWorkshop * config.attackProjectLeaderWeight +
				gsd.players[gsd.regions[regionId].ownerID].expectedVictoryPoints.leonardoWorkshop * config.attackAgainstProjectLeaderWeight +
				gsd.players[myPlayerId].expectedVictoryPoints.leonardoMagnifico * config.attackMagnificoWeight +
				gsd.players[gsd.regions[regionId].ownerID].expectedVictoryPoints.leonardoMagnifico * config.attackAgainstMagnificoWeight +
				(topPlayers[myPlayerId] ? config.attackTopPlayerWeight : 0) +
				(topPlayers[gsd.regions[regionId].ownerID] ? config.attackAgainstTopPlayerWeight : 0) +
				gsd.regions[regionId].infantry * config.attackAgainstInfantryWeight +
				(gsd.regions[regionId].airplane + gsd.regions[regionId].tank) * config.attackAgainstMachinesWeight +
				(gsd.players[gsd.regions[regionId].ownerID].victoryPoints - gsd.players[myPlayerId].victoryPoints) * config.attackAgainstPVWeight).Value;
		}

		/// <summary>
		/// Quanti punti vittoria verranno ottenuti aggiungendo ad un giocatore la propria regione che conta di più rispetto alle altre?
		/// </summary>
		static int DiventoLeaderDeiTerritori(GameStateData gsd, int myPlayerId, int defenderPlayerId) {
			var currentPoints = gsd.players[myPlayerId].expectedVictoryPoints.imperialCrown;
			// Region counts per player, adjusted below to the state after the defender loses one
			// region to the attacker.
			var territori = Enumerable.Range(0, gsd.players.Count).Select(playerId => Utils.PlayerRegionCount(gsd, playerId)).ToArray();
			territori[myPlayerId]++;
			territori[defenderPlayerId]--;
			var territoriMax = territori.Max();
			// Integer division splits 2 points among the tied leaders: one leader gets 2, two get
			// 1 each, and three or more get 0.
			var leaderPoints = territori[myPlayerId] == territoriMax ? (2 / territori.Where(tg => tg >= territoriMax).Count()) : 0;
			// Returns the change from current imperialCrown points, which can be negative.
			return leaderPoints - currentPoints;
		}

		/// <summary>
		/// Quanti punti vittoria verranno ottenuti aggiungendo ad un giocatore il proprio castello che conta di più rispetto agli altri?
		/// </summary>
		static int DiventoLeaderDeiCastelli(GameStateData gsd, int myPlayerId, int defenderPlayerId) {
			var currentPoints = gsd.players[myPlayerId].expectedVictoryPoints.greatCourt;
			// Mirrors DiventoLeaderDeiTerritori but counts castles and compares against greatCourt
			// points.
			var castelli = Enumerable.Range(0, gsd.players.Count).Select(playerId => Utils.PlayerCastleCount(gsd, playerId)).ToArray();
			castelli[myPlayerId]++;
			castelli[defenderPlayerId]--;
			var castelliMax = castelli.Max();
			var leaderPoints = castelli[myPlayerId] == castelliMax ? (2 / castelli.Where(tg => tg >= castelliMax).Count()) : 0;
			return leaderPoints - currentPoints;
		}

		/// <summary>
		/// Restituisci l'efficacia degli aeroplani.
		/// </summary>
		public static float AirplaneEffectiveness(GameStateData gsd, int playerId) {
			// With no AIRPLANE card the result is 0. Otherwise it is half the first card's hits
			// times (1 + gyroscope count). For example, 2 hits and one gyroscope give 0.5 * 2 * 2
			// = 2.
			return gsd.players[playerId].GetEnabledCardsOfType(CardType.AIRPLANE).Count == 0 ? 0 : 0.5f * (gsd.players[playerId].GetEnabledCardsOfType(CardType.AIRPLANE)[0].hits * (1 + gsd.players[playerId].GetEnabledCardsOfType(CardType.GYROSCOPE).Count));
		}

		/// <summary>
		/// Restituisci l'efficacia dei carri.
		/// </summary>
		public static float TankEffectiveness(GameStateData gsd, int playerId) {
			var tankCard = gsd.players[playerId].GetEnabledCardsOfType(CardType.TANK).FirstOrDefault();
			if (tankCard == null) { return 0; }
			// Each CANNON_LIGHTER adds 1 hit and each MULTI_CANNON adds 2.
			var hits = tankCard.hits + gsd.players[playerId].GetEnabledCardsOfType(CardType.CANNON_LIGHTER).Count + gsd.players[playerId].GetEnabledCardsOfType(CardType.MULTI_CANNON).Count * 2;
			// battleDice indexes the two 13-entry tables below, so it must stay within 0 to 12.
			var battleDice = tankCard.dice - gsd.players[playerId].GetEnabledCardsOfType(CardType.MECHANICAL_TRANSMISSION_GEAR).Count;
			var x0Weight = new float[] { 1f, 0.83333f, 0.69444f, 0.5787f, 0.48225f, 0.40188f, 0.3349f, 0.27908f, 0.23257f, 0.19381f, 0.16151f, 0.13459f, 0.11216f };
			var x1Weight = new float[] { 0f, 0.16667f, 0.27778f, 0.34722f, 0.3858f, 0.40188f, 0.40188f, 0.39071f, 0.37211f, 0.34885f, 0.32301f, 0.29609f, 0.26918f };
			// With battleDice 0 the second table gives 0, so 3 hits yield 3 * 1 = 3.
			return hits * x0Weight[battleDice] + hits / 2 * x1Weight[battleDice];
		}

		/// <summary>
		/// Restituisci il costo per attaccare.
		/// </summary>
		public static int AttackCost(GameStateData gsd, int playerId) {
			// Each BRIDGE card lowers the cost by 20 from 50, so one bridge gives 30 and three
			// give -10, with no lower bound.
			return (50 - gsd.players[playerId].GetEnabledCardsOfType(CardType.BRIDGE).Count * 20);
		}

		/// <summary>
		/// Restituisci la percentuale di successo della simulazione del combattimento data come input.
		/// </summary>
		public static float AttackSuccessRate(GameStateData gsd, AttackAction attackAction, Random random, int simulations = 1) {
			// The intercept sees every request made through this overload, including those
			// answered by the network.
			if (combatIntercept != null) { combatIntercept(gsd, attackAction); }
			return AttackSuccessRate(gsd, attackAction.regionID, attackAction.regionID2, attackAction.infantry, attackAction.airplane, attackAction.tank, random, simulations);
		}

		/// <summary>
		/// Restituisci la percentuale di successo della simulazione del combattimento data come input.
		/// </summary>
		public static float AttackSuccessRate(GameStateData gsd, int regionID, int regionID2, int infantry, int airplane, int tank, Random random, int simulations = 1, bool useNeural = true, bool autodestruction = false) {
			// The neural path returns output 0 of the network and ignores random, simulations and
			// autodestruction.
			if (useNeural) {
				var inputs = CombatNeuralUtils.GetNeuralInputsForCombat(gsd, regionID, regionID2, infantry, airplane, tank);
				return (float)CombatNeuralNetwork.instance.Compute(inputs)[0];
			} else {
				// Each decision callback enqueues one answer, and PollEvent dequeues it. A poll
				// with nothing queued makes Dequeue throw.
				var successCount = 0; var answers = new System.Collections.Generic.Queue<MAction>();
				// rd is declared first so the lambdas can read rd.gsd, the cloned state, when they
				// run.
				RulesData rd = null;
				rd = new RulesData {
					gsd = ProtobufWrapper.ProtobufWrapper.Clone(gsd),
					PollEvent = (playerId, type) => { return answers.Dequeue(); },
					AutoDestructionAction = playerId => { answers.Enqueue(new AutoDestructionAction { airplaneAutoDestruction = autodestruction, tankAutoDestruction = autodestruction }); },
					WaveConfigurationAction = playerId => { answers.Enqueue(new AI().GetWaveConfigurationAction(rd.gsd, playerId, null)); },
					GreatCannonAction = playerId => { answers.Enqueue(new AI().GetGreatCannonAction(rd.gsd, playerId, null)); },
					ParaAction = playerId => { answers.Enqueue(new AI().GetParaAction(rd.gsd, playerId, null)); },
					PostParaAction = playerId => { answers.Enqueue(new AI().GetPostParaAction(rd.gsd, playerId, null)); },
					MissileAction = playerId => { answers.Enqueue(new AI().GetMissileAction(rd.gsd, playerId, null)); },
					AntiTankBombAction = playerId => { answers.Enqueue(new AI().GetAntiTankBombAction(rd.gsd, playerId, null)); }
				};
				// The attacker is taken from the original state, so the same player is used for
				// every simulation.
				var consideredPlayerId = gsd.regions[regionID].ownerID;
				for (var i = 0; i < simulations; i++) {
					// The attack coroutine is driven to completion in one go.
					var enumerator = Rules.Attack(rd, random, consideredPlayerId, regionID, regionID2, infantry, airplane, tank); do { } while (enumerator.MoveNext());
					if (rd.gsd.regions[regionID2].ownerID == consideredPlayerId) { successCount++; }
					// Only the two regions and the attacker's attack counter are reset. Any other
					// change Rules.Attack makes to rd.gsd carries into later simulations.
					rd.gsd.regions[regionID] = ProtobufWrapper.ProtobufWrapper.Clone(gsd.regions[regionID]);
					rd.gsd.regions[regionID2] = ProtobufWrapper.ProtobufWrapper.Clone(gsd.regions[regionID2]);
					rd.gsd.players[gsd.regions[regionID].ownerID].numberOfAttacks--;
				}
				// For example, 7 wins out of 10 give 0.7. With simulations at 0 the loop never
				// runs and the float division yields NaN.
				return (float)successCount / simulations;
			}
		}

		#endregion


	}

}
