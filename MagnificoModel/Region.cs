/*
 * Holds one region's owner, units, castle state and resource bundles, and lazily lists the regions
 * adjacent to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;

[Serializable, ProtoContract]
[ProtoInclude(1, typeof(RegionResourceBundle))]
public class Region {
	[ProtoMember(10)]
	public string name;
	[ProtoMember(11)]
	public int ownerID;
	[ProtoMember(12)]
	public int infantry;
	[ProtoMember(13)]
	public int airplane;
	[ProtoMember(14)]
	public int tank;
	[ProtoMember(15)]
	public int castleLevel;
	[ProtoMember(16)]
	public bool castleJustBuild;
	[ProtoMember(17)]
	public bool justConquered;
	[ProtoMember(18)]
	public bool castleJustUpgraded;
	[Obsolete]
	[ProtoMember(19)]
	public bool machineDeployed;
	[ProtoMember(20)]
	public RegionResourceBundle resourceBundle;
	[ProtoMember(21)]
	public int regionId;
	[ProtoMember(22)]
	public List<RegionResourceBundle> regionResourceBundles;
	[ProtoMember(23)]
	public int machineDeployedCount;

	/// <summary>
	/// Has no ProtoMember, so the protobuf contract leaves it out and a deserialized region starts
	/// with it null.
	/// </summary>
	Region[] cachedReachableRegions = null;


	public override string ToString() {
		return name;
	}

	/// <summary>
	/// Filters gsd.regions using the combined land-or-sea matrix at [other, this]; the first call's
	/// result is kept, so later calls return the same array whatever gsd is passed.
	/// </summary>
	public Region[] ReachableRegions(GameStateData gsd) {
	    if (cachedReachableRegions == null) {
	        cachedReachableRegions = gsd.regions
	            .Where(region => gsd.adjacencyMatrix[region.regionId, regionId])
	            .ToArray();
	    }
        return cachedReachableRegions;
	}
}
