using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A small board for the tests: regions 0..n-1 in a row joined by land, the last one reached
/// from region 0 by sea only.
/// </summary>
public static class TestGame {
	public static Card Card(CardType type, int cost = 30, int vp = 1, int dice = 0, int hits = 0, int slots = 0) {
		return new Card { type = type, activationCost = cost, victoryPoints = vp, dice = dice, hits = hits, upgradeSlots = slots };
	}

	public static MapData Map(int n) {
		var land = new bool[n * n];
		var sea = new bool[n * n];
		for (int i = 0; i + 2 < n; i++) {
			land[i * n + i + 1] = land[(i + 1) * n + i] = true;
		}
		sea[n - 1] = sea[(n - 1) * n] = true;
		var bundles = Enumerable.Range(0, n).Select(i => new RegionResourceBundle { revenue = 10 + 10 * (i % 3), recruitment = 1 + i % 2, weight = 0.5f }).ToList();
		return new MapData {
			name = "Test",
			adjacencyMatrix = new AdjacencyMatrix { landMatrix = land, seaMatrix = sea },
			regions = Enumerable.Range(0, n).Select(i => new Region { name = "R" + i, regionId = i, ownerID = -1, resourceBundle = bundles[i] }).ToList(),
			startRegionResourceBundle = new RegionResourceBundle { revenue = 40, recruitment = 3, weight = 1 },
			regionResourceBundles = bundles,
			availableCastles = 8,
			targetVictoryPointChoices = new[] { 10, 15 }
		};
	}

	public static GameStateData State(int regions, int players) {
		var gsd = new GameStateData { liveMapData = Map(regions), targetVictoryPoints = 12 };
		gsd.fixedMachinesDeck.Add(Card(CardType.AIRPLANE, 0, 0, 1, 2, 2));
		gsd.fixedMachinesDeck.Add(Card(CardType.TANK, 0, 0, 3, 4));
		foreach (CardType t in new[] { CardType.GYROSCOPE, CardType.MULTI_GUN, CardType.BOMBARD, CardType.MAGNIFICO, CardType.ARMORED_SHIP, CardType.BRIDGE }) {
			gsd.projectsDeck.Add(Card(t));
		}
		for (int p = 0; p < players; p++) {
			var player = new Player { name = "P" + p, coins = 100 };
			player.enabledCards.AddRange(gsd.fixedMachinesDeck.Select(c => ProtobufWrapper.ProtobufWrapper.Clone(c)));
			gsd.players.Add(player);
		}
		return gsd;
	}
}
