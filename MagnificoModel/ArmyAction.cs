/*
 * Abstract base that adds a second region ID and infantry, airplane and tank counts to
 * RegionAction, with attack, invasion and movement subtypes.
 */
using ProtoBuf;
using System;

[Serializable, ProtoContract]
[ProtoInclude(65, typeof(InvasionAction))]
[ProtoInclude(66, typeof(MovementAction))]
[ProtoInclude(61, typeof(AttackAction))]
public abstract class ArmyAction : RegionAction {

	[ProtoMember(1)]
	public int regionID2;
	[ProtoMember(2)]
	public int infantry;
	[ProtoMember(3)]
	public int airplane;
	[ProtoMember(4)]
	public int tank;
}
