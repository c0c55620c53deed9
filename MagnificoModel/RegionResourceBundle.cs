/*
 * Pairs revenue and recruitment with a weight for a region.
 */
using ProtoBuf;
using System;

[Serializable, ProtoContract]
public class RegionResourceBundle : IEquatable<RegionResourceBundle> {
	[ProtoMember(10)]
	public int revenue;
	[ProtoMember(11)]
	public int recruitment;
	[ProtoMember(12)]
	public float weight;

	/// <summary>
	/// Compares only revenue and recruitment, so two bundles with different weights count as equal,
	/// and null is never equal.
	/// </summary>
	public bool Equals(RegionResourceBundle rrb) {
		if (rrb == null) {
			return false;
		}

		return revenue == rrb.revenue && recruitment == rrb.recruitment;
	}
}
