/*
 * Holds one player's coins, bid, victory points, cards, and per-turn counters and flags.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;

[Serializable, ProtoContract]
[ProtoInclude(1, typeof(Statistics))]
[ProtoInclude(2, typeof(ExpectedVictoryPoints))]
public class Player {
	[ProtoMember(11)]
	public string name;
	[ProtoMember(12)]
	public int coins;
	[ProtoMember(13)]
	public int bid;
	[ProtoMember(14)]
	public int victoryPoints;
	
	/// <summary>
	/// Statistics and expectedVictoryPoints are created for each player instance rather than shared
	/// between players.
	/// </summary>
	[ProtoMember(10)]
	public Statistics statistics = new Statistics();
	[ProtoMember(15)]
	public ExpectedVictoryPoints expectedVictoryPoints = new ExpectedVictoryPoints();
	[ProtoMember(16)]
	public List<Card> disabledCards = new List<Card>();
	/// <summary>
	/// Both card lists start empty.
	/// </summary>
	[ProtoMember(17)]
	public List<Card> enabledCards = new List<Card>();
	[ProtoMember(18)]
	public int numberOfAttacks;
	[ProtoMember(19)]
	public int numberOfMovements;
	[ProtoMember(20)]
	public bool castleBuiltInThisTurn;
	[ProtoMember(21)]
	public int movementState;
	[ProtoMember(22)]
	public bool motorizedTransportUsed;
	
}
