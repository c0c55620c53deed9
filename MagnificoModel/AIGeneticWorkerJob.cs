/*
 * Bundles a list of AIConfig entries with the game setup, a generation number and tournament
 * identifiers into one protobuf message.
 */
using ProtoBuf;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable, ProtoContract]
public class AIGeneticWorkerJob {
	[ProtoMember(1)]
	public string jobGuid;
	[ProtoMember(2)]
	public GameStateInitializer gameStateInitializer;
	[ProtoMember(3)]
	public IList<AIConfig> aiconfigs;
	[ProtoMember(4)]
	public int generation;
	[ProtoMember(5)]
	public int tournamentType = 0;
    [ProtoMember(6)]
    public string tournamentGuid;
}
