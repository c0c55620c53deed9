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

	/// <summary>
	/// Two players at war: player 0 holds regions 0 and 2, player 1 regions 1, 3 and 4.
	/// </summary>
	public static GameStateData Battlefield() {
		var gsd = State(5, 2);
		gsd.currentPlayerID = 0;
		gsd.magnificoID = 1;
		foreach (int r in new[] { 0, 2 }) gsd.regions[r].ownerID = 0;
		foreach (int r in new[] { 1, 3, 4 }) gsd.regions[r].ownerID = 1;
		return gsd;
	}
}
