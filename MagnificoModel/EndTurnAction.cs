/*
 * Turn action with no fields; the type alone is the whole message.
 */
using ProtoBuf;
using System;



[Serializable, ProtoContract]
public class EndTurnAction : TurnAction {
}
