/*
 * Action naming the region chosen as a player's base.
 */
using ProtoBuf;
using System;

[Serializable, ProtoContract]
public class SelectBaseAction : MAction {
	[ProtoMember(1)]
	public int selectedRegionID;
}
