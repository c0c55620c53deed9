/*
 * Abstract base for turn actions that target one region, with subtypes told apart by ProtoInclude
 * tags 42, 62, 63 and 68.
 */
using ProtoBuf;
using System;

[Serializable, ProtoContract]
[ProtoInclude(62, typeof(BuildCastleAction))]
[ProtoInclude(63, typeof(DeployMachineAction))]
[ProtoInclude(68, typeof(UpgradeCastleAction))]
[ProtoInclude(42, typeof(ArmyAction))]
public abstract class RegionAction : TurnAction {
	[ProtoMember(1)]
	public int regionID;
}
