namespace DALNONIX.AsyncAI {
	/// <summary>
	/// Utilità per la rete neurale dei combattimenti.
	/// </summary>
	public static class CombatNeuralUtils {

		/// <summary>
		/// Carte di attacco rilevanti per la rete neurale; consigliato ordinarlo secondo CardType enum.
		/// </summary>
		public static CardType[] attackerRelevantCards = new CardType[] { CardType.GYROSCOPE, CardType.PARATROOPER, CardType.MECHANICAL_TRANSMISSION_GEAR, CardType.CANNON_LIGHTER, CardType.MULTI_CANNON, CardType.MULTI_GUN, CardType.BATTLE_WAGON, CardType.BOMBARD, CardType.GREAT_CANNON, CardType.ARMORED_SHIP };

		/// <summary>
		/// Carte di difesa rilevanti per la rete neurale; consigliato ordinarlo secondo CardType enum.
		/// </summary>
		public static CardType[] defenderRelevantCards = new CardType[] { CardType.GYROSCOPE, CardType.ANTI_TANK_BOMB, CardType.ANTI_AIRCRAFT_CULVERIN, CardType.MECHANICAL_TRANSMISSION_GEAR, CardType.CANNON_LIGHTER, CardType.MULTI_CANNON, CardType.AUTOMATON, CardType.MULTI_GUN, CardType.BATTLE_WAGON, CardType.SUBMARINE, CardType.MISSILE };

		/// <summary>
		/// Conteggi massimi delle varie carte. Indici corrispondenti ai valori CardType enum.
		/// </summary>
		public static double[] cardMaximums = new double[] { 1, 1, 2, 2, 1, 2, 6, 8, 4, 2, 6, 6, 5, 1, 2, 2, 2, 1, 1, 1, 1, 1, 1, 1 };

		/// <summary>
		/// Restituisci gli array di inputs di training della rete neurale.
		/// </summary>
		public static double[] GetNeuralInputsForCombat(GameStateData gsd, int regionID, int regionID2, int infantry, int airplane, int tank) {
			// Exactly 29 slots: 1 sea flag, 3 attacker units, 10 attacker cards, 4 defender
			// values, 11 defender cards; changing either card array breaks this count and the
			// trained weights.
			var inputIndex = 0; double[] inputs = new double[CombatNeuralNetwork.INPUT_LAYER_SIZE];
			// The flag is 1 only when the regions touch by sea and not by land.
			inputs[inputIndex++] = gsd.liveMapData.adjacencyMatrix.GetSeaAdjacency(regionID, regionID2) && !gsd.liveMapData.adjacencyMatrix.GetLandAdjacency(regionID, regionID2) ? 1 : 0;
			// Attacking units are scaled by 6, so 3 infantry gives 0.5; counts above 6 give inputs
			// above 1.
			inputs[inputIndex++] = (double)infantry / 6;
			inputs[inputIndex++] = (double)airplane / 6;
			inputs[inputIndex++] = (double)tank / 6;
			// Each card count is divided by its maximum indexed by the enum value, so 1 of a card
			// with maximum 2 gives 0.5; order must match training.
			for (var c = 0; c < attackerRelevantCards.Length; c++) { inputs[inputIndex++] = gsd.players[gsd.regions[regionID].ownerID].GetEnabledCardsOfType(attackerRelevantCards[c]).Count / cardMaximums[(int)attackerRelevantCards[c]]; }
			// Defending units are scaled by 10 and castle level by 5, so a level 5 castle gives 1.
			inputs[inputIndex++] = (double)gsd.regions[regionID2].infantry / 10;
			inputs[inputIndex++] = (double)gsd.regions[regionID2].airplane / 10;
			inputs[inputIndex++] = (double)gsd.regions[regionID2].tank / 10;
			inputs[inputIndex++] = (double)gsd.regions[regionID2].castleLevel / 5;
			for (var c = 0; c < defenderRelevantCards.Length; c++) { inputs[inputIndex++] = gsd.players[gsd.regions[regionID2].ownerID].GetEnabledCardsOfType(defenderRelevantCards[c]).Count / cardMaximums[(int)defenderRelevantCards[c]]; }
			return inputs;
		}

	}

}
