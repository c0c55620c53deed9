using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The host's part of a match: a small board, the decks and the AI players' settings.
/// </summary>
public static class ExampleGame {
	public static Card Card(CardType type, int cost = 30, int vp = 1, int dice = 0, int hits = 0, int slots = 0) {
		return new Card { type = type, activationCost = cost, victoryPoints = vp, dice = dice, hits = hits, upgradeSlots = slots };
	}

	/// <summary>
	/// Regions 0..n-2 in a row joined by land; region n-1 is reached from region 0 by sea only.
	/// </summary>
	public static MapData Map(int n) {
		var land = new bool[n * n];
		var sea = new bool[n * n];
		for (int i = 0; i + 2 < n; i++) {
			land[i * n + i + 1] = land[(i + 1) * n + i] = true;
		}
		sea[n - 1] = sea[(n - 1) * n] = true;
		var bundles = Enumerable.Range(0, n).Select(i => new RegionResourceBundle { revenue = 10 + 10 * (i % 3), recruitment = 1 + i % 2, weight = 0.5f }).ToList();
		return new MapData {
			name = "Example",
			adjacencyMatrix = new AdjacencyMatrix { landMatrix = land, seaMatrix = sea },
			regions = Enumerable.Range(0, n).Select(i => new Region { name = "R" + i, regionId = i, ownerID = -1, resourceBundle = bundles[i] }).ToList(),
			startRegionResourceBundle = new RegionResourceBundle { revenue = 40, recruitment = 3, weight = 1 },
			regionResourceBundles = bundles,
			availableCastles = 8,
			targetVictoryPointChoices = new[] { 10, 15 }
		};
	}

	/// <summary>
	/// A game state before the first round: the map, the two fixed machines and a projects deck
	/// of every other card type; the rules add the players.
	/// </summary>
	public static GameStateData State(int regions) {
		var gsd = new GameStateData { liveMapData = Map(regions) };
		gsd.fixedMachinesDeck.Add(Card(CardType.AIRPLANE, 0, 0, 1, 2, 2));
		gsd.fixedMachinesDeck.Add(Card(CardType.TANK, 0, 0, 3, 4));
		for (CardType t = CardType.GYROSCOPE; t <= CardType.BRIDGE; t++) {
			bool art = t == CardType.WORK_OF_ART || t == CardType.MAGNIFICO;
			if (t != CardType.INFANTRY && t != CardType.EMPTY) gsd.projectsDeck.Add(Card(t, art ? 50 : 20 + 5 * ((int)t % 4), art ? 3 : 1));
		}
		return gsd;
	}

	public static GameStateInitializer Initializer(int players, int seed, int target = 25) {
		return new GameStateInitializer {
			playerSettings = Enumerable.Range(0, players).Select(p => new PlayerSetting { name = "AI " + p, color = p, isAI = true }).ToArray(),
			targetVictoryPoints = target,
			randomSeed = seed
		};
	}

	/// <summary>
	/// AI players that differ a little in their priorities and thresholds.
	/// </summary>
	public static AIConfig[] AIConfigs(int players) {
		return Enumerable.Range(0, players).Select(p => new AIConfig {
			// lower goes first: perfect city, work of art, invasion, castle attack, attack,
			// machines, projects, castles, movements, end of turn
			turnActionPriority = Enumerable.Range(0, 17).Select(i => i / 17f).ToArray(),
			projectPriority = Enumerable.Range(0, 24).Select(t => ((t * 7 + p * 3) % 10) / 10f).ToArray(),
			projectBidThreshold = 0.5f,
			projectTakeThreshold = 0.3f,
			projectBidAllThreshold = 0.9f,
			attackTerritoryWeight = 0.5f,
			attackCastleWeight = 0.3f,
			attackBecomeTerritoriesLeaderWeight = 0.2f,
			attackAgainstTopPlayerWeight = 0.2f,
			attackValueThreshold = 0.1f,
			attackRiskClass = 0.5f + 0.1f * p,
			attackCastleRiskClass = 0.6f,
			attackPerfectCityRiskClass = 0.5f,
			invasionInfantryWeight = 0.5f,
			invasionCoinsWeight = 0.3f,
			invasionBorderCountWeight = 0.2f
		}).ToArray();
	}
}
