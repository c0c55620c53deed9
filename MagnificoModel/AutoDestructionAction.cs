/*
 * Action holding two flags, one for airplanes and one for tanks, both false by default.
 */
using ProtoBuf;
using System;



[Serializable, ProtoContract]
public class AutoDestructionAction : MAction {
	[ProtoMember(1)]
	public bool airplaneAutoDestruction = false;
	[ProtoMember(2)]
	public bool tankAutoDestruction = false;
}
