/*
 * Marks a castle upgrade as a RegionAction that adds no fields.
 */
using System;
using ProtoBuf;

[System.Serializable]
[ProtoContractAttribute()]
public class UpgradeCastleAction : RegionAction
{

    public UpgradeCastleAction()
        : base()
    { }
}
