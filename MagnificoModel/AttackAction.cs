/*
 * Army action subtype with no fields of its own; its type alone marks the action.
 */
using ProtoBuf;
using System;


[Serializable, ProtoContract]
public class AttackAction : ArmyAction {
}
