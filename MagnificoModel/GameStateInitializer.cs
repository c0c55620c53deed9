/*
 * Captures the inputs needed to start a game: player settings, target victory points, the random
 * seed, the map name and setup flags.
 */
using ProtoBuf;
using System;
using System.Linq;

[Serializable, ProtoContract]
public class GameStateInitializer {
	[ProtoMember(1)]
	public PlayerSetting[] playerSettings;

	/// <summary>
	/// Throws NullReferenceException if playerSettings is null, and ToString does the same.
	/// </summary>
	public int numberOfPlayers { get { return playerSettings.Length; } }

	[ProtoMember(2)]
	public int targetVictoryPoints;

	[ProtoMember(3)]
	public int randomSeed;

	[ProtoMember(6)]
	public string mapName = "Europa";

	[ProtoMember(4)]
	public bool manualBaseSelection;

	/// <summary>
	/// Still serialized under tag 5; Obsolete only produces compile warnings.
	/// </summary>
	[ProtoMember(5), Obsolete]
	public MapData mapData;

	[ProtoMember(7)]
	public bool cardsPack;

	public override string ToString ()
	{
		return string.Format ("[GameStateInitializer] PV: {0} - ManualBaseSelection: {1} - CardsPack: {2} - Seed: {3} - Players: {4}", targetVictoryPoints, manualBaseSelection, cardsPack, randomSeed, string.Join(", ", (from ps in playerSettings select ps.ToString()).ToArray()));
	}

}
