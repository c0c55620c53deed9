/*
 * Action holding one flag telling whether to keep the attack.
 */
using ProtoBuf;
using System;

[Serializable, ProtoContract]
public class PostParaAction : MAction {
	[ProtoMember(1)]
	public bool keepAttack;
}
