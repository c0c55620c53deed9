/*
 * Action carrying a number of units for a missile.
 */
using ProtoBuf;
using System;

[Serializable, ProtoContract]
public class MissileAction : MAction {
	[ProtoMember(1)]
	public int numberOfUnits;
}
