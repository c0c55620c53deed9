/*
 * Army action subtype with no fields of its own; it reuses ArmyAction's regions and unit counts.
 */
using ProtoBuf;
using System;

[Serializable, ProtoContract]
public class MovementAction : ArmyAction {
}
