/*
 * Action holding a single flag, false by default.
 */
using ProtoBuf;
using System;

[Serializable, ProtoContract]
public class ParaAction : MAction {
	[ProtoMember(1)]
	public bool usePara = false;
}
