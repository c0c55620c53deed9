namespace MagnificoModel.Actions {
	/// <summary>
	/// DeployMachineAction.machineID: 0 deploys an airplane, any other value a tank.
	/// </summary>
	public enum AvailableMachines {
		air = 0,
		tank = 1
	}

	/// <summary>
	/// WaveConfigurationAction.type, the waves of an assault.
	/// </summary>
	public enum WaveType {
		FEAST_OF_ARES = 0,
		CANNAN = 1,
		ANTITANK = 2,
		BLITZ = 3
	}
}
