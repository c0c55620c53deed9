/*
 * Abstract root of all action messages; each ProtoInclude tag identifies a subtype on the wire, so
 * tags must stay unique within this class and must never be reassigned.
 */
using ProtoBuf;
using System;

[Serializable, ProtoContract]
[ProtoInclude(40, typeof(TurnAction))]
[ProtoInclude(50, typeof(AutoDestructionAction))]
[ProtoInclude(54, typeof(AntiTankBombAction))]
[ProtoInclude(53, typeof(MissileAction))]
[ProtoInclude(55, typeof(GreatCannonAction))]
[ProtoInclude(51, typeof(BidAction))]
[ProtoInclude(52, typeof(BidChoiceAction))]
[ProtoInclude(57, typeof(PostParaAction))]
[ProtoInclude(56, typeof(ParaAction))]
[ProtoInclude(59, typeof(WaveConfigurationAction))]
[ProtoInclude(58, typeof(SelectBaseAction))]
public abstract class MAction {
}
