/*
 * Encodes and decodes TurnStatistics in the protobuf wire format and routes integer type keys to
 * typed Write and Read overloads for the model. Write emits fields 11 to 20 in ascending order,
 * and Read decodes into an existing instance or creates one the first time it meets any field.
 * GetKeyImpl looks up a type's integer key in knownTypes. Serialize and Deserialize switch on such
 * a key, from 0 to 40, to reach the matching typed overload. Read and Write for types other than
 * TurnStatistics are called here by key but defined elsewhere in the partial class.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class MagnificoSerializer : TypeModel
{
	/// <summary>
	/// Writes each non-null list one element at a time, with a separate field header per element,
	/// so lists go out unpacked. A null or empty list writes nothing at all. For example,
	/// towersBuilt = [1.0, 2.0] produces two field-12 headers, each followed by an 8-byte double.
	/// The scalar fields magnifico and remainingCoins are always written, even when they are zero.
	/// </summary>
	private static void Write(TurnStatistics value, ProtoWriter writer)
	{
		// Demands the exact runtime type, so a subclass instance throws instead of being written
		// as a TurnStatistics.
		if (value.GetType() != typeof(TurnStatistics))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(TurnStatistics), value.GetType());
		}
		List<double> activatedCards = value.activatedCards;
		// One iteration variable is reused for every list below; it only aliases the current list
		// and carries nothing between blocks.
		List<double> enumerable;
		if (activatedCards != null)
		{
			enumerable = activatedCards;
			foreach (double item in enumerable)
			{
				// Fixed64 is the wire type protobuf uses for a double, meaning 8 little-endian
				// bytes after the header. A header per element is what makes the list unpacked.
				ProtoWriter.WriteFieldHeader(11, WireType.Fixed64, writer);
				ProtoWriter.WriteDouble(item, writer);
			}
		}
		List<double> towersBuilt = value.towersBuilt;
		if (towersBuilt != null)
		{
			enumerable = towersBuilt;
			foreach (double item2 in enumerable)
			{
				ProtoWriter.WriteFieldHeader(12, WireType.Fixed64, writer);
				ProtoWriter.WriteDouble(item2, writer);
			}
		}
		List<double> castleBuilt = value.castleBuilt;
		if (castleBuilt != null)
		{
			enumerable = castleBuilt;
			foreach (double item3 in enumerable)
			{
				ProtoWriter.WriteFieldHeader(13, WireType.Fixed64, writer);
				ProtoWriter.WriteDouble(item3, writer);
			}
		}
		List<double> airplanesBuilt = value.airplanesBuilt;
		if (airplanesBuilt != null)
		{
			enumerable = airplanesBuilt;
			foreach (double item4 in enumerable)
			{
				ProtoWriter.WriteFieldHeader(14, WireType.Fixed64, writer);
				ProtoWriter.WriteDouble(item4, writer);
			}
		}
		List<double> tankBuilt = value.tankBuilt;
		if (tankBuilt != null)
		{
			enumerable = tankBuilt;
			foreach (double item5 in enumerable)
			{
				ProtoWriter.WriteFieldHeader(15, WireType.Fixed64, writer);
				ProtoWriter.WriteDouble(item5, writer);
			}
		}
		List<double> auctionBet = value.auctionBet;
		if (auctionBet != null)
		{
			enumerable = auctionBet;
			foreach (double item6 in enumerable)
			{
				ProtoWriter.WriteFieldHeader(16, WireType.Fixed64, writer);
				ProtoWriter.WriteDouble(item6, writer);
			}
		}
		// Written with no default-value check, so a zero still takes one header plus 8 bytes on
		// the wire.
		double magnifico = value.magnifico;
		ProtoWriter.WriteFieldHeader(17, WireType.Fixed64, writer);
		ProtoWriter.WriteDouble(magnifico, writer);
		List<double> attacksDone = value.attacksDone;
		if (attacksDone != null)
		{
			enumerable = attacksDone;
			foreach (double item7 in enumerable)
			{
				ProtoWriter.WriteFieldHeader(18, WireType.Fixed64, writer);
				ProtoWriter.WriteDouble(item7, writer);
			}
		}
		List<double> invasionsDone = value.invasionsDone;
		if (invasionsDone != null)
		{
			enumerable = invasionsDone;
			foreach (double item8 in enumerable)
			{
				ProtoWriter.WriteFieldHeader(19, WireType.Fixed64, writer);
				ProtoWriter.WriteDouble(item8, writer);
			}
		}
		// Field 20 is written last, which keeps the output in field-number order 11 to 20.
		double remainingCoins = value.remainingCoins;
		ProtoWriter.WriteFieldHeader(20, WireType.Fixed64, writer);
		ProtoWriter.WriteDouble(remainingCoins, writer);
	}

	/// <summary>
	/// Reads headers until ReadFieldHeader returns 0 at the end of the message or sub-message. The
	/// incoming value may be null, and an instance is created on the first field of any kind, known
	/// or unknown. Lists are appended to rather than replaced, so decoding into an existing object,
	/// or meeting field 11 twice, adds to activatedCards. Scalars are simply overwritten, so the
	/// last occurrence wins.
	/// </summary>
	private static TurnStatistics Read(TurnStatistics value, ProtoReader reader)
	{
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
			case 11:
			{
				// Creation is lazy, and NoteObject registers the new instance with the reader
				// before any values are read into it.
				if (value == null)
				{
					value = new TurnStatistics();
					ProtoReader.NoteObject(value, reader);
				}
				List<double> list = value.activatedCards;
				// The original reference is kept so that the field is assigned back only when a
				// fresh list had to be created.
				List<double> original = list;
				if (list == null)
				{
					list = new List<double>();
				}
				// Two encodings are accepted for the same field. The packed form is a
				// length-delimited block of doubles, for example a length of 24 followed by three
				// doubles. The unpacked form is one header per value, which is what Write
				// produces.
				if (reader.WireType == WireType.String)
				{
					SubItemToken token = ProtoReader.StartSubItem(reader);
					// HasSubValue stays true until the sub-item's length is used up, so the packed
					// loop reads exactly length / 8 doubles.
					while (ProtoReader.HasSubValue(WireType.Fixed64, reader))
					{
						list.Add(reader.ReadDouble());
					}
					// EndSubItem closes the length-delimited block that StartSubItem opened, so
					// the outer header loop continues after it.
					ProtoReader.EndSubItem(token, reader);
				}
				else
				{
					// In unpacked form the first value is already positioned after its header.
					// TryReadFieldHeader consumes the next header only if it carries the same
					// field number, so a run of consecutive field-11 values is read here in one
					// go. Any other header is left for the outer loop.
					int fieldNumber = reader.FieldNumber;
					do
					{
						list.Add(reader.ReadDouble());
					}
					while (reader.TryReadFieldHeader(fieldNumber));
				}
				// Only a newly created list needs to be stored; an existing list was filled in
				// place.
				if (original != list)
				{
					value.activatedCards = list;
				}
				continue;
			}
			// Field 12 follows the same pattern as field 11: append to towersBuilt, packed or
			// unpacked.
			case 12:
			{
				if (value == null)
				{
					value = new TurnStatistics();
					ProtoReader.NoteObject(value, reader);
				}
				List<double> list = value.towersBuilt;
				List<double> original = list;
				if (list == null)
				{
					list = new List<double>();
				}
				if (reader.WireType == WireType.String)
				{
					SubItemToken token = ProtoReader.StartSubItem(reader);
					while (ProtoReader.HasSubValue(WireType.Fixed64, reader))
					{
						list.Add(reader.ReadDouble());
					}
					ProtoReader.EndSubItem(token, reader);
				}
				else
				{
					int fieldNumber = reader.FieldNumber;
					do
					{
						list.Add(reader.ReadDouble());
					}
					while (reader.TryReadFieldHeader(fieldNumber));
				}
				if (original != list)
				{
					value.towersBuilt = list;
				}
				continue;
			}
			// Fields 13 to 16 repeat the same list pattern for castleBuilt, airplanesBuilt,
			// tankBuilt and auctionBet.
			case 13:
			{
				if (value == null)
				{
					value = new TurnStatistics();
					ProtoReader.NoteObject(value, reader);
				}
				List<double> list = value.castleBuilt;
				List<double> original = list;
				if (list == null)
				{
					list = new List<double>();
				}
				if (reader.WireType == WireType.String)
				{
					SubItemToken token = ProtoReader.StartSubItem(reader);
					while (ProtoReader.HasSubValue(WireType.Fixed64, reader))
					{
						list.Add(reader.ReadDouble());
					}
					ProtoReader.EndSubItem(token, reader);
				}
				else
				{
					int fieldNumber = reader.FieldNumber;
					do
					{
						list.Add(reader.ReadDouble());
					}
					while (reader.TryReadFieldHeader(fieldNumber));
				}
				if (original != list)
				{
					value.castleBuilt = list;
				}
				continue;
			}
			case 14:
			{
				if (value == null)
				{
					value = new TurnStatistics();
					ProtoReader.NoteObject(value, reader);
				}
				List<double> list = value.airplanesBuilt;
				List<double> original = list;
				if (list == null)
				{
					list = new List<double>();
				}
				if (reader.WireType == WireType.String)
				{
					SubItemToken token = ProtoReader.StartSubItem(reader);
					while (ProtoReader.HasSubValue(WireType.Fixed64, reader))
					{
						list.Add(reader.ReadDouble());
					}
					ProtoReader.EndSubItem(token, reader);
				}
				else
				{
					int fieldNumber = reader.FieldNumber;
					do
					{
						list.Add(reader.ReadDouble());
					}
					while (reader.TryReadFieldHeader(fieldNumber));
				}
				if (original != list)
				{
					value.airplanesBuilt = list;
				}
				continue;
			}
			case 15:
			{
				if (value == null)
				{
					value = new TurnStatistics();
					ProtoReader.NoteObject(value, reader);
				}
				List<double> list = value.tankBuilt;
				List<double> original = list;
				if (list == null)
				{
					list = new List<double>();
				}
				if (reader.WireType == WireType.String)
				{
					SubItemToken token = ProtoReader.StartSubItem(reader);
					while (ProtoReader.HasSubValue(WireType.Fixed64, reader))
					{
						list.Add(reader.ReadDouble());
					}
					ProtoReader.EndSubItem(token, reader);
				}
				else
				{
					int fieldNumber = reader.FieldNumber;
					do
					{
						list.Add(reader.ReadDouble());
					}
					while (reader.TryReadFieldHeader(fieldNumber));
				}
				if (original != list)
				{
					value.tankBuilt = list;
				}
				continue;
			}
			case 16:
			{
				if (value == null)
				{
					value = new TurnStatistics();
					ProtoReader.NoteObject(value, reader);
				}
				List<double> list = value.auctionBet;
				List<double> original = list;
				if (list == null)
				{
					list = new List<double>();
				}
				if (reader.WireType == WireType.String)
				{
					SubItemToken token = ProtoReader.StartSubItem(reader);
					while (ProtoReader.HasSubValue(WireType.Fixed64, reader))
					{
						list.Add(reader.ReadDouble());
					}
					ProtoReader.EndSubItem(token, reader);
				}
				else
				{
					int fieldNumber = reader.FieldNumber;
					do
					{
						list.Add(reader.ReadDouble());
					}
					while (reader.TryReadFieldHeader(fieldNumber));
				}
				if (original != list)
				{
					value.auctionBet = list;
				}
				continue;
			}
			case 17:
			{
				if (value == null)
				{
					value = new TurnStatistics();
					ProtoReader.NoteObject(value, reader);
				}
				// A scalar double read straight into the field; a repeated header for field 17
				// replaces the earlier value.
				value.magnifico = reader.ReadDouble();
				continue;
			}
			case 18:
			{
				if (value == null)
				{
					value = new TurnStatistics();
					ProtoReader.NoteObject(value, reader);
				}
				// Fields 18 and 19 use the same list pattern as the fields above.
				List<double> list = value.attacksDone;
				List<double> original = list;
				if (list == null)
				{
					list = new List<double>();
				}
				if (reader.WireType == WireType.String)
				{
					SubItemToken token = ProtoReader.StartSubItem(reader);
					while (ProtoReader.HasSubValue(WireType.Fixed64, reader))
					{
						list.Add(reader.ReadDouble());
					}
					ProtoReader.EndSubItem(token, reader);
				}
				else
				{
					int fieldNumber = reader.FieldNumber;
					do
					{
						list.Add(reader.ReadDouble());
					}
					while (reader.TryReadFieldHeader(fieldNumber));
				}
				if (original != list)
				{
					value.attacksDone = list;
				}
				continue;
			}
			case 19:
			{
				if (value == null)
				{
					value = new TurnStatistics();
					ProtoReader.NoteObject(value, reader);
				}
				List<double> list = value.invasionsDone;
				List<double> original = list;
				if (list == null)
				{
					list = new List<double>();
				}
				if (reader.WireType == WireType.String)
				{
					SubItemToken token = ProtoReader.StartSubItem(reader);
					while (ProtoReader.HasSubValue(WireType.Fixed64, reader))
					{
						list.Add(reader.ReadDouble());
					}
					ProtoReader.EndSubItem(token, reader);
				}
				else
				{
					int fieldNumber = reader.FieldNumber;
					do
					{
						list.Add(reader.ReadDouble());
					}
					while (reader.TryReadFieldHeader(fieldNumber));
				}
				if (original != list)
				{
					value.invasionsDone = list;
				}
				continue;
			}
			case 20:
			{
				if (value == null)
				{
					value = new TurnStatistics();
					ProtoReader.NoteObject(value, reader);
				}
				// Like field 17, this scalar is last-one-wins.
				value.remainingCoins = reader.ReadDouble();
				continue;
			}
			}
			// Field numbers outside 11 to 20 fall out of the switch. The instance is still
			// created, and SkipField consumes the field's payload so the loop can move on to the
			// next header.
			if (value == null)
			{
				value = new TurnStatistics();
				ProtoReader.NoteObject(value, reader);
			}
			reader.SkipField();
		}
		// A message with no fields at all still yields a new, default TurnStatistics, so Read
		// never returns null.
		if (value == null)
		{
			value = new TurnStatistics();
			ProtoReader.NoteObject(value, reader);
		}
		return value;
	}

	/// <summary>
	/// Returns the model's integer key for a type, or -1 when the type is not in knownTypes.
	/// </summary>
	protected override int GetKeyImpl(Type type)
	{
		int result;
		// Only the exact Type object is looked up, so a subtype gets -1 unless it has its own
		// entry.
		if (MagnificoSerializer.knownTypes.TryGetValue(type, out result))
		{
			return result;
		}
		return -1;
	}

	/// <summary>
	/// Casts the object to the type that belongs to the key and calls that type's Write. A key
	/// outside 0 to 40 hits the default branch, which writes nothing. An object whose runtime type
	/// does not match its key fails at the cast.
	/// </summary>
	protected override void Serialize(int key, object value, ProtoWriter dest)
	{
		switch (key)
		{
		case 0:
			MagnificoSerializer.Write((AutoDestructionAction)value, dest);
			return;
		case 1:
			MagnificoSerializer.Write((TurnAction)value, dest);
			return;
		case 2:
			MagnificoSerializer.Write((ActivateProjectAction)value, dest);
			return;
		case 3:
			MagnificoSerializer.Write((EndTurnAction)value, dest);
			return;
		case 4:
			MagnificoSerializer.Write((RegionAction)value, dest);
			return;
		case 5:
			MagnificoSerializer.Write((ArmyAction)value, dest);
			return;
		case 6:
			MagnificoSerializer.Write((InvasionAction)value, dest);
			return;
		case 7:
			MagnificoSerializer.Write((AttackAction)value, dest);
			return;
		case 8:
			MagnificoSerializer.Write((MovementAction)value, dest);
			return;
		case 9:
			MagnificoSerializer.Write((BuildCastleAction)value, dest);
			return;
		case 10:
			MagnificoSerializer.Write((DeployMachineAction)value, dest);
			return;
		case 11:
			MagnificoSerializer.Write((UpgradeCastleAction)value, dest);
			return;
		case 12:
			MagnificoSerializer.Write((AntiTankBombAction)value, dest);
			return;
		case 13:
			MagnificoSerializer.Write((WaveConfigurationAction)value, dest);
			return;
		case 14:
			MagnificoSerializer.Write((SelectBaseAction)value, dest);
			return;
		case 15:
			MagnificoSerializer.Write((PostParaAction)value, dest);
			return;
		case 16:
			MagnificoSerializer.Write((ParaAction)value, dest);
			return;
		case 17:
			MagnificoSerializer.Write((GreatCannonAction)value, dest);
			return;
		case 18:
			MagnificoSerializer.Write((MissileAction)value, dest);
			return;
		case 19:
			MagnificoSerializer.Write((BidChoiceAction)value, dest);
			return;
		case 20:
			MagnificoSerializer.Write((BidAction)value, dest);
			return;
		case 21:
			MagnificoSerializer.Write((MAction)value, dest);
			return;
		case 22:
			MagnificoSerializer.Write((PlayerSetting)value, dest);
			return;
		case 23:
			MagnificoSerializer.Write((GameStateInitializer)value, dest);
			return;
		case 24:
			MagnificoSerializer.Write((GameStateSave)value, dest);
			return;
		case 25:
			MagnificoSerializer.Write((AsyncActionRequest)value, dest);
			return;
		case 26:
			MagnificoSerializer.Write((AIConfig)value, dest);
			return;
		case 27:
			MagnificoSerializer.Write((AIGeneticWorkerJob)value, dest);
			return;
		case 28:
			MagnificoSerializer.Write((MapData)value, dest);
			return;
		case 29:
			MagnificoSerializer.Write((DALNONIXVersion)value, dest);
			return;
		case 30:
			MagnificoSerializer.Write((GameStateData)value, dest);
			return;
		case 31:
			MagnificoSerializer.Write((AdjacencyMatrix)value, dest);
			return;
		case 32:
			MagnificoSerializer.Write((Region)value, dest);
			return;
		case 33:
			MagnificoSerializer.Write((RegionResourceBundle)value, dest);
			return;
		case 34:
			MagnificoSerializer.Write((Card)value, dest);
			return;
		case 35:
			MagnificoSerializer.Write((Player)value, dest);
			return;
		case 36:
			MagnificoSerializer.Write((CardType)value, dest);
			return;
		case 37:
			MagnificoSerializer.Write((Statistics)value, dest);
			return;
		case 38:
			MagnificoSerializer.Write((ExpectedVictoryPoints)value, dest);
			return;
		case 39:
			MagnificoSerializer.Write((DieResult)value, dest);
			return;
		case 40:
			// Key 40 reaches the TurnStatistics Write above, with its exact-type check.
			MagnificoSerializer.Write((TurnStatistics)value, dest);
			return;
		default:
			return;
		}
	}

	/// <summary>
	/// Passes value through as the instance to decode into, so existing data is merged as the typed
	/// Read methods allow. A null value casts without error for reference types, and the typed Read
	/// then creates the instance itself. An unknown key returns null.
	/// </summary>
	protected override object Deserialize(int key, object value, ProtoReader source)
	{
		switch (key)
		{
		case 0:
			return MagnificoSerializer.Read((AutoDestructionAction)value, source);
		case 1:
			return MagnificoSerializer.Read((TurnAction)value, source);
		case 2:
			return MagnificoSerializer.Read((ActivateProjectAction)value, source);
		case 3:
			return MagnificoSerializer.Read((EndTurnAction)value, source);
		case 4:
			return MagnificoSerializer.Read((RegionAction)value, source);
		case 5:
			return MagnificoSerializer.Read((ArmyAction)value, source);
		case 6:
			return MagnificoSerializer.Read((InvasionAction)value, source);
		case 7:
			return MagnificoSerializer.Read((AttackAction)value, source);
		case 8:
			return MagnificoSerializer.Read((MovementAction)value, source);
		case 9:
			return MagnificoSerializer.Read((BuildCastleAction)value, source);
		case 10:
			return MagnificoSerializer.Read((DeployMachineAction)value, source);
		case 11:
			return MagnificoSerializer.Read((UpgradeCastleAction)value, source);
		case 12:
			return MagnificoSerializer.Read((AntiTankBombAction)value, source);
		case 13:
			return MagnificoSerializer.Read((WaveConfigurationAction)value, source);
		case 14:
			return MagnificoSerializer.Read((SelectBaseAction)value, source);
		case 15:
			return MagnificoSerializer.Read((PostParaAction)value, source);
		case 16:
			return MagnificoSerializer.Read((ParaAction)value, source);
		case 17:
			return MagnificoSerializer.Read((GreatCannonAction)value, source);
		case 18:
			return MagnificoSerializer.Read((MissileAction)value, source);
		case 19:
			return MagnificoSerializer.Read((BidChoiceAction)value, source);
		case 20:
			return MagnificoSerializer.Read((BidAction)value, source);
		case 21:
			return MagnificoSerializer.Read((MAction)value, source);
		case 22:
			return MagnificoSerializer.Read((PlayerSetting)value, source);
		case 23:
			return MagnificoSerializer.Read((GameStateInitializer)value, source);
		case 24:
			return MagnificoSerializer.Read((GameStateSave)value, source);
		case 25:
			return MagnificoSerializer.Read((AsyncActionRequest)value, source);
		case 26:
			return MagnificoSerializer.Read((AIConfig)value, source);
		case 27:
			return MagnificoSerializer.Read((AIGeneticWorkerJob)value, source);
		case 28:
			return MagnificoSerializer.Read((MapData)value, source);
		case 29:
			// DALNONIXVersion, CardType and DieResult go through boxed helpers because value may be
			// null here.
			return MagnificoSerializer.ReadBoxedDALNONIXVersion(value, source);
		case 30:
			return MagnificoSerializer.Read((GameStateData)value, source);
		case 31:
			return MagnificoSerializer.Read((AdjacencyMatrix)value, source);
		case 32:
			return MagnificoSerializer.Read((Region)value, source);
		case 33:
			return MagnificoSerializer.Read((RegionResourceBundle)value, source);
		case 34:
			return MagnificoSerializer.Read((Card)value, source);
		case 35:
			return MagnificoSerializer.Read((Player)value, source);
		case 36:
			// Key 36 goes through the boxed helper for the same null handling described for key
			// 29.
			return MagnificoSerializer.ReadBoxedCardType(value, source);
		case 37:
			return MagnificoSerializer.Read((Statistics)value, source);
		case 38:
			return MagnificoSerializer.Read((ExpectedVictoryPoints)value, source);
		case 39:
			// Key 39 likewise uses its boxed helper.
			return MagnificoSerializer.ReadBoxedDieResult(value, source);
		case 40:
			// Key 40 reaches the TurnStatistics Read above, which creates an instance when value
			// is null.
			return MagnificoSerializer.Read((TurnStatistics)value, source);
		default:
			return null;
		}
	}

	/// <summary>
	/// A null box is replaced by default(DALNONIXVersion) before the typed Read, so the cast only ever
	/// sees a non-null value. The result comes back boxed.
	/// </summary>
	internal static object ReadBoxedDALNONIXVersion(object value, ProtoReader source)
	{
		if (value == null)
		{
			return MagnificoSerializer.Read(default(DALNONIXVersion), source);
		}
		return MagnificoSerializer.Read((DALNONIXVersion)value, source);
	}

	/// <summary>
	/// Handles CardType the same way as ReadBoxedDALNONIXVersion: a null box is replaced by
	/// default(CardType), and otherwise the boxed value is unboxed and passed to the typed Read.
	/// </summary>
	internal static object ReadBoxedCardType(object value, ProtoReader source)
	{
		if (value == null)
		{
			return MagnificoSerializer.Read(default(CardType), source);
		}
		return MagnificoSerializer.Read((CardType)value, source);
	}

	/// <summary>
	/// Uses the same null-to-default substitution for DieResult, and the result is returned as a
	/// boxed object.
	/// </summary>
	internal static object ReadBoxedDieResult(object value, ProtoReader source)
	{
		if (value == null)
		{
			return MagnificoSerializer.Read(default(DieResult), source);
		}
		return MagnificoSerializer.Read((DieResult)value, source);
	}
}
