/*
 * Replays movement and machine-deployment actions on a game state built from a Clone of gsd, then
 * reports whether the attack is valid in the resulting state.
 */
using ProtobufWrapper;

namespace DALNONIX.AsyncAI
{
	public static class ActionFutureExtensions
	{
		public static bool WillBeValid(this AttackAction aa, GameStateData gsd, params MAction[] actionsBefore)
		{
			RulesData gameState = new RulesData()
			{
				gsd = ProtobufWrapper.ProtobufWrapper.Clone<GameStateData>(gsd),
				gsi = new GameStateInitializer() { targetVictoryPoints = gsd.targetVictoryPoints }
			};

			foreach (MAction a in actionsBefore)
			{
				// Each action is checked against the state left by the earlier ones, so their
				// order matters.
				if (a.IsValid(gameState.gsd) != Validity.OK) return false;
				// Dispatch uses the exact runtime type name.
				switch (a.GetType().Name)
				{
					case "MovementAction":
						MovementAction ma = (MovementAction)a;
						Rules.Movement(gameState, ma.regionID, ma.regionID2, ma.infantry, ma.airplane, ma.tank);
						break;
					case "DeployMachineAction":
						DeployMachineAction dma = (DeployMachineAction)a;
						Rules.DeployMachine(gameState, gameState.gsd.currentPlayerID, dma.regionID, dma.machineID);
						break;
					// Any other action type makes the answer false, even if that action is valid.
					default: return false;
				}
			}
			return aa.IsValid(gameState.gsd) == Validity.OK;
		}
	}
}
