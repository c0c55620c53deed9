/*
 * Holds five per-category victory point counts, with indexed access, a reset and a sum.
 */
using ProtoBuf;
using System;


[Serializable, ProtoContract]
public class ExpectedVictoryPoints {
	[ProtoMember(10)]
	public int leonardoMagnifico;
	[ProtoMember(11)]
	public int leonardoWorkshop;
	[ProtoMember(12)]
	public int greatCourt;
	[ProtoMember(13)]
	public int imperialCrown;
	[ProtoMember(14)]
	public int perfectCities;
	
	/// <summary>
	/// Indices 0 to 4 map to the fields in declaration order, and any other index returns 0 instead
	/// of throwing, so Total equals this[0] through this[4] added together.
	/// </summary>
	public int this [int index] { get {
		switch (index) {
		case 0:
			return leonardoMagnifico;
		case 1:
			return leonardoWorkshop;
		case 2:
			return greatCourt;
		case 3:
			return imperialCrown;
		case 4:
			return perfectCities;
		}
		return 0;
	} }
	
	public void Reset() {
		leonardoMagnifico = 0;
		leonardoWorkshop = 0;
		greatCourt = 0;
		imperialCrown = 0;
		perfectCities = 0;
	}
	
	public int Total() {
		return leonardoMagnifico + leonardoWorkshop + greatCourt + imperialCrown + perfectCities;
	}
	
}
