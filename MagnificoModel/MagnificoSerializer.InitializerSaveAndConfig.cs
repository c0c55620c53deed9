/*
 * Reads and writes the protobuf form of the game setup (GameStateInitializer), a saved game
 * (GameStateSave), an asynchronous action request (AsyncActionRequest) and AI tuning values
 * (AIConfig). Each Write method emits fields under fixed numbers, and each Read method consumes
 * the same numbers. Nested objects are framed as length-prefixed sub-items between paired
 * StartSubItem and EndSubItem calls that share a token. Reads merge into the object passed in, so
 * the Read for a saved game fills its initializer through the GameStateInitializer overload, which
 * in turn calls the PlayerSetting and MapData overloads. WriteSingleField and WriteInt32Field pair
 * a header with its scalar payload for the Write methods.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class MagnificoSerializer : TypeModel
{
    /// <summary>
    /// Merges protobuf fields into value, or into a new GameStateInitializer when value is null.
    /// Field numbers other than 1–7 are skipped, so extra fields in the stream do not stop the
    /// read.
    /// </summary>
    private static GameStateInitializer Read(GameStateInitializer value, ProtoReader reader)
    {
        int field;
        // ReadFieldHeader returns 0 at the end of the current message or sub-item, and that ends
        // the loop.
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            // The object is created only once a field is seen. NoteObject registers it with the
            // reader before any nested reads run.
            if (value == null)
            {
                value = new GameStateInitializer();
                ProtoReader.NoteObject(value, reader);
            }

            switch (field)
            {
                // Field 1 is a repeated PlayerSetting. Consecutive entries with that number are
                // read in one pass and appended after any array already on value. For example, if
                // 2 entries already exist and 3 are read, the merged array holds 5 entries with
                // the old 2 first.
                case 1:
                {
                    PlayerSetting[] existing = value.playerSettings;
                    List<PlayerSetting> added = new List<PlayerSetting>();
                    // The field number is captured so that TryReadFieldHeader consumes the next
                    // header only when it repeats this number. Any other header is left for the
                    // outer loop.
                    int fieldNumber = reader.FieldNumber;
                    do
                    {
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        // Each element is read into a fresh object, never merged into an existing
                        // element.
                        PlayerSetting item = Read((PlayerSetting)null, reader);
                        ProtoReader.EndSubItem(token, reader);
                        added.Add(item);
                    } while (reader.TryReadFieldHeader(fieldNumber));

                    // When no array existed, offset is 0, so copying existing is skipped and the
                    // new items start at index 0.
                    int offset = existing == null ? 0 : existing.Length;
                    PlayerSetting[] merged = new PlayerSetting[offset + added.Count];
                    if (offset != 0)
                    {
                        existing.CopyTo(merged, 0);
                    }
                    added.CopyTo(merged, offset);
                    value.playerSettings = merged;
                    break;
                }
                case 2:
                    value.targetVictoryPoints = reader.ReadInt32();
                    break;
                case 3:
                    value.randomSeed = reader.ReadInt32();
                    break;
                case 4:
                    value.manualBaseSelection = reader.ReadBoolean();
                    break;
                // The nested MapData is merged into the current value.mapData, and the result
                // replaces it only when it is non-null.
                case 5:
                {
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    MapData mapData = Read(value.mapData, reader);
                    ProtoReader.EndSubItem(token, reader);
                    if (mapData != null)
                    {
                        value.mapData = mapData;
                    }
                    break;
                }
                case 6:
                {
                    string mapName = reader.ReadString();
                    // A null string leaves any earlier mapName in place.
                    if (mapName != null)
                    {
                        value.mapName = mapName;
                    }
                    break;
                }
                case 7:
                    value.cardsPack = reader.ReadBoolean();
                    break;
                default:
                    reader.SkipField();
                    break;
            }
        }

        // An empty message yields no field headers, so a default object is created here and null
        // is never returned.
        if (value == null)
        {
            value = new GameStateInitializer();
            ProtoReader.NoteObject(value, reader);
        }
        return value;
    }

    /// <summary>
    /// Accepts only exact GameStateSave instances; a subtype reaches ThrowUnexpectedSubtype before
    /// any field is written. Reference fields are skipped when null, which lets Read keep its own
    /// defaults for them.
    /// </summary>
    private static void Write(GameStateSave value, ProtoWriter writer)
    {
        if (value.GetType() != typeof(GameStateSave))
        {
            ThrowUnexpectedSubtype(typeof(GameStateSave), value.GetType());
        }

        string dateTimeRepresentation = value.dateTimeRepresentation;
        if (dateTimeRepresentation != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoWriter.WriteString(dateTimeRepresentation, writer);
        }

        GameStateInitializer initializer = value.gameStateInitializer;
        if (initializer != null)
        {
            // Nested messages use WireType.String because they are length-prefixed. The token from
            // StartSubItem must go back to EndSubItem so the length of the bytes written in
            // between can be recorded.
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            SubItemToken token = ProtoWriter.StartSubItem(initializer, writer);
            Write(initializer, writer);
            ProtoWriter.EndSubItem(token, writer);
        }

        List<MAction> history = value.actionHistoryList;
        if (history != null)
        {
            // Each action gets its own field-3 header. This is the repeated form that Read gathers
            // in its do/while loop, and an empty list writes nothing.
            foreach (MAction action in history)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(action, writer);
                Write(action, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }

        // Value-type fields are always written, even when they are zero.
        WriteInt32Field(4, value.acceptedActionCount, writer);

        DALNONIXVersion version = value.version;
        // Only values defined in DALNONIXVersion are written as a varint; any other value goes to
        // ThrowEnumException.
        ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
        if (Enum.IsDefined(typeof(DALNONIXVersion), version))
        {
            ProtoWriter.WriteInt32((int)version, writer);
        }
        else
        {
            ProtoWriter.ThrowEnumException(writer, version);
        }

        // Both timestamps are always written in the BclHelpers DateTime encoding, which
        // WriteDateTime frames as a nested message; that is why the header uses WireType.String.
        ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
        BclHelpers.WriteDateTime(value.created, writer);
        ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
        BclHelpers.WriteDateTime(value.modified, writer);
    }

    /// <summary>
    /// Mirrors the field numbers 1–7 used by Write(GameStateSave) and merges them into value or
    /// into a new save. Unknown fields are skipped.
    /// </summary>
    private static GameStateSave Read(GameStateSave value, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (value == null)
            {
                value = new GameStateSave();
                ProtoReader.NoteObject(value, reader);
            }

            switch (field)
            {
                case 1:
                {
                    string dateTimeRepresentation = reader.ReadString();
                    if (dateTimeRepresentation != null)
                    {
                        value.dateTimeRepresentation = dateTimeRepresentation;
                    }
                    break;
                }
                case 2:
                {
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    // The existing initializer, if any, is passed in, so its fields are updated in
                    // place instead of being replaced.
                    GameStateInitializer initializer = Read(value.gameStateInitializer, reader);
                    ProtoReader.EndSubItem(token, reader);
                    if (initializer != null)
                    {
                        value.gameStateInitializer = initializer;
                    }
                    break;
                }
                // Field 3 appends to an existing list in place, and a new list is assigned only
                // when none existed. For example, with 4 actions already in the list and 2 in the
                // stream, the list ends with 6.
                case 3:
                {
                    List<MAction> existing = value.actionHistoryList;
                    List<MAction> list = existing ?? new List<MAction>();
                    int fieldNumber = reader.FieldNumber;
                    do
                    {
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        MAction action = Read((MAction)null, reader);
                        ProtoReader.EndSubItem(token, reader);
                        list.Add(action);
                    } while (reader.TryReadFieldHeader(fieldNumber));

                    if (existing == null)
                    {
                        value.actionHistoryList = list;
                    }
                    break;
                }
                case 4:
                    value.acceptedActionCount = reader.ReadInt32();
                    break;
                case 5:
                {
                    // The raw varint is checked against the defined values of DALNONIXVersion; an
                    // undefined value is passed to ThrowEnumException instead of being stored.
                    int raw = reader.ReadInt32();
                    DALNONIXVersion version = default(DALNONIXVersion);
                    if (Enum.IsDefined(typeof(DALNONIXVersion), (DALNONIXVersion)raw))
                    {
                        version = (DALNONIXVersion)raw;
                    }
                    else
                    {
                        reader.ThrowEnumException(typeof(DALNONIXVersion), raw);
                    }
                    value.version = version;
                    break;
                }
                case 6:
                    // ReadDateTime consumes the nested-message form that WriteDateTime produces
                    // for fields 6 and 7.
                    value.created = BclHelpers.ReadDateTime(reader);
                    break;
                case 7:
                    value.modified = BclHelpers.ReadDateTime(reader);
                    break;
                default:
                    reader.SkipField();
                    break;
            }
        }

        if (value == null)
        {
            value = new GameStateSave();
            ProtoReader.NoteObject(value, reader);
        }
        return value;
    }

    /// <summary>
    /// Uses field numbers 10–13. profileId and playerOnDuty are always written, while gsd and
    /// aiConfig are written only when they are non-null.
    /// </summary>
    private static void Write(AsyncActionRequest value, ProtoWriter writer)
    {
        if (value.GetType() != typeof(AsyncActionRequest))
        {
            ThrowUnexpectedSubtype(typeof(AsyncActionRequest), value.GetType());
        }

        WriteInt32Field(10, value.profileId, writer);
        WriteInt32Field(11, value.playerOnDuty, writer);

        GameStateData gsd = value.gsd;
        if (gsd != null)
        {
            ProtoWriter.WriteFieldHeader(12, WireType.String, writer);
            SubItemToken token = ProtoWriter.StartSubItem(gsd, writer);
            Write(gsd, writer);
            ProtoWriter.EndSubItem(token, writer);
        }

        AIConfig aiConfig = value.aiConfig;
        if (aiConfig != null)
        {
            ProtoWriter.WriteFieldHeader(13, WireType.String, writer);
            SubItemToken token = ProtoWriter.StartSubItem(aiConfig, writer);
            Write(aiConfig, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
    }

    /// <summary>
    /// Follows the same lazy-create-and-merge pattern as the other Read methods. Fields 10–13 are
    /// handled and all other fields are skipped.
    /// </summary>
    private static AsyncActionRequest Read(AsyncActionRequest value, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (value == null)
            {
                value = new AsyncActionRequest();
                ProtoReader.NoteObject(value, reader);
            }

            switch (field)
            {
                case 10:
                    value.profileId = reader.ReadInt32();
                    break;
                case 11:
                    value.playerOnDuty = reader.ReadInt32();
                    break;
                case 12:
                {
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    // The existing gsd is passed in, so a repeated field 12 merges into the same
                    // object.
                    GameStateData gsd = Read(value.gsd, reader);
                    ProtoReader.EndSubItem(token, reader);
                    if (gsd != null)
                    {
                        value.gsd = gsd;
                    }
                    break;
                }
                case 13:
                {
                    SubItemToken token = ProtoReader.StartSubItem(reader);
                    AIConfig aiConfig = Read(value.aiConfig, reader);
                    ProtoReader.EndSubItem(token, reader);
                    if (aiConfig != null)
                    {
                        value.aiConfig = aiConfig;
                    }
                    break;
                }
                default:
                    reader.SkipField();
                    break;
            }
        }

        if (value == null)
        {
            value = new AsyncActionRequest();
            ProtoReader.NoteObject(value, reader);
        }
        return value;
    }

    /// <summary>
    /// Writes the two float arrays as repeated Fixed32 fields 10 and 11, one header per element.
    /// Then come the scalar floats 12–40, the optional configGuid string 41, the floats 42–45 and
    /// the varint ints 46–48.
    /// </summary>
    private static void Write(AIConfig value, ProtoWriter writer)
    {
        if (value.GetType() != typeof(AIConfig))
        {
            ThrowUnexpectedSubtype(typeof(AIConfig), value.GetType());
        }

        float[] turnActionPriority = value.turnActionPriority;
        if (turnActionPriority != null)
        {
            // Elements are written in array order, each under its own header, so a 3-element array
            // yields three field-10 entries. A null or empty array writes nothing.
            foreach (float priority in turnActionPriority)
            {
                WriteSingleField(10, priority, writer);
            }
        }

        float[] projectPriority = value.projectPriority;
        if (projectPriority != null)
        {
            foreach (float priority in projectPriority)
            {
                WriteSingleField(11, priority, writer);
            }
        }

        WriteSingleField(12, value.projectBidThreshold, writer);
        WriteSingleField(13, value.projectTakeThreshold, writer);
        WriteSingleField(14, value.projectBidAllThreshold, writer);
        WriteSingleField(15, value.attackTerritoryWeight, writer);
        WriteSingleField(16, value.attackCastleWeight, writer);
        WriteSingleField(17, value.attackPerfectCityWeight, writer);
        WriteSingleField(18, value.attackTerritoriesLeaderWeight, writer);
        WriteSingleField(19, value.attackBecomeTerritoriesLeaderWeight, writer);
        WriteSingleField(20, value.attackAgainstTerritoriesLeaderWeight, writer);
        WriteSingleField(21, value.attackCastleLeaderWeight, writer);
        WriteSingleField(22, value.attackBecomeCastleLeaderWeight, writer);
        WriteSingleField(23, value.attackAgainstCastleLeaderWeight, writer);
        WriteSingleField(24, value.attackProjectLeaderWeight, writer);
        WriteSingleField(25, value.attackAgainstProjectLeaderWeight, writer);
        WriteSingleField(26, value.attackMagnificoWeight, writer);
        WriteSingleField(27, value.attackAgainstMagnificoWeight, writer);
        WriteSingleField(28, value.attackTopPlayerWeight, writer);
        WriteSingleField(29, value.attackAgainstTopPlayerWeight, writer);
        WriteSingleField(30, value.attackAgainstPVWeight, writer);
        WriteSingleField(31, value.attackAgainstInfantryWeight, writer);
        WriteSingleField(32, value.attackAgainstMachinesWeight, writer);
        WriteSingleField(33, value.attackValueThreshold, writer);
        WriteSingleField(34, value.attackRiskClass, writer);
        WriteSingleField(35, value.attackCastleRiskClass, writer);
        WriteSingleField(36, value.attackPerfectCityRiskClass, writer);
        WriteSingleField(37, value.attackAgainstTopPlayerRiskClassAdditive, writer);
        WriteSingleField(38, value.invasionInfantryWeight, writer);
        WriteSingleField(39, value.invasionCoinsWeight, writer);
        WriteSingleField(40, value.invasionBorderCountWeight, writer);

        // configGuid is the only reference-type scalar in this method; it is omitted when null,
        // while every numeric field is always written.
        string configGuid = value.configGuid;
        if (configGuid != null)
        {
            ProtoWriter.WriteFieldHeader(41, WireType.String, writer);
            ProtoWriter.WriteString(configGuid, writer);
        }

        WriteSingleField(42, value.fitness, writer);
        WriteSingleField(43, value.intergenerationalFitness, writer);
        WriteSingleField(44, value.randomReinforcePerfectCities, writer);
        WriteSingleField(45, value.randomSkipAttack, writer);
        WriteInt32Field(46, value.infantryLeftDefending, writer);
        WriteInt32Field(47, value.infantryLeftDefendingWhenLastInTurnOrder, writer);
        WriteInt32Field(48, value.numberOfAttackSimulations, writer);
    }

    /// <summary>
    /// WriteSingle encodes according to the wire type of the header just written, so the Fixed32
    /// header gives a fixed 4-byte payload. For example, 1.5f takes 4 bytes plus the header byte.
    /// </summary>
    private static void WriteSingleField(int field, float number, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(field, WireType.Fixed32, writer);
        ProtoWriter.WriteSingle(number, writer);
    }

    /// <summary>
    /// Writes the value as a varint. Small non-negative values are short (5 takes one byte), but a
    /// negative int takes 10 bytes because protobuf sign-extends int32 to 64 bits.
    /// </summary>
    private static void WriteInt32Field(int field, int number, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(field, WireType.Variant, writer);
        ProtoWriter.WriteInt32(number, writer);
    }
}
