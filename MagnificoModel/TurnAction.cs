/*
 * Abstract protobuf base for turn actions; tags 41, 64 and 67 select the concrete subtype during
 * deserialization.
 */
using System;
using ProtoBuf;

[System.Serializable]
[ProtoContract]
[ProtoInclude( 41, typeof( RegionAction ) )]
[ProtoInclude( 64, typeof( EndTurnAction ) )]
[ProtoInclude( 67, typeof( ActivateProjectAction ) )]
public abstract class TurnAction : MAction
{
    protected TurnAction()
    {
    }
}
