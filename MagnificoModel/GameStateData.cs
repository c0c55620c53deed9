/*
 * Holds the full serializable state of a game: the map, the decks, the players, the round and the
 * winner, plus scratch fields for an attack in progress. Integer IDs default to -1 where no
 * player, region or value is set, and the army and wave arrays start null.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

[Serializable, ProtoContract, ProtoInclude(1, typeof(Player))]
public class GameStateData {
	/// <summary>
	/// Null by default; the regions and adjacencyMatrix properties read through it and throw
	/// NullReferenceException until it is set.
	/// </summary>
	[ProtoMember(12)]
	public MapData liveMapData = null;

	[ProtoMember(13)]
	public List<Card> auctionDeck = new List<Card>();

	[ProtoMember(14)]
	public List<Player> players = new List<Player>();

	[ProtoMember(16)]
	public int magnificoID = -1;

	[ProtoMember(17)]
	public int roundNumber = 0;

	[ProtoMember(18)]
	public int winnerID = -1;

	[ProtoMember(19)]
	public bool firstPerfectCity;

	[ProtoMember(22)]
	public int currentPlayerID;

	[ProtoMember(23)]
	public int attackerRegionID = -1;

	[ProtoMember(24)]
    public int defenderRegionID = -1;

	/// <summary>
	/// These arrays start null, so code that reads them must handle that case before indexing.
	/// </summary>
	[ProtoMember(25)]
	public int[] tmpArmyAttacker = null;

	[ProtoMember(26)]
	public int[] tmpArmyDefender = null;

	[ProtoMember(27)]
	public int activePlayerID = -1;

	[ProtoMember(28)]
	public int passivePlayerID = -1;

	[ProtoMember(29)]
	public int[] activeArmy = null;

	[ProtoMember(30)]
	public int[] passiveArmy = null;

	[ProtoMember(31)]
	public int tmpAttackState = -1;

	[ProtoMember(32)]
	public bool greatCannonUsed = false;

	[ProtoMember(33)]
	public int castleMultiplier = -1;

	[ProtoMember(34)]
	public int waveNumber = -1;

	[ProtoMember(35)]
	public bool[] waveTypeUsed = null;

	[ProtoMember(36)]
	public bool counterAssault = false;

	[ProtoMember(37)]
	public int targetVictoryPoints = 0;


	// Modular parts
	[ProtoMember(38)]
	public List<Card> fixedMachinesDeck = new List<Card>();
	[ProtoMember(39)]
	public List<Card> projectsDeck = new List<Card>();
	[ProtoMember(40)]
	public List<Card> expansionDeck = new List<Card>();

	/// <summary>
	/// Both properties return the live map's own objects rather than copies, so changes made
	/// through them alter liveMapData.
	/// </summary>
	public List<Region> regions { get { return liveMapData.regions; } }
	
	public AdjacencyMatrix adjacencyMatrix { get { return liveMapData.adjacencyMatrix; } }


}
