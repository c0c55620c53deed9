/*
 * Action that selects a card by its position.
 */
using System;
using ProtoBuf;

[Serializable, ProtoContract]
public class BidChoiceAction : MAction {
	[ProtoMember(1)]
	public int cardPosition;
}
