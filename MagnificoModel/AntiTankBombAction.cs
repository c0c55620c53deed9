/*
 * Action carrying a unit count under tag 1 of its own subtype message.
 */
using ProtoBuf;
using System;

[Serializable, ProtoContract]
public class AntiTankBombAction : MAction {
	[ProtoMember(1)]
	public int numberOfUnits;
}
