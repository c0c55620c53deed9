/*
 * Holds one turn's statistics in a class marked for both .NET serialization and protobuf-net.
 * Protobuf-net matches fields by tag number, not by declaration order, so the tags here (17,
 * 11–16, 20, 18, 19) must stay stable. Every list starts empty, so none is null after
 * construction.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

[System.Serializable]
[ProtoContractAttribute()]
public class TurnStatistics 
{
    //num of magnifico
    [ProtoMemberAttribute(17)]
    public System.Double magnifico;
    //activated cards
    [ProtoMemberAttribute(11)]
    public List<System.Double> activatedCards = new List<System.Double>();
    //towers built
    [ProtoMemberAttribute(12)]
    public List<System.Double> towersBuilt = new List<System.Double>();
    //castle built
    [ProtoMemberAttribute(13)]
    public List<System.Double> castleBuilt = new List<System.Double>();
    //airplanes built
    [ProtoMemberAttribute(14)]
    public List<System.Double> airplanesBuilt = new List<System.Double>();
    //tank
    [ProtoMemberAttribute(15)]
    public List<System.Double> tankBuilt = new List<System.Double>();
    //auction
    [ProtoMemberAttribute(16)]
    public List<System.Double> auctionBet = new List<System.Double>();
    //num of coins left
    [ProtoMemberAttribute(20)]
    public System.Double remainingCoins;

    /// <summary>
    /// Tag 18 is declared after tag 20, which has no effect on protobuf-net.
    /// </summary>
    [ProtoMemberAttribute(18)]
    public List<System.Double> attacksDone = new List<double>();

    /// <summary>
    /// Tag 19 follows the same pattern, as a list of doubles.
    /// </summary>
    [ProtoMemberAttribute(19)]
    public List<System.Double> invasionsDone = new List<double>();


}
