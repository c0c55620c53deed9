/*
 * Decodes AIConfig objects from protobuf data, and encodes and decodes AIGeneticWorkerJob and
 * MapData, by working directly on protobuf-net's ProtoReader and ProtoWriter. Each Read loops over
 * field headers until the current message or sub-item ends. It creates its target object only when
 * the first field arrives, or at the end if no field arrived, so a null argument never comes back
 * as null. Each Write emits fields in ascending number order and wraps nested messages in
 * StartSubItem/EndSubItem pairs. The Write and Read overloads for the same type must agree on
 * field numbers and wire types, and nested values go through further Write/Read overloads such as
 * those for Card, Region and GameStateInitializer. On read, repeated fields are appended to
 * whatever the object already holds rather than replacing it, which follows protobuf merge
 * semantics.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

    public sealed partial class MagnificoSerializer: TypeModel
    {
        /// <summary>
        /// Fills obj, or a new AIConfig if obj is null, from the reader's current message. Fields
        /// 10 and 11 are repeated floats, fields 12 to 40 and 42 to 45 are single floats, 41 is a
        /// string and 46 to 48 are 32-bit integers. Any other number, including every number below
        /// 10, falls to the default branch and is skipped. Scalar fields that repeat overwrite each
        /// other, so the last occurrence wins.
        /// </summary>
        private static AIConfig Read(AIConfig obj, ProtoReader reader)
        {
            int num;
            // ReadFieldHeader yields 0 once the enclosing message or sub-item is exhausted, and
            // that ends the loop. A positive result is the field number, and the reader's WireType
            // then describes how its value is encoded.
            while ((num = reader.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                case 10:
                    // The object is built lazily, at the first field that actually arrives, and is
                    // registered with the reader through NoteObject before any of its fields are
                    // filled. Every case repeats this guard because any field can be the first one
                    // in the stream.
                    if (obj == null)
                    {
                        AIConfig created = new AIConfig();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    {
                        // The current array is kept so that newly read values are appended after
                        // it rather than replacing it. For example, an existing array of {0.5,
                        // 1.0} followed by incoming values 2.0 and 3.0 ends up as {0.5, 1.0, 2.0,
                        // 3.0}.
                        float[] existing = obj.turnActionPriority;
                        List<float> list = new List<float>();
                        // Two encodings are accepted. In the unpacked form each float is its own
                        // Fixed32 field carrying number 10. In the packed form a single
                        // String-typed field holds a length-delimited run of Fixed32 values. The
                        // wire type of the header that was just read selects the branch.
                        if (reader.WireType != WireType.String)
                        {
                            int field = reader.FieldNumber;
                            // The header for the first element has already been consumed, so a
                            // value is read before anything is tested. TryReadFieldHeader moves
                            // forward only when the next header carries the same field number.
                            // Otherwise it leaves that header for the outer loop, so several
                            // consecutive repeats are gathered in one pass.
                            do
                            {
                                list.Add(reader.ReadSingle());
                            } while (reader.TryReadFieldHeader(field));
                        }
                        else
                        {
                            // The token from StartSubItem limits reading to the packed block's
                            // length. It must be handed to EndSubItem once the block is done, so
                            // that the reader returns to the enclosing message's bounds.
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            // HasSubValue reports whether bytes remain inside the packed block.
                            // Each step reads one 4-byte float, so a block of 12 bytes yields 3
                            // values.
                            while (ProtoReader.HasSubValue(WireType.Fixed32, reader))
                            {
                                list.Add(reader.ReadSingle());
                            }
                            ProtoReader.EndSubItem(token, reader);
                        }
                        // num2 is the count of values already present, with a null array counting
                        // as 0. It becomes both the offset for the new values and part of the new
                        // length.
                        int num2;
                        if (existing != null)
                        {
                            num2 = existing.Length;
                        }
                        else
                        {
                            num2 = 0;
                        }
                        // The merged array is sized as old plus new. For example, 3 existing
                        // floats plus 2 just read give an array of 5, where indexes 0 to 2 hold
                        // the old values and 3 to 4 the new ones.
                        float[] result = new float[num2 + list.Count];
                        // The copy of the old array is skipped when it is null or empty. Calling
                        // CopyTo on a null array would throw.
                        if (num2 != 0)
                        {
                            existing.CopyTo(result, 0);
                        }
                        list.CopyTo(result, num2);
                        if (result != null)
                        {
                            obj.turnActionPriority = result;
                        }
                    }
                    break;
                case 11:
                    if (obj == null)
                    {
                        AIConfig created = new AIConfig();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    {
                        // Handled the same way as field 10 but for projectPriority. Packed or
                        // unpacked floats are gathered and then appended after any values the
                        // object already holds.
                        float[] existing = obj.projectPriority;
                        List<float> list = new List<float>();
                        if (reader.WireType != WireType.String)
                        {
                            int field = reader.FieldNumber;
                            do
                            {
                                list.Add(reader.ReadSingle());
                            } while (reader.TryReadFieldHeader(field));
                        }
                        else
                        {
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            while (ProtoReader.HasSubValue(WireType.Fixed32, reader))
                            {
                                list.Add(reader.ReadSingle());
                            }
                            ProtoReader.EndSubItem(token, reader);
                        }
                        int num2;
                        if (existing != null)
                        {
                            num2 = existing.Length;
                        }
                        else
                        {
                            num2 = 0;
                        }
                        float[] result = new float[num2 + list.Count];
                        if (num2 != 0)
                        {
                            existing.CopyTo(result, 0);
                        }
                        list.CopyTo(result, num2);
                        if (result != null)
                        {
                            obj.projectPriority = result;
                        }
                    }
                    break;
                case 12:
                    if (obj == null)
                    {
                        AIConfig created = new AIConfig();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    // ReadSingle reads a 4-byte IEEE float. A later occurrence of field 12 in the
                    // same message overwrites this value.
                    obj.projectBidThreshold = reader.ReadSingle();
                    break;
                case 13:
                    if (obj == null)
                    {
                        AIConfig created = new AIConfig();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    obj.projectTakeThreshold = reader.ReadSingle();
                    break;
                case 14:
                    if (obj == null)
                    {
                        AIConfig created = new AIConfig();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    obj.projectBidAllThreshold = reader.ReadSingle();
                    break;
                case 15:
                    if (obj == null)
                    {
                        AIConfig created = new AIConfig();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    obj.attackTerritoryWeight = reader.ReadSingle();
                    break;
                case 16:
                    if (obj == null)
                    {
                        AIConfig created = new AIConfig();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    obj.attackCastleWeight = reader.ReadSingle();
                    break;
                case 17:
                    if (obj == null)
                    {
                        AIConfig created = new AIConfig();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    obj.attackPerfectCityWeight = reader.ReadSingle();
                    break;
                case 18:
                    if (obj == null)
                    {
                        AIConfig created = new AIConfig();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    obj.attackTerritoriesLeaderWeight = reader.ReadSingle();
                    break;
                case 19:
                    if (obj == null)
                    {
                        AIConfig created = new AIConfig();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    obj.attackBecomeTerritoriesLeaderWeight = reader.ReadSingle();
                    break;
                case 20:
                    if (obj == null)
                    {
                        AIConfig created = new AIConfig();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    obj.attackAgainstTerritoriesLeaderWeight = reader.ReadSingle();
                    break;
                case 21:
                    if (obj == null)
                    {
                        AIConfig created = new AIConfig();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    obj.attackCastleLeaderWeight = reader.ReadSingle();
                    break;
                case 22:
                    if (obj == null)
                    {
                        AIConfig created = new AIConfig();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    obj.attackBecomeCastleLeaderWeight = reader.ReadSingle();
                    break;
                case 23:
                    if (obj == null)
                    {
                        AIConfig created = new AIConfig();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    obj.attackAgainstCastleLeaderWeight = reader.ReadSingle();
                    break;
                case 24:
                    if (obj == null)
                    {
                        AIConfig created = new AIConfig();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    obj.attackProjectLeaderWeight = reader.ReadSingle();
                    break;
                case 25:
                    if (obj == null)
                    {
                        AIConfig created = new AIConfig();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    obj.attackAgainstProjectLeaderWeight = reader.ReadSingle();
                    break;
                case 26:
                    if (obj == null)
                    {
                        AIConfig created = new AIConfig();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    obj.attackMagnificoWeight = reader.ReadSingle();
                    break;
                case 27:
                    if (obj == null)
                    {
                        AIConfig created = new AIConfig();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    obj.attackAgainstMagnificoWeight = reader.ReadSingle();
                    break;
                case 28:
                    if (obj == null)
                    {
                        AIConfig created = new AIConfig();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    obj.attackTopPlayerWeight = reader.ReadSingle();
                    break;
                case 29:
                    if (obj == null)
                    {
                        AIConfig created = new AIConfig();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    obj.attackAgainstTopPlayerWeight = reader.ReadSingle();
                    break;
                case 30:
                    if (obj == null)
                    {
                        AIConfig created = new AIConfig();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    obj.attackAgainstPVWeight = reader.ReadSingle();
                    break;
                case 31:
                    if (obj == null)
                    {
                        AIConfig created = new AIConfig();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    obj.attackAgainstInfantryWeight = reader.ReadSingle();
                    break;
                case 32:
                    if (obj == null)
                    {
                        AIConfig created = new AIConfig();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    obj.attackAgainstMachinesWeight = reader.ReadSingle();
                    break;
                case 33:
                    if (obj == null)
                    {
                        AIConfig created = new AIConfig();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    obj.attackValueThreshold = reader.ReadSingle();
                    break;
                case 34:
                    if (obj == null)
                    {
                        AIConfig created = new AIConfig();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    obj.attackRiskClass = reader.ReadSingle();
                    break;
                case 35:
                    if (obj == null)
                    {
                        AIConfig created = new AIConfig();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    obj.attackCastleRiskClass = reader.ReadSingle();
                    break;
                case 36:
                    if (obj == null)
                    {
                        AIConfig created = new AIConfig();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    obj.attackPerfectCityRiskClass = reader.ReadSingle();
                    break;
                case 37:
                    if (obj == null)
                    {
                        AIConfig created = new AIConfig();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    obj.attackAgainstTopPlayerRiskClassAdditive = reader.ReadSingle();
                    break;
                case 38:
                    if (obj == null)
                    {
                        AIConfig created = new AIConfig();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    obj.invasionInfantryWeight = reader.ReadSingle();
                    break;
                case 39:
                    if (obj == null)
                    {
                        AIConfig created = new AIConfig();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    obj.invasionCoinsWeight = reader.ReadSingle();
                    break;
                case 40:
                    if (obj == null)
                    {
                        AIConfig created = new AIConfig();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    obj.invasionBorderCountWeight = reader.ReadSingle();
                    break;
                case 41:
                    if (obj == null)
                    {
                        AIConfig created = new AIConfig();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    {
                        // A null from ReadString leaves the previous configGuid untouched instead
                        // of clearing it.
                        string text = reader.ReadString();
                        if (text != null)
                        {
                            obj.configGuid = text;
                        }
                    }
                    break;
                case 42:
                    if (obj == null)
                    {
                        AIConfig created = new AIConfig();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    obj.fitness = reader.ReadSingle();
                    break;
                case 43:
                    if (obj == null)
                    {
                        AIConfig created = new AIConfig();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    obj.intergenerationalFitness = reader.ReadSingle();
                    break;
                case 44:
                    if (obj == null)
                    {
                        AIConfig created = new AIConfig();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    obj.randomReinforcePerfectCities = reader.ReadSingle();
                    break;
                case 45:
                    if (obj == null)
                    {
                        AIConfig created = new AIConfig();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    obj.randomSkipAttack = reader.ReadSingle();
                    break;
                case 46:
                    if (obj == null)
                    {
                        AIConfig created = new AIConfig();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    // Fields 46 to 48 are integers and are read with ReadInt32 rather than
                    // ReadSingle, so the matching writer has to use an integer wire type for them.
                    obj.infantryLeftDefending = reader.ReadInt32();
                    break;
                case 47:
                    if (obj == null)
                    {
                        AIConfig created = new AIConfig();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    obj.infantryLeftDefendingWhenLastInTurnOrder = reader.ReadInt32();
                    break;
                case 48:
                    if (obj == null)
                    {
                        AIConfig created = new AIConfig();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    obj.numberOfAttackSimulations = reader.ReadInt32();
                    break;
                // Unrecognised field numbers still cause the object to be created, so that a
                // message made only of unknown fields yields an empty AIConfig. SkipField then
                // discards the value according to its wire type, which keeps newer or foreign data
                // readable.
                default:
                    if (obj == null)
                    {
                        AIConfig created = new AIConfig();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    reader.SkipField();
                    break;
                }
            }
            // Reached when the message held no fields at all. A fresh, registered AIConfig is
            // still returned, so callers such as the field-3 loop of the job reader never add a
            // null entry.
            if (obj == null)
            {
                AIConfig created = new AIConfig();
                ProtoReader.NoteObject(created, reader);
                obj = created;
            }
            return obj;
        }

        /// <summary>
        /// Encodes a job as fields 1 to 6. The strings and the nested initializer are omitted when
        /// null, each AIConfig becomes its own field-3 record, and generation and tournamentType
        /// are always written, even when they are zero. The matching Read below decodes the same
        /// numbers.
        /// </summary>
        private static void Write(AIGeneticWorkerJob obj, ProtoWriter writer)
        {
            // Only the exact AIGeneticWorkerJob layout is encoded here. A derived instance is
            // rejected through ThrowUnexpectedSubtype instead of being written with its extra
            // state silently dropped.
            if (obj.GetType() != typeof(AIGeneticWorkerJob))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(AIGeneticWorkerJob), obj.GetType());
            }

            string jobGuid = obj.jobGuid;
            if (jobGuid != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoWriter.WriteString(jobGuid, writer);
            }

            GameStateInitializer gameStateInitializer = obj.gameStateInitializer;
            if (gameStateInitializer != null)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                // A nested message is written with the String wire type, meaning length-delimited.
                // The token from StartSubItem lets EndSubItem fill in the length once the inner
                // Write has finished.
                SubItemToken token = ProtoWriter.StartSubItem(gameStateInitializer, writer);
                Write(gameStateInitializer, writer);
                ProtoWriter.EndSubItem(token, writer);
            }

            IList<AIConfig> local = obj.aiconfigs;
            if (local != null)
            {
                IList<AIConfig> list = local;
                // The list is written unpacked, with one field-3 header and one length-delimited
                // sub-message for each config. Read for field 3 then collects consecutive repeats
                // back into the list in the same order.
                foreach (AIConfig current in list)
                {
                    ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
                    SubItemToken token = ProtoWriter.StartSubItem(current, writer);
                    Write(current, writer);
                    ProtoWriter.EndSubItem(token, writer);
                }
            }

            // Variant integers are written unconditionally, so a zero value still costs a header
            // and a byte, and the reader assigns it explicitly.
            int generation = obj.generation;
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
            ProtoWriter.WriteInt32(generation, writer);
            int tournamentType = obj.tournamentType;
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
            ProtoWriter.WriteInt32(tournamentType, writer);
            // Field 6 is written last, and only when the guid is non-null. A missing field leaves
            // the reader's tournamentGuid at whatever the new or existing object held.
            string tournamentGuid = obj.tournamentGuid;
            if (tournamentGuid != null)
            {
                ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
                ProtoWriter.WriteString(tournamentGuid, writer);
            }
        }

        /// <summary>
        /// Fills obj, or a new AIGeneticWorkerJob, from fields 1 to 6. Field 2 is read as a nested
        /// initializer, and field 3 as a run of nested AIConfig messages appended to the list.
        /// </summary>
        private static AIGeneticWorkerJob Read(AIGeneticWorkerJob obj, ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                default:
                    // Field 6 is handled inside the default branch rather than in its own case.
                    // Every other number outside 1 to 5 is skipped after the object has been
                    // created.
                    if (num != 6)
                    {
                        if (obj == null)
                        {
                            AIGeneticWorkerJob created = new AIGeneticWorkerJob();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        reader.SkipField();
                    }
                    else
                    {
                        if (obj == null)
                        {
                            AIGeneticWorkerJob created = new AIGeneticWorkerJob();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        string text = reader.ReadString();
                        if (text != null)
                        {
                            obj.tournamentGuid = text;
                        }
                    }
                    break;
                case 2:
                    if (obj == null)
                    {
                        AIGeneticWorkerJob created = new AIGeneticWorkerJob();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    {
                        // The current initializer is handed to the nested Read, so that Read can
                        // fill that instance. The result is stored back only when it is non-null.
                        GameStateInitializer existing = obj.gameStateInitializer;
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        GameStateInitializer result = Read(existing, reader);
                        ProtoReader.EndSubItem(token, reader);
                        if (result != null)
                        {
                            obj.gameStateInitializer = result;
                        }
                    }
                    break;
                case 3:
                    if (obj == null)
                    {
                        AIGeneticWorkerJob created = new AIGeneticWorkerJob();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    {
                        // If aiconfigs already holds a list, the new configs are appended to that
                        // same instance and the property is not reassigned. Only a list created
                        // here is assigned back. For example, an existing list of 1 config
                        // followed by 2 field-3 records leaves the same list holding 3.
                        IList<AIConfig> configs = obj.aiconfigs;
                        IList<AIConfig> list = configs;
                        if (configs == null)
                        {
                            configs = new List<AIConfig>();
                        }
                        int field = reader.FieldNumber;
                        do
                        {
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            // Each element is read starting from null, so every record yields a
                            // new AIConfig. The AIConfig Read above never returns null, so no null
                            // entries are added.
                            AIConfig item = Read((AIConfig)null, reader);
                            ProtoReader.EndSubItem(token, reader);
                            configs.Add(item);
                        } while (reader.TryReadFieldHeader(field));
                        // The comparison is by reference. When the original list was reused, no
                        // assignment is needed because it was mutated in place.
                        IList<AIConfig> replacement = (list == configs) ? null : configs;
                        if (replacement != null)
                        {
                            obj.aiconfigs = replacement;
                        }
                    }
                    break;
                case 4:
                    if (obj == null)
                    {
                        AIGeneticWorkerJob created = new AIGeneticWorkerJob();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    // Fields 4 and 5 are plain Variant integers, and a later duplicate overwrites
                    // an earlier one.
                    obj.generation = reader.ReadInt32();
                    break;
                case 5:
                    if (obj == null)
                    {
                        AIGeneticWorkerJob created = new AIGeneticWorkerJob();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    obj.tournamentType = reader.ReadInt32();
                    break;
                // Field 1 is the job guid. As with field 6, a null string leaves the current value
                // in place.
                case 1:
                    if (obj == null)
                    {
                        AIGeneticWorkerJob created = new AIGeneticWorkerJob();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    {
                        string text = reader.ReadString();
                        if (text != null)
                        {
                            obj.jobGuid = text;
                        }
                    }
                    break;
                }
            }
            // A job message with no fields still produces a new, registered instance rather than
            // null.
            if (obj == null)
            {
                AIGeneticWorkerJob created = new AIGeneticWorkerJob();
                ProtoReader.NoteObject(created, reader);
                obj = created;
            }
            return obj;
        }

        /// <summary>
        /// Encodes a map as fields 10 to 18 in ascending order. Nested objects and each list or
        /// array element are written as length-delimited sub-messages. availableCastles is always
        /// written. Null members are omitted.
        /// </summary>
        private static void Write(MapData obj, ProtoWriter writer)
        {
            if (obj.GetType() != typeof(MapData))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(MapData), obj.GetType());
            }

            AdjacencyMatrix adjacencyMatrix = obj.adjacencyMatrix;
            if (adjacencyMatrix != null)
            {
                // The adjacency matrix is written as a single nested message. The reader passes
                // its existing matrix into the matching Read so that Read can fill it in place.
                ProtoWriter.WriteFieldHeader(10, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(adjacencyMatrix, writer);
                Write(adjacencyMatrix, writer);
                ProtoWriter.EndSubItem(token, writer);
            }

            List<Region> local = obj.regions;
            if (local != null)
            {
                List<Region> list = local;
                foreach (Region current in list)
                {
                    // Each region is written as its own field-11 record, in list order. The reader
                    // rebuilds the list by appending in the order the records arrive.
                    ProtoWriter.WriteFieldHeader(11, WireType.String, writer);
                    SubItemToken token = ProtoWriter.StartSubItem(current, writer);
                    Write(current, writer);
                    ProtoWriter.EndSubItem(token, writer);
                }
            }

            // The start bundle is a single nested message, field 12, kept separate from the
            // repeated bundles written as field 13.
            RegionResourceBundle startRegionResourceBundle = obj.startRegionResourceBundle;
            if (startRegionResourceBundle != null)
            {
                ProtoWriter.WriteFieldHeader(12, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(startRegionResourceBundle, writer);
                Write(startRegionResourceBundle, writer);
                ProtoWriter.EndSubItem(token, writer);
            }

            List<RegionResourceBundle> local2 = obj.regionResourceBundles;
            if (local2 != null)
            {
                List<RegionResourceBundle> list = local2;
                foreach (RegionResourceBundle current in list)
                {
                    ProtoWriter.WriteFieldHeader(13, WireType.String, writer);
                    SubItemToken token = ProtoWriter.StartSubItem(current, writer);
                    Write(current, writer);
                    ProtoWriter.EndSubItem(token, writer);
                }
            }
            
            // Written even when zero, so a decoded map always receives an explicit
            // availableCastles value when it comes from this writer.
            int availableCastles = obj.availableCastles;
            ProtoWriter.WriteFieldHeader(14, WireType.Variant, writer);
            ProtoWriter.WriteInt32(availableCastles, writer);
            
            Card[] fixedMachines = obj.fixedMachines;
            if (fixedMachines != null)
            {
                // Null entries in fixedMachines are skipped, so array positions are not preserved.
                // For example, {A, null, B} writes two field-15 records, and these read back as
                // {A, B}.
                for (int i = 0; i < fixedMachines.Length; i++)
                {
                    Card card = fixedMachines[i];
                    if (card != null)
                    {
                        ProtoWriter.WriteFieldHeader(15, WireType.String, writer);
                        SubItemToken token = ProtoWriter.StartSubItem(card, writer);
                        Write(card, writer);
                        ProtoWriter.EndSubItem(token, writer);
                    }
                }
            }
            
            // Each project card is written as its own field-16 record, in deck order. The reader
            // appends them back in the same sequence.
            List<Card> local3 = obj.projectsDeck;
            if (local3 != null)
            {
                List<Card> list = local3;
                foreach (Card current in list)
                {
                    ProtoWriter.WriteFieldHeader(16, WireType.String, writer);
                    SubItemToken token = ProtoWriter.StartSubItem(current, writer);
                    Write(current, writer);
                    ProtoWriter.EndSubItem(token, writer);
                }
            }
            
            // The integers are written unpacked, with one field-17 Variant header for each
            // element. The reader accepts this form as well as the packed one.
            int[] targetVictoryPointChoices = obj.targetVictoryPointChoices;
            if (targetVictoryPointChoices != null)
            {
                for (int j = 0; j < targetVictoryPointChoices.Length; j++)
                {
                    int num = targetVictoryPointChoices[j];
                    ProtoWriter.WriteFieldHeader(17, WireType.Variant, writer);
                    ProtoWriter.WriteInt32(num, writer);
                }
            }
            
            // The name is written last, as field 18, and only when it is non-null.
            string name = obj.name;
            if (name != null)
            {
                ProtoWriter.WriteFieldHeader(18, WireType.String, writer);
                ProtoWriter.WriteString(name, writer);
            }
        }

        /// <summary>
        /// Fills obj, or a new MapData, from fields 10 to 18. Single nested objects are read into
        /// the existing instance, lists are extended in place, and arrays are rebuilt with the
        /// incoming items appended after the current ones.
        /// </summary>
        private static MapData Read(MapData obj, ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                default:
                    // Field 18, the name, is handled inside the default branch. Every other
                    // unknown number is skipped after the map has been created.
                    if (num != 18)
                    {
                        if (obj == null)
                        {
                            MapData created = new MapData();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        reader.SkipField();
                    }
                    else
                    {
                        // A null string from the reader leaves the current name unchanged.
                        if (obj == null)
                        {
                            MapData created = new MapData();
                            ProtoReader.NoteObject(created, reader);
                            obj = created;
                        }
                        string text = reader.ReadString();
                        if (text != null)
                        {
                            obj.name = text;
                        }
                    }
                    break;
                case 10:
                    if (obj == null)
                    {
                        MapData created = new MapData();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    {
                        // The existing matrix goes into the nested Read so that Read can fill it.
                        // The returned instance replaces the field only when it is non-null.
                        AdjacencyMatrix existing = obj.adjacencyMatrix;
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        AdjacencyMatrix result = Read(existing, reader);
                        ProtoReader.EndSubItem(token, reader);
                        if (result != null)
                        {
                            obj.adjacencyMatrix = result;
                        }
                    }
                    break;
                case 11:
                    if (obj == null)
                    {
                        MapData created = new MapData();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    {
                        // Regions are appended to the current list if there is one. A new list is
                        // created and assigned only when the property was null, as in the field-3
                        // logic of the job reader.
                        List<Region> regions = obj.regions;
                        List<Region> list = regions;
                        if (regions == null)
                        {
                            regions = new List<Region>();
                        }
                        // The field number is kept so that TryReadFieldHeader takes in only
                        // directly consecutive field-11 records. A region record that appears
                        // after some other field starts a new pass, and that pass appends to the
                        // same list.
                        int field = reader.FieldNumber;
                        do
                        {
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            Region item = Read((Region)null, reader);
                            ProtoReader.EndSubItem(token, reader);
                            regions.Add(item);
                        } while (reader.TryReadFieldHeader(field));
                        List<Region> replacement = (list == regions) ? null : regions;
                        if (replacement != null)
                        {
                            obj.regions = replacement;
                        }
                    }
                    break;
                case 12:
                    if (obj == null)
                    {
                        MapData created = new MapData();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    {
                        // The start bundle is filled through the nested Read in the same way as
                        // the adjacency matrix, replacing the field only with a non-null result.
                        RegionResourceBundle existing = obj.startRegionResourceBundle;
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        RegionResourceBundle result = Read(existing, reader);
                        ProtoReader.EndSubItem(token, reader);
                        if (result != null)
                        {
                            obj.startRegionResourceBundle = result;
                        }
                    }
                    break;
                case 13:
                    if (obj == null)
                    {
                        MapData created = new MapData();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    {
                        // Repeated bundles are appended to the existing list in place. A list
                        // created because the property was null is then assigned back.
                        List<RegionResourceBundle> bundles = obj.regionResourceBundles;
                        List<RegionResourceBundle> list = bundles;
                        if (bundles == null)
                        {
                            bundles = new List<RegionResourceBundle>();
                        }
                        int field = reader.FieldNumber;
                        do
                        {
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            RegionResourceBundle item = Read((RegionResourceBundle)null, reader);
                            ProtoReader.EndSubItem(token, reader);
                            bundles.Add(item);
                        } while (reader.TryReadFieldHeader(field));
                        List<RegionResourceBundle> replacement = (list == bundles) ? null : bundles;
                        if (replacement != null)
                        {
                            obj.regionResourceBundles = replacement;
                        }
                    }
                    break;
                case 14:
                    if (obj == null)
                    {
                        MapData created = new MapData();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    obj.availableCastles = reader.ReadInt32();
                    break;
                case 15:
                    if (obj == null)
                    {
                        MapData created = new MapData();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    {
                        // Cards are messages and so have no packed form, which makes this an
                        // unpacked-only loop. The incoming cards are gathered in a temporary list
                        // and then appended after any cards the array already holds.
                        Card[] fixedMachines = obj.fixedMachines;
                        List<Card> list = new List<Card>();
                        int field = reader.FieldNumber;
                        do
                        {
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            Card item = Read((Card)null, reader);
                            ProtoReader.EndSubItem(token, reader);
                            list.Add(item);
                        } while (reader.TryReadFieldHeader(field));
                        int num2;
                        if (fixedMachines != null)
                        {
                            num2 = fixedMachines.Length;
                        }
                        else
                        {
                            num2 = 0;
                        }
                        // For example, an existing fixedMachines of length 2 plus 3 incoming cards
                        // yields a new array of 5, with the old cards at indexes 0 and 1.
                        Card[] result = new Card[num2 + list.Count];
                        if (num2 != 0)
                        {
                            fixedMachines.CopyTo(result, 0);
                        }
                        list.CopyTo(result, num2);
                        if (result != null)
                        {
                            obj.fixedMachines = result;
                        }
                    }
                    break;
                case 16:
                    if (obj == null)
                    {
                        MapData created = new MapData();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                    {
                        // The deck is extended in place when it already exists. The property is
                        // reassigned only when a new list had to be made.
                        List<Card> deck = obj.projectsDeck;
                        List<Card> list2 = deck;
                        if (deck == null)
                        {
                            deck = new List<Card>();
                        }
                        int field = reader.FieldNumber;
                        do
                        {
                            SubItemToken token = ProtoReader.StartSubItem(reader);
                            Card item = Read((Card)null, reader);
                            ProtoReader.EndSubItem(token, reader);
                            deck.Add(item);
                        } while (reader.TryReadFieldHeader(field));
                        List<Card> replacement = (list2 == deck) ? null : deck;
                        if (replacement != null)
                        {
                            obj.projectsDeck = replacement;
                        }
                    }
                    break;
                case 17:
                    if (obj == null)
                    {
                        MapData created = new MapData();
                        ProtoReader.NoteObject(created, reader);
                        obj = created;
                    }
                {
                    // Handled like the float arrays of AIConfig, but with Variant integers.
                    // Unpacked repeats and a packed String block are both accepted, and the values
                    // are appended after the current array.
                    int[] existing = obj.targetVictoryPointChoices;
                    List<int> list3 = new List<int>();
                    if (reader.WireType != WireType.String)
                    {
                        int field = reader.FieldNumber;
                        do
                        {
                            list3.Add(reader.ReadInt32());
                        } while (reader.TryReadFieldHeader(field));
                    }
                    else
                    {
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        // In the packed form each value is a varint of variable length, so
                        // HasSubValue is checked again before every ReadInt32 until the block's
                        // bytes are used up.
                        while (ProtoReader.HasSubValue(WireType.Variant, reader))
                        {
                            list3.Add(reader.ReadInt32());
                        }
                        ProtoReader.EndSubItem(token, reader);
                    }
                    int num2;
                    if (existing != null)
                    {
                        num2 = existing.Length;
                    }
                    else
                    {
                        num2 = 0;
                    }
                    // For example, an existing {10, 12} plus incoming 15 gives {10, 12, 15}.
                    int[] result = new int[num2 + list3.Count];
                    if (num2 != 0)
                    {
                        existing.CopyTo(result, 0);
                    }
                    list3.CopyTo(result, num2);
                    if (result != null)
                    {
                        obj.targetVictoryPointChoices = result;
                    }
                }
                    break;
                }
            }
            // An empty map message still returns a new MapData registered with the reader, so
            // callers get a non-null result.
            if (obj == null)
            {
                MapData created = new MapData();
                ProtoReader.NoteObject(created, reader);
                obj = created;
            }
            return obj;
        }
    }
