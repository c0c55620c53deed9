/*
 * Holds one map's layout and setup values as a data class that both .NET binary serialization and
 * protobuf-net can save, with each protobuf field identified by its fixed member number.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;


[Serializable]
[ProtoContract]
[ProtoInclude(1, typeof(Region))]
[ProtoInclude(1, typeof(RegionResourceBundle))]
public class MapData {
    [ProtoMember(10)]
    public AdjacencyMatrix adjacencyMatrix;
    [ProtoMember(11)]
    public List<Region> regions;
    [ProtoMember(12)]
    public RegionResourceBundle startRegionResourceBundle;
    [ProtoMember(13)]
    public List<RegionResourceBundle> regionResourceBundles;
    [ProtoMember(14)]
    public int availableCastles;

    /// <summary>
    /// Still serialized as tags 15 and 16, so reusing those numbers for new fields would misread
    /// stored maps.
    /// </summary>
    [ProtoMember(15)]
    [Obsolete]
    public Card[] fixedMachines;
    [ProtoMember(16)]
    [Obsolete]
    public List<Card> projectsDeck;
    [ProtoMember(17)]
    public int[] targetVictoryPointChoices;
    [ProtoMember(18)]
    public string name;
}
