using System.Linq;

/// <summary>
/// The example's board and decks with players already seated, for tests that start mid-game.
/// </summary>
public static class TestGame {
	public static GameStateData State(int regions, int players) {
		var gsd = ExampleGame.State(regions);
		gsd.targetVictoryPoints = 12;
		for (int p = 0; p < players; p++) {
			var player = new Player { name = "P" + p, coins = 100 };
			player.enabledCards.AddRange(gsd.fixedMachinesDeck.Select(c => ProtobufWrapper.ProtobufWrapper.Clone(c)));
			gsd.players.Add(player);
		}
		return gsd;
	}
}
