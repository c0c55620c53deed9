/*
 * Packages a game state, the player on duty, a profile ID and an AIConfig into one protobuf
 * message.
 */
using System;
using ProtoBuf;

[Serializable, ProtoContract]
[ProtoInclude(1, typeof(GameStateData))]
public class AsyncActionRequest {
	[ProtoMember(10)]
	public int profileId;

	[ProtoMember(11)]
	public int playerOnDuty;

	[ProtoMember(12)]
	public GameStateData gsd;

	[ProtoMember(13)]
	public AIConfig aiConfig;
}
