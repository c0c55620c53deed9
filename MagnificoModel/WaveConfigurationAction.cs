/*
 * An MAction carrying one integer, serialized as protobuf field 1.
 */
using System;
using ProtoBuf;

[System.Serializable]
[ProtoContractAttribute()]
public class WaveConfigurationAction : MAction
{
    [ProtoMemberAttribute(1)]
    public int type;
}
