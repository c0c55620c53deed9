/*
 * Action holding a single integer offer.
 */
using ProtoBuf;
using System;

[Serializable, ProtoContract]
public class BidAction : MAction {
	[ProtoMember(1)]
	public int offer;
}
