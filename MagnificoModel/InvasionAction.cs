/*
 * Army action subtype with no fields beyond those inherited from ArmyAction.
 */
using ProtoBuf;
using System;

[Serializable, ProtoContract]
public class InvasionAction : ArmyAction {

}
