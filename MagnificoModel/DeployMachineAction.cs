/*
 * Region action that names the machine to deploy by machineID.
 */
using ProtoBuf;
using System;

[Serializable, ProtoContract]
public class DeployMachineAction : RegionAction {
	[ProtoMember(1)]
	public int machineID;
}
