/*
 * Runs one match between AI players on the nine-region example board and prints how it ended. The
 * match plays into the GameStateData built here, so the summary reads rounds, winner and players
 * straight from it. If an exception comes back it is printed instead and the exit code is 1.
 */
using System;
using System.Linq;
using DALNONIX.AsyncAI;

/// <summary>
/// Plays one AI-against-AI match: dotnet run --project example -- [seed] [players]
/// </summary>
public static class Program {
	public static int Main(string[] args) {
		// int.Parse throws on an argument that is not a whole number.
		int seed = args.Length > 0 ? int.Parse(args[0]) : 7;
		int players = args.Length > 1 ? int.Parse(args[1]) : 2;
		GameStateInitializer gsi = ExampleGame.Initializer(players, seed);
		GameStateData gsd = ExampleGame.State(9);

		Exception error = AITester.SimulateGame(gsi, gsd, ExampleGame.AIConfigs(players), () => false);
		if (error != null) {
			Console.WriteLine("The match ended in an error: " + error);
			return 1;
		}

		Console.WriteLine("Seed {0}: {1} rounds played, target {2} points", seed, gsd.roundNumber, gsd.targetVictoryPoints);
		Console.WriteLine("Winner: {0}", gsd.players[gsd.winnerID].name);
		foreach (Player player in gsd.players) {
			Console.WriteLine("{0}: {1} points, {2} coins", player.name, player.victoryPoints, player.coins);
			Console.WriteLine("  enabled cards: {0}", string.Join(", ", player.enabledCards.Select(c => c.type)));
			Console.WriteLine("  disabled cards: {0}", string.Join(", ", player.disabledCards.Select(c => c.type)));
			Console.WriteLine("  regions: {0}", string.Join(", ", gsd.RegionsOwnedBy(gsd.players.IndexOf(player)).Select(r => r.name)));
		}
		return 0;
	}
}
