/*
 * Converts Region, RegionResourceBundle, Card and Player objects to and from the protobuf wire
 * format through paired Write and Read overloads on a TypeModel. Each Write emits an object's
 * fields in ascending field-number order, starting at 10. For nested objects and list elements it
 * calls the matching Write overload, wrapping each result in a length-delimited sub-item. Each
 * Read loops over field headers in whatever order they arrive, creates its target on the first
 * field, registers it with the reader, and merges nested objects and lists into instances the
 * target already holds. Region nests RegionResourceBundle, and Player nests Card lists alongside
 * Statistics and ExpectedVictoryPoints, so every field number used by a Write must match the one
 * its Read expects.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class MagnificoSerializer : TypeModel
{
	/// <summary>
	/// Writes only a Region's body, fields 10 to 23. When a Region is nested, the calling Write has
	/// already emitted the header and opened the sub-item. Strings and nested objects are skipped
	/// when null, while every number and flag is written even when it is zero or false.
	/// </summary>
	private static void Write(global::Region obj, ProtoWriter writer)
	{
		// Only the exact Region type is accepted and a subclass goes to ThrowUnexpectedSubtype.
		// This method writes only Region's own fields, and Read constructs a plain Region, so
		// subclass data could not round-trip.
		if (obj.GetType() != typeof(global::Region))
		{
			ThrowUnexpectedSubtype(typeof(global::Region), obj.GetType());
		}
		// WireType.String is the length-delimited wire type, so the name travels as its UTF-8
		// bytes preceded by their length.
		string name = obj.name;
		// A null name writes nothing, so Read leaves whatever name the new or existing Region
		// already holds.
		if (name != null)
		{
			ProtoWriter.WriteFieldHeader(10, WireType.String, writer);
			ProtoWriter.WriteString(name, writer);
		}
		int ownerID = obj.ownerID;
		// Ints use a plain varint: values 0 to 127 take one byte, while a negative value such as
		// -1 is sign-extended to ten bytes.
		ProtoWriter.WriteFieldHeader(11, WireType.Variant, writer);
		ProtoWriter.WriteInt32(ownerID, writer);
		int infantry = obj.infantry;
		ProtoWriter.WriteFieldHeader(12, WireType.Variant, writer);
		ProtoWriter.WriteInt32(infantry, writer);
		int airplane = obj.airplane;
		ProtoWriter.WriteFieldHeader(13, WireType.Variant, writer);
		ProtoWriter.WriteInt32(airplane, writer);
		int tank = obj.tank;
		ProtoWriter.WriteFieldHeader(14, WireType.Variant, writer);
		ProtoWriter.WriteInt32(tank, writer);
		int castleLevel = obj.castleLevel;
		ProtoWriter.WriteFieldHeader(15, WireType.Variant, writer);
		ProtoWriter.WriteInt32(castleLevel, writer);
		bool castleJustBuild = obj.castleJustBuild;
		// Booleans travel as varints 0 or 1, each under its own header.
		ProtoWriter.WriteFieldHeader(16, WireType.Variant, writer);
		ProtoWriter.WriteBoolean(castleJustBuild, writer);
		bool justConquered = obj.justConquered;
		ProtoWriter.WriteFieldHeader(17, WireType.Variant, writer);
		ProtoWriter.WriteBoolean(justConquered, writer);
		bool castleJustUpgraded = obj.castleJustUpgraded;
		ProtoWriter.WriteFieldHeader(18, WireType.Variant, writer);
		ProtoWriter.WriteBoolean(castleJustUpgraded, writer);
		bool machineDeployed = obj.machineDeployed;
		ProtoWriter.WriteFieldHeader(19, WireType.Variant, writer);
		ProtoWriter.WriteBoolean(machineDeployed, writer);
		global::RegionResourceBundle regionResourceBundle = obj.resourceBundle;
		// StartSubItem and EndSubItem bracket the bundle's body so the writer can emit it as one
		// length-delimited field 20. The token must go back to EndSubItem on the same writer, and
		// the three calls must stay in this order.
		if (regionResourceBundle != null)
		{
			ProtoWriter.WriteFieldHeader(20, WireType.String, writer);
			SubItemToken token = ProtoWriter.StartSubItem(regionResourceBundle, writer);
			Write(regionResourceBundle, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		int regionId = obj.regionId;
		ProtoWriter.WriteFieldHeader(21, WireType.Variant, writer);
		ProtoWriter.WriteInt32(regionId, writer);
		List<global::RegionResourceBundle> list = obj.regionResourceBundles;
		// Each element gets its own field-22 header, making this a repeated field rather than a
		// packed one. A null list and an empty list both write nothing, so Read cannot tell them
		// apart.
		if (list != null)
		{
			List<global::RegionResourceBundle> list2 = list;
			foreach (global::RegionResourceBundle item in list2)
			{
				ProtoWriter.WriteFieldHeader(22, WireType.String, writer);
				SubItemToken token2 = ProtoWriter.StartSubItem(item, writer);
				Write(item, writer);
				ProtoWriter.EndSubItem(token2, writer);
			}
		}
		int machineDeployedCount = obj.machineDeployedCount;
		ProtoWriter.WriteFieldHeader(23, WireType.Variant, writer);
		ProtoWriter.WriteInt32(machineDeployedCount, writer);
	}

	/// <summary>
	/// Reads Region fields until ReadFieldHeader returns zero or less, which marks the end of the
	/// current sub-item or stream. obj may be an existing Region to merge into: fields that appear
	/// overwrite its values, and absent fields leave them untouched.
	/// </summary>
	private static global::Region Read(global::Region obj, ProtoReader reader)
	{
		int fieldNumber;
		while ((fieldNumber = reader.ReadFieldHeader()) > 0)
		{
			if (fieldNumber == 10)
			{
				// The target is created lazily on the first field and handed to NoteObject so the
				// reader knows which instance is under construction. Every branch repeats this
				// check because fields can arrive in any order.
				if (obj == null)
				{
					global::Region region = obj = new global::Region();
					ProtoReader.NoteObject(region, reader);
				}
				string text = reader.ReadString();
				if (text != null)
				{
					obj.name = text;
				}
				continue;
			}
			if (fieldNumber == 11)
			{
				if (obj == null)
				{
					global::Region region = obj = new global::Region();
					ProtoReader.NoteObject(region, reader);
				}
				int intValue = reader.ReadInt32();
				obj.ownerID = intValue;
				continue;
			}
			if (fieldNumber == 12)
			{
				if (obj == null)
				{
					global::Region region = obj = new global::Region();
					ProtoReader.NoteObject(region, reader);
				}
				int intValue = reader.ReadInt32();
				obj.infantry = intValue;
				continue;
			}
			if (fieldNumber == 13)
			{
				if (obj == null)
				{
					global::Region region = obj = new global::Region();
					ProtoReader.NoteObject(region, reader);
				}
				int intValue = reader.ReadInt32();
				obj.airplane = intValue;
				continue;
			}
			if (fieldNumber == 14)
			{
				if (obj == null)
				{
					global::Region region = obj = new global::Region();
					ProtoReader.NoteObject(region, reader);
				}
				int intValue = reader.ReadInt32();
				obj.tank = intValue;
				continue;
			}
			if (fieldNumber == 15)
			{
				if (obj == null)
				{
					global::Region region = obj = new global::Region();
					ProtoReader.NoteObject(region, reader);
				}
				int intValue = reader.ReadInt32();
				obj.castleLevel = intValue;
				continue;
			}
			if (fieldNumber == 16)
			{
				if (obj == null)
				{
					global::Region region = obj = new global::Region();
					ProtoReader.NoteObject(region, reader);
				}
				bool boolValue = reader.ReadBoolean();
				obj.castleJustBuild = boolValue;
				continue;
			}
			if (fieldNumber == 17)
			{
				if (obj == null)
				{
					global::Region region = obj = new global::Region();
					ProtoReader.NoteObject(region, reader);
				}
				bool boolValue = reader.ReadBoolean();
				obj.justConquered = boolValue;
				continue;
			}
			if (fieldNumber == 18)
			{
				if (obj == null)
				{
					global::Region region = obj = new global::Region();
					ProtoReader.NoteObject(region, reader);
				}
				bool boolValue = reader.ReadBoolean();
				obj.castleJustUpgraded = boolValue;
				continue;
			}
			if (fieldNumber == 19)
			{
				if (obj == null)
				{
					global::Region region = obj = new global::Region();
					ProtoReader.NoteObject(region, reader);
				}
				bool boolValue = reader.ReadBoolean();
				obj.machineDeployed = boolValue;
				continue;
			}
			if (fieldNumber == 20)
			{
				if (obj == null)
				{
					global::Region region = obj = new global::Region();
					ProtoReader.NoteObject(region, reader);
				}
				// Passing the current resourceBundle lets the nested Read merge into it. If the
				// property is null, the nested Read creates a fresh bundle instead.
				SubItemToken token = ProtoReader.StartSubItem(reader);
				global::RegionResourceBundle regionResourceBundle = Read(obj.resourceBundle, reader);
				ProtoReader.EndSubItem(token, reader);
				global::RegionResourceBundle regionResourceBundle2 = regionResourceBundle;
				// The bundle Read ends by creating an instance when none exists, so this result is
				// non-null and is always stored.
				if (regionResourceBundle2 != null)
				{
					obj.resourceBundle = regionResourceBundle2;
				}
				continue;
			}
			if (fieldNumber == 21)
			{
				if (obj == null)
				{
					global::Region region = obj = new global::Region();
					ProtoReader.NoteObject(region, reader);
				}
				int intValue = reader.ReadInt32();
				obj.regionId = intValue;
				continue;
			}
			if (fieldNumber == 22)
			{
				if (obj == null)
				{
					global::Region region = obj = new global::Region();
					ProtoReader.NoteObject(region, reader);
				}
				// An existing list is kept and appended to, so reading into a Region that already
				// holds bundles keeps them. list2 remembers the original reference so the code can
				// later decide whether the property must be set.
				List<global::RegionResourceBundle> list = obj.regionResourceBundles;
				List<global::RegionResourceBundle> list2 = list;
				if (list == null)
				{
					list = new List<global::RegionResourceBundle>();
				}
				// Consecutive entries with the same field number are consumed together, because
				// TryReadFieldHeader advances only when the next header is also 22. For example,
				// three field-22 entries in a row add three bundles in one pass. If another field
				// sits between two entries, this branch runs again and appends to the list already
				// stored on obj.
				int intValue = reader.FieldNumber;
				do
				{
					List<global::RegionResourceBundle> list3 = list;
					SubItemToken token2 = ProtoReader.StartSubItem(reader);
					// Each element starts from null, so it becomes a fresh bundle rather than a
					// merge into an existing one.
					global::RegionResourceBundle item = Read((global::RegionResourceBundle)null, reader);
					ProtoReader.EndSubItem(token2, reader);
					list3.Add(item);
				}
				while (reader.TryReadFieldHeader(intValue));
				// The property is set only when a new list was created. A null property plus two
				// entries yields a new two-item list that is assigned here. An existing one-item
				// list instead grows to three in place, with no assignment.
				list2 = ((list2 != list) ? list : null);
				if (list2 != null)
				{
					obj.regionResourceBundles = list2;
				}
				continue;
			}
			if (fieldNumber == 23)
			{
				if (obj == null)
				{
					global::Region region = obj = new global::Region();
					ProtoReader.NoteObject(region, reader);
				}
				int intValue = reader.ReadInt32();
				obj.machineDeployedCount = intValue;
				continue;
			}
			// Unknown field numbers are skipped, but the Region is created first so a message
			// holding only unrecognized fields still yields an instance.
			if (obj == null)
			{
				global::Region region = obj = new global::Region();
				ProtoReader.NoteObject(region, reader);
			}
			reader.SkipField();
		}
		// A message with no fields at all still produces a default Region rather than null.
		if (obj == null)
		{
			global::Region region = obj = new global::Region();
			ProtoReader.NoteObject(region, reader);
		}
		return obj;
	}

	/// <summary>
	/// Writes the bundle's three fields unconditionally, since none of them can be null, so every
	/// bundle carries fields 10, 11 and 12.
	/// </summary>
	private static void Write(global::RegionResourceBundle obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(global::RegionResourceBundle))
		{
			ThrowUnexpectedSubtype(typeof(global::RegionResourceBundle), obj.GetType());
		}
		int revenue = obj.revenue;
		ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
		ProtoWriter.WriteInt32(revenue, writer);
		int recruitment = obj.recruitment;
		ProtoWriter.WriteFieldHeader(11, WireType.Variant, writer);
		ProtoWriter.WriteInt32(recruitment, writer);
		float weight = obj.weight;
		// weight is written as Fixed32, which is always four bytes, so Read must use ReadSingle
		// for field 12.
		ProtoWriter.WriteFieldHeader(12, WireType.Fixed32, writer);
		ProtoWriter.WriteSingle(weight, writer);
	}

	/// <summary>
	/// Follows the same lazy-create, merge and skip pattern as the Region reader, but has no nested
	/// data. A bundle with no fields reads back as a default instance.
	/// </summary>
	private static global::RegionResourceBundle Read(global::RegionResourceBundle obj, ProtoReader reader)
	{
		int fieldNumber;
		while ((fieldNumber = reader.ReadFieldHeader()) > 0)
		{
			if (fieldNumber == 10)
			{
				if (obj == null)
				{
					global::RegionResourceBundle regionResourceBundle = obj = new global::RegionResourceBundle();
					ProtoReader.NoteObject(regionResourceBundle, reader);
				}
				int intValue = reader.ReadInt32();
				obj.revenue = intValue;
				continue;
			}
			if (fieldNumber == 11)
			{
				if (obj == null)
				{
					global::RegionResourceBundle regionResourceBundle = obj = new global::RegionResourceBundle();
					ProtoReader.NoteObject(regionResourceBundle, reader);
				}
				int intValue = reader.ReadInt32();
				obj.recruitment = intValue;
				continue;
			}
			if (fieldNumber == 12)
			{
				if (obj == null)
				{
					global::RegionResourceBundle regionResourceBundle = obj = new global::RegionResourceBundle();
					ProtoReader.NoteObject(regionResourceBundle, reader);
				}
				float floatValue = reader.ReadSingle();
				obj.weight = floatValue;
				continue;
			}
			if (obj == null)
			{
				global::RegionResourceBundle regionResourceBundle = obj = new global::RegionResourceBundle();
				ProtoReader.NoteObject(regionResourceBundle, reader);
			}
			// Unknown fields in a bundle are skipped, so data carrying extra bundle fields still
			// loads.
			reader.SkipField();
		}
		if (obj == null)
		{
			global::RegionResourceBundle regionResourceBundle = obj = new global::RegionResourceBundle();
			ProtoReader.NoteObject(regionResourceBundle, reader);
		}
		return obj;
	}

	/// <summary>
	/// Writes a Card's type followed by five numeric stats, fields 11 to 16. The type is translated
	/// through an explicit switch rather than cast to an int.
	/// </summary>
	private static void Write(global::Card obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(global::Card))
		{
			ThrowUnexpectedSubtype(typeof(global::Card), obj.GetType());
		}
		global::CardType type = obj.type;
		ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
		// The switch gives each CardType a fixed wire number, independent of the enum's underlying
		// values; for example, BRIDGE is always 23. Reordering the enum therefore leaves stored
		// data readable, as long as this table and the one in Read still agree.
		switch (type)
		{
		case global::CardType.AIRPLANE:
			ProtoWriter.WriteInt32(0, writer);
			break;
		case global::CardType.TANK:
			ProtoWriter.WriteInt32(1, writer);
			break;
		case global::CardType.GYROSCOPE:
			ProtoWriter.WriteInt32(2, writer);
			break;
		case global::CardType.ANTI_TANK_BOMB:
			ProtoWriter.WriteInt32(3, writer);
			break;
		case global::CardType.PARATROOPER:
			ProtoWriter.WriteInt32(4, writer);
			break;
		case global::CardType.ANTI_AIRCRAFT_CULVERIN:
			ProtoWriter.WriteInt32(5, writer);
			break;
		case global::CardType.MECHANICAL_TRANSMISSION_GEAR:
			ProtoWriter.WriteInt32(6, writer);
			break;
		case global::CardType.CANNON_LIGHTER:
			ProtoWriter.WriteInt32(7, writer);
			break;
		case global::CardType.MULTI_CANNON:
			ProtoWriter.WriteInt32(8, writer);
			break;
		case global::CardType.AUTOMATON:
			ProtoWriter.WriteInt32(9, writer);
			break;
		case global::CardType.MULTI_GUN:
			ProtoWriter.WriteInt32(10, writer);
			break;
		case global::CardType.BATTLE_WAGON:
			ProtoWriter.WriteInt32(11, writer);
			break;
		case global::CardType.BOMBARD:
			ProtoWriter.WriteInt32(12, writer);
			break;
		case global::CardType.GREAT_CANNON:
			ProtoWriter.WriteInt32(13, writer);
			break;
		case global::CardType.SUBMARINE:
			ProtoWriter.WriteInt32(14, writer);
			break;
		case global::CardType.ARMORED_SHIP:
			ProtoWriter.WriteInt32(15, writer);
			break;
		case global::CardType.MISSILE:
			ProtoWriter.WriteInt32(16, writer);
			break;
		case global::CardType.WORK_OF_ART:
			ProtoWriter.WriteInt32(17, writer);
			break;
		case global::CardType.MAGNIFICO:
			ProtoWriter.WriteInt32(18, writer);
			break;
		case global::CardType.INFANTRY:
			ProtoWriter.WriteInt32(19, writer);
			break;
		case global::CardType.EMPTY:
			ProtoWriter.WriteInt32(20, writer);
			break;
		case global::CardType.MASTER_CONSTRUCTOR:
			ProtoWriter.WriteInt32(21, writer);
			break;
		case global::CardType.MOTORIZED_TRANSPORT:
			ProtoWriter.WriteInt32(22, writer);
			break;
		case global::CardType.BRIDGE:
			ProtoWriter.WriteInt32(23, writer);
			break;
		// A CardType outside the table, such as a value cast from an arbitrary int, goes to
		// ThrowEnumException instead of being written as a number.
		default:
			ProtoWriter.ThrowEnumException(writer, type);
			break;
		}
		int activationCost = obj.activationCost;
		ProtoWriter.WriteFieldHeader(11, WireType.Variant, writer);
		ProtoWriter.WriteInt32(activationCost, writer);
		int upgradeSlots = obj.upgradeSlots;
		ProtoWriter.WriteFieldHeader(12, WireType.Variant, writer);
		ProtoWriter.WriteInt32(upgradeSlots, writer);
		int dice = obj.dice;
		ProtoWriter.WriteFieldHeader(13, WireType.Variant, writer);
		ProtoWriter.WriteInt32(dice, writer);
		int hits = obj.hits;
		ProtoWriter.WriteFieldHeader(14, WireType.Variant, writer);
		ProtoWriter.WriteInt32(hits, writer);
		int income = obj.income;
		ProtoWriter.WriteFieldHeader(15, WireType.Variant, writer);
		ProtoWriter.WriteInt32(income, writer);
		int victoryPoints = obj.victoryPoints;
		ProtoWriter.WriteFieldHeader(16, WireType.Variant, writer);
		ProtoWriter.WriteInt32(victoryPoints, writer);
	}

	private static global::Card Read(global::Card obj, ProtoReader reader)
	{
		// type lives outside the field loop and is copied into obj.type only when field 10
		// arrives. A Card read without field 10 keeps whatever type it was constructed or merged
		// with.
		global::CardType type = default(global::CardType);
		int fieldNumber;
		while ((fieldNumber = reader.ReadFieldHeader()) > 0)
		{
			if (fieldNumber == 10)
			{
				if (obj == null)
				{
					global::Card card = obj = new global::Card();
					ProtoReader.NoteObject(card, reader);
				}
				// The stored number is read as a plain Int32 and only then mapped to a CardType.
				int intValue = reader.ReadInt32();
				// Inverse of the write switch: for example a stored 18 becomes MAGNIFICO.
				switch (intValue)
				{
				case 0:
					type = global::CardType.AIRPLANE;
					break;
				case 1:
					type = global::CardType.TANK;
					break;
				case 2:
					type = global::CardType.GYROSCOPE;
					break;
				case 3:
					type = global::CardType.ANTI_TANK_BOMB;
					break;
				case 4:
					type = global::CardType.PARATROOPER;
					break;
				case 5:
					type = global::CardType.ANTI_AIRCRAFT_CULVERIN;
					break;
				case 6:
					type = global::CardType.MECHANICAL_TRANSMISSION_GEAR;
					break;
				case 7:
					type = global::CardType.CANNON_LIGHTER;
					break;
				case 8:
					type = global::CardType.MULTI_CANNON;
					break;
				case 9:
					type = global::CardType.AUTOMATON;
					break;
				case 10:
					type = global::CardType.MULTI_GUN;
					break;
				case 11:
					type = global::CardType.BATTLE_WAGON;
					break;
				case 12:
					type = global::CardType.BOMBARD;
					break;
				case 13:
					type = global::CardType.GREAT_CANNON;
					break;
				case 14:
					type = global::CardType.SUBMARINE;
					break;
				case 15:
					type = global::CardType.ARMORED_SHIP;
					break;
				case 16:
					type = global::CardType.MISSILE;
					break;
				case 17:
					type = global::CardType.WORK_OF_ART;
					break;
				case 18:
					type = global::CardType.MAGNIFICO;
					break;
				case 19:
					type = global::CardType.INFANTRY;
					break;
				case 20:
					type = global::CardType.EMPTY;
					break;
				case 21:
					type = global::CardType.MASTER_CONSTRUCTOR;
					break;
				case 22:
					type = global::CardType.MOTORIZED_TRANSPORT;
					break;
				case 23:
					type = global::CardType.BRIDGE;
					break;
				// Wire values outside 0 to 23 go to ThrowEnumException rather than being matched
				// to any CardType.
				default:
					reader.ThrowEnumException(typeof(global::CardType), intValue);
					break;
				}
				obj.type = type;
				continue;
			}
			if (fieldNumber == 11)
			{
				if (obj == null)
				{
					global::Card card = obj = new global::Card();
					ProtoReader.NoteObject(card, reader);
				}
				int intValue = reader.ReadInt32();
				obj.activationCost = intValue;
				continue;
			}
			if (fieldNumber == 12)
			{
				if (obj == null)
				{
					global::Card card = obj = new global::Card();
					ProtoReader.NoteObject(card, reader);
				}
				int intValue = reader.ReadInt32();
				obj.upgradeSlots = intValue;
				continue;
			}
			if (fieldNumber == 13)
			{
				if (obj == null)
				{
					global::Card card = obj = new global::Card();
					ProtoReader.NoteObject(card, reader);
				}
				int intValue = reader.ReadInt32();
				obj.dice = intValue;
				continue;
			}
			if (fieldNumber == 14)
			{
				if (obj == null)
				{
					global::Card card = obj = new global::Card();
					ProtoReader.NoteObject(card, reader);
				}
				int intValue = reader.ReadInt32();
				obj.hits = intValue;
				continue;
			}
			if (fieldNumber == 15)
			{
				if (obj == null)
				{
					global::Card card = obj = new global::Card();
					ProtoReader.NoteObject(card, reader);
				}
				int intValue = reader.ReadInt32();
				obj.income = intValue;
				continue;
			}
			if (fieldNumber == 16)
			{
				if (obj == null)
				{
					global::Card card = obj = new global::Card();
					ProtoReader.NoteObject(card, reader);
				}
				int intValue = reader.ReadInt32();
				obj.victoryPoints = intValue;
				continue;
			}
			if (obj == null)
			{
				global::Card card = obj = new global::Card();
				ProtoReader.NoteObject(card, reader);
			}
			// Unknown Card fields are skipped after the Card exists, as in the other readers.
			reader.SkipField();
		}
		if (obj == null)
		{
			global::Card card = obj = new global::Card();
			ProtoReader.NoteObject(card, reader);
		}
		return obj;
	}

	/// <summary>
	/// Writes a Player: statistics, name and expectedVictoryPoints only when non-null, both card
	/// lists element by element, and every counter and flag unconditionally.
	/// </summary>
	private static void Write(global::Player obj, ProtoWriter writer)
	{
		if (obj.GetType() != typeof(global::Player))
		{
			ThrowUnexpectedSubtype(typeof(global::Player), obj.GetType());
		}
		global::Statistics statistics = obj.statistics;
		if (statistics != null)
		{
			ProtoWriter.WriteFieldHeader(10, WireType.String, writer);
			SubItemToken token = ProtoWriter.StartSubItem(statistics, writer);
			// The Statistics overload of Write is chosen by static type and runs inside its own
			// sub-item, just as the bundle does for Region.
			Write(statistics, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		string name = obj.name;
		if (name != null)
		{
			ProtoWriter.WriteFieldHeader(11, WireType.String, writer);
			ProtoWriter.WriteString(name, writer);
		}
		int coins = obj.coins;
		ProtoWriter.WriteFieldHeader(12, WireType.Variant, writer);
		ProtoWriter.WriteInt32(coins, writer);
		int bid = obj.bid;
		ProtoWriter.WriteFieldHeader(13, WireType.Variant, writer);
		ProtoWriter.WriteInt32(bid, writer);
		int victoryPoints = obj.victoryPoints;
		ProtoWriter.WriteFieldHeader(14, WireType.Variant, writer);
		ProtoWriter.WriteInt32(victoryPoints, writer);
		global::ExpectedVictoryPoints expectedVictoryPoints = obj.expectedVictoryPoints;
		if (expectedVictoryPoints != null)
		{
			ProtoWriter.WriteFieldHeader(15, WireType.String, writer);
			SubItemToken token2 = ProtoWriter.StartSubItem(expectedVictoryPoints, writer);
			Write(expectedVictoryPoints, writer);
			ProtoWriter.EndSubItem(token2, writer);
		}
		// disabledCards (field 16) and enabledCards (field 17) are separate repeated fields. Which
		// list a Card belongs to is carried by the field number, not by anything inside the Card.
		List<global::Card> list = obj.disabledCards;
		if (list != null)
		{
			List<global::Card> list2 = list;
			foreach (global::Card item in list2)
			{
				ProtoWriter.WriteFieldHeader(16, WireType.String, writer);
				SubItemToken token3 = ProtoWriter.StartSubItem(item, writer);
				Write(item, writer);
				ProtoWriter.EndSubItem(token3, writer);
			}
		}
		List<global::Card> list3 = obj.enabledCards;
		if (list3 != null)
		{
			List<global::Card> list4 = list3;
			foreach (global::Card item2 in list4)
			{
				ProtoWriter.WriteFieldHeader(17, WireType.String, writer);
				SubItemToken token4 = ProtoWriter.StartSubItem(item2, writer);
				Write(item2, writer);
				ProtoWriter.EndSubItem(token4, writer);
			}
		}
		// The turn counters and flags come after the lists only in write order; Read matches
		// fields by number, not position.
		int numberOfAttacks = obj.numberOfAttacks;
		ProtoWriter.WriteFieldHeader(18, WireType.Variant, writer);
		ProtoWriter.WriteInt32(numberOfAttacks, writer);
		int numberOfMovements = obj.numberOfMovements;
		ProtoWriter.WriteFieldHeader(19, WireType.Variant, writer);
		ProtoWriter.WriteInt32(numberOfMovements, writer);
		bool castleBuiltInThisTurn = obj.castleBuiltInThisTurn;
		ProtoWriter.WriteFieldHeader(20, WireType.Variant, writer);
		ProtoWriter.WriteBoolean(castleBuiltInThisTurn, writer);
		int movementState = obj.movementState;
		ProtoWriter.WriteFieldHeader(21, WireType.Variant, writer);
		ProtoWriter.WriteInt32(movementState, writer);
		bool motorizedTransportUsed = obj.motorizedTransportUsed;
		ProtoWriter.WriteFieldHeader(22, WireType.Variant, writer);
		ProtoWriter.WriteBoolean(motorizedTransportUsed, writer);
	}

	/// <summary>
	/// Fields may arrive in any order. Nested statistics and expected points merge into the
	/// instances already on the Player, and both card lists append to any lists already present.
	/// </summary>
	private static global::Player Read(global::Player obj, ProtoReader reader)
	{
		int fieldNumber;
		while ((fieldNumber = reader.ReadFieldHeader()) > 0)
		{
			if (fieldNumber == 10)
			{
				if (obj == null)
				{
					global::Player player = obj = new global::Player();
					ProtoReader.NoteObject(player, reader);
				}
				SubItemToken token = ProtoReader.StartSubItem(reader);
				// obj.statistics is passed in, so its fields merge into the existing instance
				// instead of replacing it.
				global::Statistics statistics = Read(obj.statistics, reader);
				ProtoReader.EndSubItem(token, reader);
				global::Statistics statistics2 = statistics;
				if (statistics2 != null)
				{
					obj.statistics = statistics2;
				}
				continue;
			}
			if (fieldNumber == 11)
			{
				if (obj == null)
				{
					global::Player player = obj = new global::Player();
					ProtoReader.NoteObject(player, reader);
				}
				string text = reader.ReadString();
				if (text != null)
				{
					obj.name = text;
				}
				continue;
			}
			if (fieldNumber == 12)
			{
				if (obj == null)
				{
					global::Player player = obj = new global::Player();
					ProtoReader.NoteObject(player, reader);
				}
				int intValue = reader.ReadInt32();
				obj.coins = intValue;
				continue;
			}
			if (fieldNumber == 13)
			{
				if (obj == null)
				{
					global::Player player = obj = new global::Player();
					ProtoReader.NoteObject(player, reader);
				}
				int intValue = reader.ReadInt32();
				obj.bid = intValue;
				continue;
			}
			if (fieldNumber == 14)
			{
				if (obj == null)
				{
					global::Player player = obj = new global::Player();
					ProtoReader.NoteObject(player, reader);
				}
				int intValue = reader.ReadInt32();
				obj.victoryPoints = intValue;
				continue;
			}
			if (fieldNumber == 15)
			{
				if (obj == null)
				{
					global::Player player = obj = new global::Player();
					ProtoReader.NoteObject(player, reader);
				}
				SubItemToken token = ProtoReader.StartSubItem(reader);
				// The same merge applies to expectedVictoryPoints: the existing instance, if any,
				// receives the incoming fields.
				global::ExpectedVictoryPoints expectedVictoryPoints = Read(obj.expectedVictoryPoints, reader);
				ProtoReader.EndSubItem(token, reader);
				global::ExpectedVictoryPoints expectedVictoryPoints2 = expectedVictoryPoints;
				if (expectedVictoryPoints2 != null)
				{
					obj.expectedVictoryPoints = expectedVictoryPoints2;
				}
				continue;
			}
			if (fieldNumber == 16)
			{
				if (obj == null)
				{
					global::Player player = obj = new global::Player();
					ProtoReader.NoteObject(player, reader);
				}
				// Uses the same append-and-assign-only-if-new logic as Region's bundle list, so a
				// run of consecutive field-16 entries is read in one pass.
				List<global::Card> list = obj.disabledCards;
				List<global::Card> list2 = list;
				if (list == null)
				{
					list = new List<global::Card>();
				}
				int intValue = reader.FieldNumber;
				do
				{
					List<global::Card> list3 = list;
					SubItemToken token2 = ProtoReader.StartSubItem(reader);
					// Cards inside a list are always read starting from null, so each entry
					// becomes its own new Card.
					global::Card item = Read((global::Card)null, reader);
					ProtoReader.EndSubItem(token2, reader);
					list3.Add(item);
				}
				while (reader.TryReadFieldHeader(intValue));
				list2 = ((list2 != list) ? list : null);
				if (list2 != null)
				{
					obj.disabledCards = list2;
				}
				continue;
			}
			if (fieldNumber == 17)
			{
				if (obj == null)
				{
					global::Player player = obj = new global::Player();
					ProtoReader.NoteObject(player, reader);
				}
				// enabledCards has its own copy of the loop because it fills a different property.
				// Entries 16 and 17 never mix, since TryReadFieldHeader continues only on the same
				// field number.
				List<global::Card> list = obj.enabledCards;
				List<global::Card> list2 = list;
				if (list == null)
				{
					list = new List<global::Card>();
				}
				int intValue = reader.FieldNumber;
				do
				{
					List<global::Card> list3 = list;
					SubItemToken token2 = ProtoReader.StartSubItem(reader);
					global::Card item = Read((global::Card)null, reader);
					ProtoReader.EndSubItem(token2, reader);
					list3.Add(item);
				}
				while (reader.TryReadFieldHeader(intValue));
				list2 = ((list2 != list) ? list : null);
				if (list2 != null)
				{
					obj.enabledCards = list2;
				}
				continue;
			}
			if (fieldNumber == 18)
			{
				if (obj == null)
				{
					global::Player player = obj = new global::Player();
					ProtoReader.NoteObject(player, reader);
				}
				int intValue = reader.ReadInt32();
				obj.numberOfAttacks = intValue;
				continue;
			}
			if (fieldNumber == 19)
			{
				if (obj == null)
				{
					global::Player player = obj = new global::Player();
					ProtoReader.NoteObject(player, reader);
				}
				int intValue = reader.ReadInt32();
				obj.numberOfMovements = intValue;
				continue;
			}
			if (fieldNumber == 20)
			{
				if (obj == null)
				{
					global::Player player = obj = new global::Player();
					ProtoReader.NoteObject(player, reader);
				}
				bool boolValue = reader.ReadBoolean();
				obj.castleBuiltInThisTurn = boolValue;
				continue;
			}
			if (fieldNumber == 21)
			{
				if (obj == null)
				{
					global::Player player = obj = new global::Player();
					ProtoReader.NoteObject(player, reader);
				}
				int intValue = reader.ReadInt32();
				obj.movementState = intValue;
				continue;
			}
			if (fieldNumber == 22)
			{
				if (obj == null)
				{
					global::Player player = obj = new global::Player();
					ProtoReader.NoteObject(player, reader);
				}
				bool boolValue = reader.ReadBoolean();
				obj.motorizedTransportUsed = boolValue;
				continue;
			}
			if (obj == null)
			{
				global::Player player = obj = new global::Player();
				ProtoReader.NoteObject(player, reader);
			}
			// An unrecognized Player field is skipped without disturbing any value already read.
			reader.SkipField();
		}
		// An empty Player message still returns a default Player, so callers receive an instance
		// rather than null.
		if (obj == null)
		{
			global::Player player = obj = new global::Player();
			ProtoReader.NoteObject(player, reader);
		}
		return obj;
	}
}
