/*
 * Hand-written protobuf-net serialization for card types, die results, statistics and expected
 * victory points, as paired static Write and Read overloads on the model class. Each Write puts
 * field headers and values straight into a ProtoWriter. Each Read pulls headers from a ProtoReader
 * until the current message or sub-item ends, and fills the object field by field. The two enum
 * pairs turn members into fixed wire numbers through explicit switches. The Statistics pair also
 * passes each nested TurnStatistics to that type's own overloads inside a length-delimited
 * sub-item. Writer and reader must agree on every field number, wire type and enum number, so a
 * change on one side has to be made on the other.
 */
using ProtoBuf.Meta;
using System;

public sealed partial class MagnificoSerializer : TypeModel
{
    /// <summary>
    /// Writes a card type as field 1 followed by its fixed wire number, from 0 for AIRPLANE to 23
    /// for BRIDGE. The number comes from this switch, not from the enum's underlying value, so
    /// reordering CardType members leaves stored data unchanged. A member added without its own
    /// case reaches the default and is reported through ThrowEnumException instead of being
    /// written. Read(CardType) holds the inverse table and must be changed along with this one.
    /// </summary>
    private static void Write(CardType value, ProtoBuf.ProtoWriter dest)
    {
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
        switch(value)
        {
            case CardType.AIRPLANE:
                ProtoBuf.ProtoWriter.WriteInt32(0, dest);
                break;
            case CardType.TANK:
                ProtoBuf.ProtoWriter.WriteInt32(1, dest);
                break;
            case CardType.GYROSCOPE:
                ProtoBuf.ProtoWriter.WriteInt32(2, dest);
                break;
            case CardType.ANTI_TANK_BOMB:
                ProtoBuf.ProtoWriter.WriteInt32(3, dest);
                break;
            case CardType.PARATROOPER:
                ProtoBuf.ProtoWriter.WriteInt32(4, dest);
                break;
            case CardType.ANTI_AIRCRAFT_CULVERIN:
                ProtoBuf.ProtoWriter.WriteInt32(5, dest);
                break;
            case CardType.MECHANICAL_TRANSMISSION_GEAR:
                ProtoBuf.ProtoWriter.WriteInt32(6, dest);
                break;
            case CardType.CANNON_LIGHTER:
                ProtoBuf.ProtoWriter.WriteInt32(7, dest);
                break;
            case CardType.MULTI_CANNON:
                ProtoBuf.ProtoWriter.WriteInt32(8, dest);
                break;
            case CardType.AUTOMATON:
                ProtoBuf.ProtoWriter.WriteInt32(9, dest);
                break;
            case CardType.MULTI_GUN:
                ProtoBuf.ProtoWriter.WriteInt32(10, dest);
                break;
            case CardType.BATTLE_WAGON:
                ProtoBuf.ProtoWriter.WriteInt32(11, dest);
                break;
            case CardType.BOMBARD:
                ProtoBuf.ProtoWriter.WriteInt32(12, dest);
                break;
            case CardType.GREAT_CANNON:
                ProtoBuf.ProtoWriter.WriteInt32(13, dest);
                break;
            case CardType.SUBMARINE:
                ProtoBuf.ProtoWriter.WriteInt32(14, dest);
                break;
            case CardType.ARMORED_SHIP:
                ProtoBuf.ProtoWriter.WriteInt32(15, dest);
                break;
            case CardType.MISSILE:
                ProtoBuf.ProtoWriter.WriteInt32(16, dest);
                break;
            case CardType.WORK_OF_ART:
                ProtoBuf.ProtoWriter.WriteInt32(17, dest);
                break;
            case CardType.MAGNIFICO:
                ProtoBuf.ProtoWriter.WriteInt32(18, dest);
                break;
            case CardType.INFANTRY:
                ProtoBuf.ProtoWriter.WriteInt32(19, dest);
                break;
            case CardType.EMPTY:
                ProtoBuf.ProtoWriter.WriteInt32(20, dest);
                break;
            case CardType.MASTER_CONSTRUCTOR:
                ProtoBuf.ProtoWriter.WriteInt32(21, dest);
                break;
            case CardType.MOTORIZED_TRANSPORT:
                ProtoBuf.ProtoWriter.WriteInt32(22, dest);
                break;
            case CardType.BRIDGE:
                ProtoBuf.ProtoWriter.WriteInt32(23, dest);
                break;
            default:
                // Any value not listed here ends up in this branch, including an integer cast to
                // CardType that names no member.
                ProtoBuf.ProtoWriter.ThrowEnumException(dest, value);
                break;
        }
    }
    /// <summary>
    /// Reads one varint and maps it back to a CardType with the inverse of the table in
    /// Write(CardType); for example, 13 gives GREAT_CANNON. No field header is read here, so the
    /// caller must already have consumed it and left the reader at the value. The result argument
    /// is used only as the return on the default path, after ThrowEnumException for any number
    /// outside 0 to 23.
    /// </summary>
    private static CardType Read(CardType result, ProtoBuf.ProtoReader source)
    {
        int enumValue = source.ReadInt32();
        switch(enumValue)
        {
            // Each case value must match, one for one, the WriteInt32 argument for the same member
            // in Write(CardType).
            case 0: return CardType.AIRPLANE;
            case 1: return CardType.TANK;
            case 2: return CardType.GYROSCOPE;
            case 3: return CardType.ANTI_TANK_BOMB;
            case 4: return CardType.PARATROOPER;
            case 5: return CardType.ANTI_AIRCRAFT_CULVERIN;
            case 6: return CardType.MECHANICAL_TRANSMISSION_GEAR;
            case 7: return CardType.CANNON_LIGHTER;
            case 8: return CardType.MULTI_CANNON;
            case 9: return CardType.AUTOMATON;
            case 10: return CardType.MULTI_GUN;
            case 11: return CardType.BATTLE_WAGON;
            case 12: return CardType.BOMBARD;
            case 13: return CardType.GREAT_CANNON;
            case 14: return CardType.SUBMARINE;
            case 15: return CardType.ARMORED_SHIP;
            case 16: return CardType.MISSILE;
            case 17: return CardType.WORK_OF_ART;
            case 18: return CardType.MAGNIFICO;
            case 19: return CardType.INFANTRY;
            case 20: return CardType.EMPTY;
            case 21: return CardType.MASTER_CONSTRUCTOR;
            case 22: return CardType.MOTORIZED_TRANSPORT;
            case 23: return CardType.BRIDGE;
            default: source.ThrowEnumException(typeof(CardType), enumValue); return result;
        }
    }
    /// <summary>
    /// Writes every scalar field of a Statistics, zeros included, in ascending field order from 10
    /// to 37, and writes the three lists as repeated entries. Fields 17 and 18 are written
    /// unpacked, with one header per element, although Read(Statistics) also accepts the packed
    /// form. value must not be null, because GetType is called on it first.
    /// </summary>
    private static void Write(Statistics value, ProtoBuf.ProtoWriter dest)
    {
        // An instance of a type derived from Statistics is refused through ThrowUnexpectedSubtype.
        // Only the fields listed here are written, so anything the subtype adds would otherwise be
        // dropped without notice.
        if(value.GetType() != typeof(Statistics)) ThrowUnexpectedSubtype(typeof(Statistics), value.GetType());
        // Fields 10 to 15 each cost one header byte. Fields 16 and above need two, because field
        // 16 with Variant encodes as tag 128, the first value that no longer fits in one varint
        // byte.
        ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(value.maxTerritories, dest);
        ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(value.maxCastles, dest);
        ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(value.maxPerfectCities, dest);
        ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(value.maxActiveCards, dest);
        ProtoBuf.ProtoWriter.WriteFieldHeader(14, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(value.maxInfantryOnAnyRegion, dest);
        ProtoBuf.ProtoWriter.WriteFieldHeader(15, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(value.maxAirplanesOnAnyRegion, dest);
        ProtoBuf.ProtoWriter.WriteFieldHeader(16, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(value.maxTanksOnAnyRegion, dest);
        // A null diceThrown writes nothing for field 17, exactly like an empty list. The reader
        // cannot tell the two apart and leaves the field as the Statistics constructor set it.
        if (value.diceThrown != null)
        {
            // Each die is written under its own field-17 header. The header takes two bytes and
            // the value one, so three dice cost nine bytes.
            foreach(DieResult dieResult in value.diceThrown)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(17, ProtoBuf.WireType.Variant, dest);
                // This mapping duplicates Write(DieResult) and the two read loops. All four must
                // keep VITRUVIAN_MAN = 0, BLANK = 1, EXPLOSION = 2, or stored dice change meaning.
                switch(dieResult)
                {
                    case DieResult.VITRUVIAN_MAN:
                        ProtoBuf.ProtoWriter.WriteInt32(0, dest);
                        break;
                    case DieResult.BLANK:
                        ProtoBuf.ProtoWriter.WriteInt32(1, dest);
                        break;
                    case DieResult.EXPLOSION:
                        ProtoBuf.ProtoWriter.WriteInt32(2, dest);
                        break;
                    default:
                        // A DieResult with no case here, such as a cast integer, is reported
                        // instead of being written as a number the readers would refuse.
                        ProtoBuf.ProtoWriter.ThrowEnumException(dest, dieResult);
                        break;
                }
            }
        }
        if (value.tankResults != null)
        {
            // Each tank result is written as its own field-18 varint. A small non-negative value
            // such as 4 takes one byte, while a negative int is sign-extended and takes ten.
            foreach(int nextValue in value.tankResults)
            {
                ProtoBuf.ProtoWriter.WriteFieldHeader(18, ProtoBuf.WireType.Variant, dest);
                ProtoBuf.ProtoWriter.WriteInt32(nextValue, dest);
            }
        }
        // These scalars follow the two lists so that field numbers stay in ascending order. The
        // reader switches on the number and does not depend on this order.
        ProtoBuf.ProtoWriter.WriteFieldHeader(19, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(value.landAttacks, dest);
        ProtoBuf.ProtoWriter.WriteFieldHeader(20, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(value.seaAttacks, dest);
        ProtoBuf.ProtoWriter.WriteFieldHeader(21, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(value.maxRevenue, dest);
        // averageRevenue is the only fixed-width field: Fixed32 stores the float in exactly four
        // bytes, and the reader takes it back with ReadSingle.
        ProtoBuf.ProtoWriter.WriteFieldHeader(22, ProtoBuf.WireType.Fixed32, dest);
        ProtoBuf.ProtoWriter.WriteSingle(value.averageRevenue, dest);
        ProtoBuf.ProtoWriter.WriteFieldHeader(23, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(value.combatWon, dest);
        ProtoBuf.ProtoWriter.WriteFieldHeader(24, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(value.combatLost, dest);
        ProtoBuf.ProtoWriter.WriteFieldHeader(25, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(value.roundsLeaderInMagnifico, dest);
        ProtoBuf.ProtoWriter.WriteFieldHeader(26, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(value.roundsLeaderInLeonardoWorkshop, dest);
        ProtoBuf.ProtoWriter.WriteFieldHeader(27, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(value.roundsLeaderInGreatCourt, dest);
        ProtoBuf.ProtoWriter.WriteFieldHeader(28, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(value.roundsLeaderInImperialCrown, dest);
        ProtoBuf.ProtoWriter.WriteFieldHeader(29, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(value.consecutiveRoundsLeaderInMagnifico, dest);
        ProtoBuf.ProtoWriter.WriteFieldHeader(30, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(value.consecutiveRoundsLeaderInLeonardoWorkshop, dest);
        ProtoBuf.ProtoWriter.WriteFieldHeader(31, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(value.consecutiveRoundsLeaderInGreatCourt, dest);
        ProtoBuf.ProtoWriter.WriteFieldHeader(32, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(value.consecutiveRoundsLeaderInImperialCrown, dest);
        ProtoBuf.ProtoWriter.WriteFieldHeader(33, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(value.maxConsecutiveRoundsLeaderInMagnifico, dest);
        ProtoBuf.ProtoWriter.WriteFieldHeader(34, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(value.maxConsecutiveRoundsLeaderInLeonardoWorkshop, dest);
        ProtoBuf.ProtoWriter.WriteFieldHeader(35, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(value.maxConsecutiveRoundsLeaderInGreatCourt, dest);
        ProtoBuf.ProtoWriter.WriteFieldHeader(36, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(value.maxConsecutiveRoundsLeaderInImperialCrown, dest);
        if (value.turnStatistics != null)
        {
            foreach(TurnStatistics nextValue in value.turnStatistics)
            {
                // Each TurnStatistics is written as a length-delimited field 37. StartSubItem and
                // EndSubItem wrap the nested Write so the reader knows where the item ends. The
                // token from StartSubItem must go back to EndSubItem for the same item, with
                // Write(TurnStatistics) called between them.
                ProtoBuf.ProtoWriter.WriteFieldHeader(37, ProtoBuf.WireType.String, dest);
                ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(nextValue, dest);
                Write(nextValue, dest);
                ProtoBuf.ProtoWriter.EndSubItem(token, dest);
            }
        }
    }
    /// <summary>
    /// Reads fields until ReadFieldHeader returns 0, which marks the end of the message or of the
    /// enclosing sub-item, and stores each one by its number. Fields may therefore arrive in any
    /// order, and a repeated scalar keeps its last value. When result is passed in, data is merged
    /// into it: scalars are overwritten and list entries are appended to the existing lists. When
    /// result is null, a new Statistics is created, so the method never returns null.
    /// </summary>
    private static Statistics Read(Statistics result, ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch(fieldNumber)
            {
                case 10:
                {
                    // The object is created lazily at the first field of any number and registered
                    // with the reader through NoteObject before any value goes into it. Every case
                    // repeats this so that whichever field comes first triggers construction.
                    if(result == null) { result = new Statistics(); ProtoBuf.ProtoReader.NoteObject(result, source); }
                    result.maxTerritories = source.ReadInt32();
                    break;
                }
                case 11:
                {
                    if(result == null) { result = new Statistics(); ProtoBuf.ProtoReader.NoteObject(result, source); }
                    result.maxCastles = source.ReadInt32();
                    break;
                }
                case 12:
                {
                    if(result == null) { result = new Statistics(); ProtoBuf.ProtoReader.NoteObject(result, source); }
                    result.maxPerfectCities = source.ReadInt32();
                    break;
                }
                case 13:
                {
                    if(result == null) { result = new Statistics(); ProtoBuf.ProtoReader.NoteObject(result, source); }
                    result.maxActiveCards = source.ReadInt32();
                    break;
                }
                case 14:
                {
                    if(result == null) { result = new Statistics(); ProtoBuf.ProtoReader.NoteObject(result, source); }
                    result.maxInfantryOnAnyRegion = source.ReadInt32();
                    break;
                }
                case 15:
                {
                    if(result == null) { result = new Statistics(); ProtoBuf.ProtoReader.NoteObject(result, source); }
                    result.maxAirplanesOnAnyRegion = source.ReadInt32();
                    break;
                }
                case 16:
                {
                    if(result == null) { result = new Statistics(); ProtoBuf.ProtoReader.NoteObject(result, source); }
                    result.maxTanksOnAnyRegion = source.ReadInt32();
                    break;
                }
                case 17:
                {
                    if(result == null) { result = new Statistics(); ProtoBuf.ProtoReader.NoteObject(result, source); }
                    // An existing list is reused. Merging into a Statistics that already holds two
                    // dice and reading three more leaves five entries.
                    System.Collections.Generic.List<DieResult> value = result.diceThrown;
                    System.Collections.Generic.List<DieResult> oldValue = value;
                    if(value == null) value = new System.Collections.Generic.List<DieResult>();
                    // Dice may arrive unpacked, as Variant entries each with its own header, or
                    // packed, as one String-typed block of varints. Both forms are accepted, so
                    // data written either way loads.
                    if (source.WireType != ProtoBuf.WireType.String)
                    {
                        // The outer loop has already read the first value's header.
                        // TryReadFieldHeader then consumes the next header only if it is field 17
                        // again, so a run of consecutive dice is read in one pass and any other
                        // field is left for the outer loop.
                        int read = fieldNumber;
                        do
                        {
                            int enumValue = source.ReadInt32();
                            switch(enumValue)
                            {
                                case 0: value.Add(DieResult.VITRUVIAN_MAN); break;
                                case 1: value.Add(DieResult.BLANK); break;
                                case 2: value.Add(DieResult.EXPLOSION); break;
                                // An unknown number such as 3 is reported rather than skipped, so
                                // one bad die ends the whole read.
                                default: source.ThrowEnumException(typeof(DieResult), enumValue); break;
                            }
                        }
                        while (source.TryReadFieldHeader(read));
                    }
                    else
                    {
                        // In the packed form the block is opened as a sub-item, and HasSubValue
                        // reports whether varints remain before its end. EndSubItem must then
                        // close it with the same token.
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                        while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source))
                        {
                            int enumValue = source.ReadInt32();
                            switch(enumValue)
                            {
                                case 0: value.Add(DieResult.VITRUVIAN_MAN); break;
                                case 1: value.Add(DieResult.BLANK); break;
                                case 2: value.Add(DieResult.EXPLOSION); break;
                                default: source.ThrowEnumException(typeof(DieResult), enumValue); break;
                            }
                        }
                        ProtoBuf.ProtoReader.EndSubItem(token, source);
                    }
                    // The list is assigned back only when a new one was created above, because an
                    // existing list was filled in place. If field 17 appears again after some
                    // other field, the later entries are appended to this same list.
                    if (oldValue != value) result.diceThrown = value;
                    break;
                }
                case 18:
                {
                    if(result == null) { result = new Statistics(); ProtoBuf.ProtoReader.NoteObject(result, source); }
                    System.Collections.Generic.List<System.Int32> value = result.tankResults;
                    System.Collections.Generic.List<System.Int32> oldValue = value;
                    if(value == null) value = new System.Collections.Generic.List<System.Int32>();
                    // As with field 17, both the unpacked and the packed form are accepted, and
                    // existing tankResults entries are kept ahead of the new ones. Values are
                    // stored as read, with no range check.
                    if (source.WireType != ProtoBuf.WireType.String)
                    {
                        int read = fieldNumber;
                        do
                        {
                            value.Add(source.ReadInt32());
                        }
                        while (source.TryReadFieldHeader(read));
                    }
                    else
                    {
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                        while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source))
                            value.Add(source.ReadInt32());
                        ProtoBuf.ProtoReader.EndSubItem(token, source);
                    }
                    if (oldValue != value) result.tankResults = value;
                    break;
                }
                case 19:
                {
                    if(result == null) { result = new Statistics(); ProtoBuf.ProtoReader.NoteObject(result, source); }
                    result.landAttacks = source.ReadInt32();
                    break;
                }
                case 20:
                {
                    if(result == null) { result = new Statistics(); ProtoBuf.ProtoReader.NoteObject(result, source); }
                    result.seaAttacks = source.ReadInt32();
                    break;
                }
                case 21:
                {
                    if(result == null) { result = new Statistics(); ProtoBuf.ProtoReader.NoteObject(result, source); }
                    result.maxRevenue = source.ReadInt32();
                    break;
                }
                case 22:
                {
                    if(result == null) { result = new Statistics(); ProtoBuf.ProtoReader.NoteObject(result, source); }
                    // ReadSingle turns the four Fixed32 bytes back into the float written by
                    // WriteSingle for field 22.
                    result.averageRevenue = source.ReadSingle();
                    break;
                }
                case 23:
                {
                    if(result == null) { result = new Statistics(); ProtoBuf.ProtoReader.NoteObject(result, source); }
                    result.combatWon = source.ReadInt32();
                    break;
                }
                case 24:
                {
                    if(result == null) { result = new Statistics(); ProtoBuf.ProtoReader.NoteObject(result, source); }
                    result.combatLost = source.ReadInt32();
                    break;
                }
                case 25:
                {
                    if(result == null) { result = new Statistics(); ProtoBuf.ProtoReader.NoteObject(result, source); }
                    result.roundsLeaderInMagnifico = source.ReadInt32();
                    break;
                }
                case 26:
                {
                    if(result == null) { result = new Statistics(); ProtoBuf.ProtoReader.NoteObject(result, source); }
                    result.roundsLeaderInLeonardoWorkshop = source.ReadInt32();
                    break;
                }
                case 27:
                {
                    if(result == null) { result = new Statistics(); ProtoBuf.ProtoReader.NoteObject(result, source); }
                    result.roundsLeaderInGreatCourt = source.ReadInt32();
                    break;
                }
                case 28:
                {
                    if(result == null) { result = new Statistics(); ProtoBuf.ProtoReader.NoteObject(result, source); }
                    result.roundsLeaderInImperialCrown = source.ReadInt32();
                    break;
                }
                case 29:
                {
                    if(result == null) { result = new Statistics(); ProtoBuf.ProtoReader.NoteObject(result, source); }
                    result.consecutiveRoundsLeaderInMagnifico = source.ReadInt32();
                    break;
                }
                case 30:
                {
                    if(result == null) { result = new Statistics(); ProtoBuf.ProtoReader.NoteObject(result, source); }
                    result.consecutiveRoundsLeaderInLeonardoWorkshop = source.ReadInt32();
                    break;
                }
                case 31:
                {
                    if(result == null) { result = new Statistics(); ProtoBuf.ProtoReader.NoteObject(result, source); }
                    result.consecutiveRoundsLeaderInGreatCourt = source.ReadInt32();
                    break;
                }
                case 32:
                {
                    if(result == null) { result = new Statistics(); ProtoBuf.ProtoReader.NoteObject(result, source); }
                    result.consecutiveRoundsLeaderInImperialCrown = source.ReadInt32();
                    break;
                }
                case 33:
                {
                    if(result == null) { result = new Statistics(); ProtoBuf.ProtoReader.NoteObject(result, source); }
                    result.maxConsecutiveRoundsLeaderInMagnifico = source.ReadInt32();
                    break;
                }
                case 34:
                {
                    if(result == null) { result = new Statistics(); ProtoBuf.ProtoReader.NoteObject(result, source); }
                    result.maxConsecutiveRoundsLeaderInLeonardoWorkshop = source.ReadInt32();
                    break;
                }
                case 35:
                {
                    if(result == null) { result = new Statistics(); ProtoBuf.ProtoReader.NoteObject(result, source); }
                    result.maxConsecutiveRoundsLeaderInGreatCourt = source.ReadInt32();
                    break;
                }
                case 36:
                {
                    if(result == null) { result = new Statistics(); ProtoBuf.ProtoReader.NoteObject(result, source); }
                    result.maxConsecutiveRoundsLeaderInImperialCrown = source.ReadInt32();
                    break;
                }
                case 37:
                {
                    if(result == null) { result = new Statistics(); ProtoBuf.ProtoReader.NoteObject(result, source); }
                    // Turn entries are always length-delimited, so unlike fields 17 and 18 there
                    // is no wire-type check. New items are appended after any existing ones.
                    System.Collections.Generic.List<TurnStatistics> value = result.turnStatistics;
                    System.Collections.Generic.List<TurnStatistics> oldValue = value;
                    if(value == null) value = new System.Collections.Generic.List<TurnStatistics>();
                    int read = fieldNumber;
                    do
                    {
                        // Each item is its own sub-item. StartSubItem bounds the nested read so
                        // that Read(TurnStatistics) stops at the item's end, and EndSubItem steps
                        // back out before the next header is checked.
                        ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(source);
                        // A null starting value is passed, so each entry is built from the stream
                        // alone and never merged into an element already in the list.
                        TurnStatistics newValue = Read((TurnStatistics)null, source);
                        ProtoBuf.ProtoReader.EndSubItem(token, source);
                        value.Add(newValue);
                    }
                    while(source.TryReadFieldHeader(read));
                    if (oldValue != value) result.turnStatistics = value;
                    break;
                }
                default:
                {
                    // Unknown field numbers are skipped with SkipField rather than refused. The
                    // object is still created, so an input holding only unknown fields still
                    // yields a Statistics.
                    if(result == null) { result = new Statistics(); ProtoBuf.ProtoReader.NoteObject(result, source); }
                    source.SkipField();
                    break;
                }
            }
        }
        // result can still be null here only when no field was read at all, for example from an
        // empty sub-item. In that case a fresh Statistics with its constructor defaults is
        // returned.
        if(result == null) { result = new Statistics(); ProtoBuf.ProtoReader.NoteObject(result, source); }
        return result;
    }
    /// <summary>
    /// Writes the five victory-point counts as varint fields 10 to 14, zeros included. The subtype
    /// rule of Write(Statistics) applies here too: a derived instance is refused, and value must
    /// not be null. If two field numbers were swapped on only one side, the reader would load each
    /// value into the other field without any error.
    /// </summary>
    private static void Write(ExpectedVictoryPoints value, ProtoBuf.ProtoWriter dest)
    {
        if(value.GetType() != typeof(ExpectedVictoryPoints)) ThrowUnexpectedSubtype(typeof(ExpectedVictoryPoints), value.GetType());
        ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(value.leonardoMagnifico, dest);
        ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(value.leonardoWorkshop, dest);
        ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(value.greatCourt, dest);
        ProtoBuf.ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(value.imperialCrown, dest);
        ProtoBuf.ProtoWriter.WriteFieldHeader(14, ProtoBuf.WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(value.perfectCities, dest);
    }
    /// <summary>
    /// Works like Read(Statistics): fields are read until ReadFieldHeader returns 0, in any order,
    /// and the last value of a repeated field is kept. Unknown fields are skipped, and a passed-in
    /// result is updated in place. A null result is replaced by a new ExpectedVictoryPoints, so
    /// null is never returned, and an empty input gives an object with constructor defaults.
    /// </summary>
    private static ExpectedVictoryPoints Read(ExpectedVictoryPoints result, ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        while ((fieldNumber = source.ReadFieldHeader()) > 0)
        {
            switch(fieldNumber)
            {
                case 10:
                {
                    if(result == null) { result = new ExpectedVictoryPoints(); ProtoBuf.ProtoReader.NoteObject(result, source); }
                    result.leonardoMagnifico = source.ReadInt32();
                    break;
                }
                case 11:
                {
                    if(result == null) { result = new ExpectedVictoryPoints(); ProtoBuf.ProtoReader.NoteObject(result, source); }
                    result.leonardoWorkshop = source.ReadInt32();
                    break;
                }
                case 12:
                {
                    if(result == null) { result = new ExpectedVictoryPoints(); ProtoBuf.ProtoReader.NoteObject(result, source); }
                    result.greatCourt = source.ReadInt32();
                    break;
                }
                case 13:
                {
                    if(result == null) { result = new ExpectedVictoryPoints(); ProtoBuf.ProtoReader.NoteObject(result, source); }
                    result.imperialCrown = source.ReadInt32();
                    break;
                }
                case 14:
                {
                    if(result == null) { result = new ExpectedVictoryPoints(); ProtoBuf.ProtoReader.NoteObject(result, source); }
                    result.perfectCities = source.ReadInt32();
                    break;
                }
                default:
                {
                    if(result == null) { result = new ExpectedVictoryPoints(); ProtoBuf.ProtoReader.NoteObject(result, source); }
                    source.SkipField();
                    break;
                }
            }
        }
        // result can only be null here when no field was read.
        if(result == null) { result = new ExpectedVictoryPoints(); ProtoBuf.ProtoReader.NoteObject(result, source); }
        return result;
    }
    /// <summary>
    /// Writes a single die result as field 1 with wire numbers 0, 1 and 2, the same table used
    /// inline for the field-17 list in Write(Statistics). A value outside the three members reaches
    /// ThrowEnumException and is not written.
    /// </summary>
    private static void Write(DieResult value, ProtoBuf.ProtoWriter dest)
    {
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
        switch(value)
        {
            case DieResult.VITRUVIAN_MAN:
                ProtoBuf.ProtoWriter.WriteInt32(0, dest);
                break;
            case DieResult.BLANK:
                ProtoBuf.ProtoWriter.WriteInt32(1, dest);
                break;
            case DieResult.EXPLOSION:
                ProtoBuf.ProtoWriter.WriteInt32(2, dest);
                break;
            default:
                ProtoBuf.ProtoWriter.ThrowEnumException(dest, value);
                break;
        }
    }
    /// <summary>
    /// Inverse of Write(DieResult): 2 gives EXPLOSION, and any number other than 0, 1 or 2 is
    /// reported through ThrowEnumException. As with Read(CardType), the caller must already have
    /// consumed the field header.
    /// </summary>
    private static DieResult Read(DieResult result, ProtoBuf.ProtoReader source)
    {
        int enumValue = source.ReadInt32();
        switch(enumValue)
        {
            case 0: return DieResult.VITRUVIAN_MAN;
            case 1: return DieResult.BLANK;
            case 2: return DieResult.EXPLOSION;
            default: source.ThrowEnumException(typeof(DieResult), enumValue); return result;
        }
    }
}
