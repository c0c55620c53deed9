/*
 * Action holding whether the great cannon is used, false by default.
 */
using ProtoBuf;
using System;

[Serializable, ProtoContract]
public class GreatCannonAction : MAction {
	[ProtoMember(1)]
	public bool useGreatCannon = false;
}
