/*
 * Region action with no extra fields; it uses only the region ID inherited from RegionAction.
 */
using ProtoBuf;
using System;

[Serializable, ProtoContract]
public class BuildCastleAction : RegionAction {
}
