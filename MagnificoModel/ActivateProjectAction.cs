/*
 * Turn action that carries only the position of the card to activate.
 */
using ProtoBuf;
using System;



[Serializable, ProtoContract]
public class ActivateProjectAction : TurnAction {
	[ProtoMember(1)]
	public int cardPosition;
}
