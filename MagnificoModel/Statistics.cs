/*
 * Holds game statistics as plain public fields: running maxima, counters, thrown dice and tank
 * results, leadership round counts, and a list of TurnStatistics entries. Both the .NET serializer
 * attribute and protobuf-net contracts apply, so the type can be written either way.
 */
using System.Collections.Generic;
using ProtoBuf;

[System.Serializable]
[ProtoContract]
[ProtoInclude(1, typeof(TurnStatistics))]
public class Statistics
{
	[ProtoMember(10)]
	public int maxTerritories;
	[ProtoMember(11)]
	public int maxCastles;
	[ProtoMember(12)]
	public int maxPerfectCities;
	[ProtoMember(13)]
	public int maxActiveCards;
	[ProtoMember(14)]
	public int maxInfantryOnAnyRegion;
	[ProtoMember(15)]
	public int maxAirplanesOnAnyRegion;
	[ProtoMember(16)]
	public int maxTanksOnAnyRegion;
	[ProtoMember(17)]
	public List<DieResult> diceThrown = new List<DieResult>();
	[ProtoMember(18)]
	public List<int> tankResults = new List<int>();
	[ProtoMember(19)]
	public int landAttacks;
	[ProtoMember(20)]
	public int seaAttacks;

	[ProtoMember(21)]
	public int maxRevenue;
	[ProtoMember(22)]
	public float averageRevenue;
	[ProtoMember(23)]
	public int combatWon;
	[ProtoMember(24)]
	public int combatLost;

	[ProtoMember(25)]
	public int roundsLeaderInMagnifico;
	[ProtoMember(26)]
	public int roundsLeaderInLeonardoWorkshop;
	[ProtoMember(27)]
	public int roundsLeaderInGreatCourt;
	[ProtoMember(28)]
	public int roundsLeaderInImperialCrown;

	[ProtoMember(29)]
	public int consecutiveRoundsLeaderInMagnifico;
	[ProtoMember(30)]
	public int consecutiveRoundsLeaderInLeonardoWorkshop;
	[ProtoMember(31)]
	public int consecutiveRoundsLeaderInGreatCourt;
	[ProtoMember(32)]
	public int consecutiveRoundsLeaderInImperialCrown;
	
	[ProtoMember(33)]
	public int maxConsecutiveRoundsLeaderInMagnifico;
	[ProtoMember(34)]
	public int maxConsecutiveRoundsLeaderInLeonardoWorkshop;
	[ProtoMember(35)]
	public int maxConsecutiveRoundsLeaderInGreatCourt;
	[ProtoMember(36)]
	public int maxConsecutiveRoundsLeaderInImperialCrown;

	/// <summary>
	/// Each entry is a TurnStatistics, itself a Statistics subtype, so serialization nests the
	/// whole field set again per entry.
	/// </summary>
	[ProtoMember(37)]
	public List<TurnStatistics> turnStatistics = new List<TurnStatistics>();
}
