/*
 * Encodes the game's saved state (GameStateData with its nested map, cards and players), a version
 * enum and an adjacency structure to and from the protobuf wire format, inside a protobuf-net
 * TypeModel subclass. Each type has a Write overload that emits its fields in ascending
 * field-number order. Each type also has a Read overload that loops over incoming field headers
 * and dispatches on the number. Nested messages go through other Write/Read overloads of this
 * class, bracketed by StartSubItem/EndSubItem pairs that share one writer or reader. Reads merge
 * into the object they are given and create it only when it is null, so lists and arrays grow
 * rather than being replaced.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class MagnificoSerializer : TypeModel {
    /// <summary>
    /// Emits a complete field, header included, always under field number 1, so a caller must not
    /// write its own header before calling this.
    /// </summary>
    private static void Write(global::DALNONIXVersion obj, ProtoBuf.ProtoWriter dest) {
        ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
        // Each edition maps to a fixed wire number (V1_0 is 0, V1_1 is 1, V1_2 is 2). These
        // numbers are what gets stored, not the enum's own values, so reordering the enum is
        // harmless but changing a number here breaks saved data.
        switch (obj) {
            case global::DALNONIXVersion.V1_0:
            	ProtoWriter.WriteInt32(0, dest);
            	return;
            case global::DALNONIXVersion.V1_1:
            	ProtoWriter.WriteInt32(1, dest);
            	return;
            case global::DALNONIXVersion.V1_2:
            	ProtoWriter.WriteInt32(2, dest);
            	return;
        }
        // Reached only for a value outside the three cases, such as an int cast to the enum; the
        // header has already been written when the exception is raised.
        ProtoWriter.ThrowEnumException(dest, obj);
    }

    /// <summary>
    /// Read ignores the incoming value and returns a fresh enum; an unknown wire number throws
    /// instead of falling back, so adding a DALNONIXVersion member needs a new case on both sides.
    /// </summary>
    private static global::DALNONIXVersion Read(global::DALNONIXVersion value, ProtoReader source) {
        global::DALNONIXVersion result = default(global::DALNONIXVersion);
        // No header is read here; the caller must already have consumed the field header so the
        // reader sits on the varint value.
        int wireValue = source.ReadInt32();
        switch (wireValue) {
            case 0:
            	result = global::DALNONIXVersion.V1_0;
            	break;
            case 1:
            	result = global::DALNONIXVersion.V1_1;
            	break;
            case 2:
            	result = global::DALNONIXVersion.V1_2;
            	break;
            default:
            	// The exception carries the enum type and the raw wire number, e.g. a stored 3
            	// fails here rather than producing a default edition.
            	source.ThrowEnumException(typeof(global::DALNONIXVersion), wireValue);
            	break;
        }
        return result;
    }

    /// <summary>
    /// Writes every scalar field even when it holds zero or false, while null references and null
    /// or empty collections produce no bytes at all. Field numbers up to 15 take one-byte tags and
    /// 16 and above take two. For example, field 16 as a varint has tag 16 &lt;&lt; 3 = 128, which
    /// needs two varint bytes.
    /// </summary>
    private static void Write(global::GameStateData obj, ProtoBuf.ProtoWriter dest) {
        // Only the exact type is accepted; an instance of a derived class throws through
        // ThrowUnexpectedSubtype rather than being written with just the base fields.
        if (obj.GetType() != typeof(global::GameStateData)) {
            TypeModel.ThrowUnexpectedSubtype(typeof(global::GameStateData), obj.GetType());
        }
        global::MapData prop = obj.liveMapData;
        SubItemToken token0;
        // A null map writes nothing, so on reading the target keeps whatever liveMapData it
        // already had.
        if (prop != null) {
            ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.String, dest);
            // StartSubItem opens a length-delimited block and returns a token that EndSubItem
            // needs to close it and settle its length. The nested Write must sit between the two
            // calls. Reusing the single token0 variable works because each pair closes before the
            // next one opens.
            token0 = ProtoWriter.StartSubItem(prop, dest);
            Write(prop, dest);
            ProtoWriter.EndSubItem(token0, dest);
        }
        List<global::Card> list1 = obj.auctionDeck;
        // Each card becomes its own field-13 entry in list order, and the reader appends them in
        // the same order, so deck order survives a round trip. A null list and an empty list both
        // write nothing and cannot be told apart on reading.
        if (list1 != null) {
            List<global::Card> list = list1;
            foreach (global::Card item in list) {
                ProtoWriter.WriteFieldHeader(13, ProtoBuf.WireType.String, dest);
                token0 = ProtoWriter.StartSubItem(item, dest);
                Write(item, dest);
                ProtoWriter.EndSubItem(token0, dest);
            }
        }
        List<global::Player> list3 = obj.players;
        // Same scheme as the auction deck under field 14, with one length-delimited Player entry
        // per element.
        if (list3 != null) {
            List<global::Player> list2 = list3;
            foreach (global::Player item1 in list2) {
                ProtoWriter.WriteFieldHeader(14, ProtoBuf.WireType.String, dest);
                token0 = ProtoWriter.StartSubItem(item1, dest);
                Write(item1, dest);
                ProtoWriter.EndSubItem(token0, dest);
            }
        }
        // Written unconditionally, so a zero still costs a two-byte header plus one value byte. A
        // negative int32 is encoded as a ten-byte varint under the protobuf rules for int32.
        int prop1 = obj.magnificoID;
        ProtoWriter.WriteFieldHeader(16, ProtoBuf.WireType.Variant, dest);
        ProtoWriter.WriteInt32(prop1, dest);
        // This and the other int fields below follow the same unconditional pattern, so every
        // written state carries all of them.
        int prop2 = obj.roundNumber;
        ProtoWriter.WriteFieldHeader(17, ProtoBuf.WireType.Variant, dest);
        ProtoWriter.WriteInt32(prop2, dest);
        int prop3 = obj.winnerID;
        ProtoWriter.WriteFieldHeader(18, ProtoBuf.WireType.Variant, dest);
        ProtoWriter.WriteInt32(prop3, dest);
        // Booleans go out as a varint 0 or 1, so false is stored explicitly rather than left out.
        bool prop4 = obj.firstPerfectCity;
        ProtoWriter.WriteFieldHeader(19, ProtoBuf.WireType.Variant, dest);
        ProtoWriter.WriteBoolean(prop4, dest);
        int prop5 = obj.currentPlayerID;
        ProtoWriter.WriteFieldHeader(22, ProtoBuf.WireType.Variant, dest);
        ProtoWriter.WriteInt32(prop5, dest);
        int prop6 = obj.attackerRegionID;
        ProtoWriter.WriteFieldHeader(23, ProtoBuf.WireType.Variant, dest);
        ProtoWriter.WriteInt32(prop6, dest);
        int prop7 = obj.defenderRegionID;
        ProtoWriter.WriteFieldHeader(24, ProtoBuf.WireType.Variant, dest);
        ProtoWriter.WriteInt32(prop7, dest);
        // Arrays are written unpacked, so each element carries its own header; e.g. {3, 0, 5}
        // becomes three separate field-25 entries. The reader accepts both this form and a packed
        // block for the same field.
        int[] list4 = obj.tmpArmyAttacker;
        if (list4 != null) {
            int[] list5 = list4;
            for (int i = 0; i < list5.Length; i ++) {
                int item2 = list5[i];
                ProtoWriter.WriteFieldHeader(25, ProtoBuf.WireType.Variant, dest);
                ProtoWriter.WriteInt32(item2, dest);
            }
        }
        // Defender values go under field 26 with the same unpacked layout; the array's length is
        // stored only implicitly, as the number of entries.
        int[] list6 = obj.tmpArmyDefender;
        if (list6 != null) {
            int[] list7 = list6;
            for (int i1 = 0; i1 < list7.Length; i1 ++) {
                int item3 = list7[i1];
                ProtoWriter.WriteFieldHeader(26, ProtoBuf.WireType.Variant, dest);
                ProtoWriter.WriteInt32(item3, dest);
            }
        }
        int prop8 = obj.activePlayerID;
        ProtoWriter.WriteFieldHeader(27, ProtoBuf.WireType.Variant, dest);
        ProtoWriter.WriteInt32(prop8, dest);
        int prop9 = obj.passivePlayerID;
        ProtoWriter.WriteFieldHeader(28, ProtoBuf.WireType.Variant, dest);
        ProtoWriter.WriteInt32(prop9, dest);
        // Same layout for fields 29 and 30. An element's position in the array is its position
        // among the entries, so order is kept on both sides.
        int[] list8 = obj.activeArmy;
        if (list8 != null) {
            int[] list9 = list8;
            for (int i2 = 0; i2 < list9.Length; i2 ++) {
                int item4 = list9[i2];
                ProtoWriter.WriteFieldHeader(29, ProtoBuf.WireType.Variant, dest);
                ProtoWriter.WriteInt32(item4, dest);
            }
        }
        int[] list10 = obj.passiveArmy;
        if (list10 != null) {
            int[] list11 = list10;
            for (int i3 = 0; i3 < list11.Length; i3 ++) {
                int item5 = list11[i3];
                ProtoWriter.WriteFieldHeader(30, ProtoBuf.WireType.Variant, dest);
                ProtoWriter.WriteInt32(item5, dest);
            }
        }
        int prop10 = obj.tmpAttackState;
        ProtoWriter.WriteFieldHeader(31, ProtoBuf.WireType.Variant, dest);
        ProtoWriter.WriteInt32(prop10, dest);
        bool prop11 = obj.greatCannonUsed;
        ProtoWriter.WriteFieldHeader(32, ProtoBuf.WireType.Variant, dest);
        ProtoWriter.WriteBoolean(prop11, dest);
        int prop12 = obj.castleMultiplier;
        ProtoWriter.WriteFieldHeader(33, ProtoBuf.WireType.Variant, dest);
        ProtoWriter.WriteInt32(prop12, dest);
        int prop13 = obj.waveNumber;
        ProtoWriter.WriteFieldHeader(34, ProtoBuf.WireType.Variant, dest);
        ProtoWriter.WriteInt32(prop13, dest);
        // The boolean array goes under field 35 with a two-byte tag and one value byte per
        // element, e.g. four flags cost twelve bytes.
        bool[] list12 = obj.waveTypeUsed;
        if (list12 != null) {
            bool[] list13 = list12;
            for (int i4 = 0; i4 < list13.Length; i4 ++) {
                bool item6 = list13[i4];
                ProtoWriter.WriteFieldHeader(35, ProtoBuf.WireType.Variant, dest);
                ProtoWriter.WriteBoolean(item6, dest);
            }
        }
        bool prop14 = obj.counterAssault;
        ProtoWriter.WriteFieldHeader(36, ProtoBuf.WireType.Variant, dest);
        ProtoWriter.WriteBoolean(prop14, dest);
        int prop15 = obj.targetVictoryPoints;
        ProtoWriter.WriteFieldHeader(37, ProtoBuf.WireType.Variant, dest);
        ProtoWriter.WriteInt32(prop15, dest);
        // The three remaining decks use fields 38, 39 and 40 with the same per-card sub-message
        // layout as the auction deck.
        List<global::Card> list14 = obj.fixedMachinesDeck;
        if (list14 != null) {
            List<global::Card> list = list14;
            foreach (global::Card item7 in list) {
                ProtoWriter.WriteFieldHeader(38, ProtoBuf.WireType.String, dest);
                token0 = ProtoWriter.StartSubItem(item7, dest);
                Write(item7, dest);
                ProtoWriter.EndSubItem(token0, dest);
            }
        }
        List<global::Card> list15 = obj.projectsDeck;
        if (list15 != null) {
            List<global::Card> list = list15;
            foreach (global::Card item8 in list) {
                ProtoWriter.WriteFieldHeader(39, ProtoBuf.WireType.String, dest);
                token0 = ProtoWriter.StartSubItem(item8, dest);
                Write(item8, dest);
                ProtoWriter.EndSubItem(token0, dest);
            }
        }
        List<global::Card> list16 = obj.expansionDeck;
        if (list16 != null) {
            List<global::Card> list = list16;
            foreach (global::Card item9 in list) {
                ProtoWriter.WriteFieldHeader(40, ProtoBuf.WireType.String, dest);
                token0 = ProtoWriter.StartSubItem(item9, dest);
                Write(item9, dest);
                ProtoWriter.EndSubItem(token0, dest);
            }
        }
    }

    /// <summary>
    /// Reads fields until ReadFieldHeader returns 0, which marks the end of the current sub-item or
    /// stream. When obj is non-null, the incoming fields are merged into it: scalars are
    /// overwritten and lists and arrays are extended. Fields may arrive in any order and any number
    /// of times, and for a repeated scalar the last value wins.
    /// </summary>
    private static global::GameStateData Read(global::GameStateData obj, ProtoReader source) {
        int num;
        while ((num = source.ReadFieldHeader()) > 0) {
            switch (num) {
				case 12:
                    // The object is created on the first field seen, and NoteObject registers it
                    // with the reader right after creation, before any nested content is read.
                    if (obj == null) {
                        global::GameStateData o0 = new global::GameStateData();
                        ProtoReader.NoteObject(o0, source);
                        obj = o0;
                    }
                    // Passing the current map lets the MapData reader merge into it rather than
                    // start over.
                    global::MapData prop0 = obj.liveMapData;
                    // The token must reach EndSubItem after the nested read so the reader resumes
                    // exactly at the end of the map's block.
                    SubItemToken token = ProtoReader.StartSubItem(source);
                    global::MapData item0 = Read(prop0, source);
                    ProtoReader.EndSubItem(token, source);
                    global::MapData value0 = item0;
                    // A null result leaves the existing map in place instead of clearing it.
                    if (value0 != null)
                        obj.liveMapData = value0;
					break;
				case 13:
                    if (obj == null) {
                        global::GameStateData o = new global::GameStateData();
                        ProtoReader.NoteObject(o, source);
                        obj = o;
                    }
                    // list1 remembers the original reference, while list0 is either that same list
                    // or a fresh one when the deck was null.
                    List<global::Card> list0 = obj.auctionDeck;
                    List<global::Card> list1 = list0;
                    if (list0 == null) {
                        list0 = new List<global::Card>();
                    }
                    // The switch has already consumed the header for the first card, so the
                    // do-while reads at least one item. TryReadFieldHeader consumes the next
                    // header only when it has this same field number, so a run of adjacent
                    // field-13 entries is read in one pass. An entry that appears later, after
                    // other fields, comes back through the switch and is appended to the same
                    // list.
                    int num7 = source.FieldNumber;
                    do {
                        List<global::Card> list = list0;
                        SubItemToken token0 = ProtoReader.StartSubItem(source);
                        // Passing null makes the Card reader build a new card for each entry
                        // rather than merging into an existing one.
                        Card item = Read((global::Card) null, source);
                        ProtoReader.EndSubItem(token0, source);
                        // Cards are appended, never replaced: reading 3 cards from the wire into
                        // an object whose deck already holds 2 leaves 5.
                        list.Add(item);
                    } while (source.TryReadFieldHeader(num7));
                    List<global::Card> list2 = list0;
                    // The references differ only when a new list was created. When the original
                    // list was reused, it was already filled in place, and the assignment below
                    // just stores the same reference again.
                    if (!object.ReferenceEquals(list1, list2))
                        list1 = list2;
                    List<global::Card> value1 = list1;
                    if (value1 != null)
                        obj.auctionDeck = value1;
					break;
				case 14:
                    if (obj == null) {
                        global::GameStateData o3 = new global::GameStateData();
                        ProtoReader.NoteObject(o3, source);
                        obj = o3;
                    }
                    // Players follow the same append path as the auction deck, each entry read
                    // into a new Player.
                    List<global::Player> list3 = obj.players;
                    List<global::Player> list4 = list3;
                    if (list3 == null) {
                        list3 = new List<global::Player>();
                    }
                    int num8 = source.FieldNumber;
                    do {
                        List<global::Player> list = list3;
                        SubItemToken token1 = ProtoReader.StartSubItem(source);
                        Player item1 = Read((global::Player) null, source);
                        ProtoReader.EndSubItem(token1, source);
                        list.Add(item1);
                    } while (source.TryReadFieldHeader(num8));
                    List<global::Player> list5 = list3;
                    if (!object.ReferenceEquals(list4, list5))
                        list4 = list5;
                    List<global::Player> value2 = list4;
                    if (value2 != null)
                        obj.players = value2;
					break;
				case 16:
                    if (obj == null) {
                        global::GameStateData o4 = new global::GameStateData();
                        ProtoReader.NoteObject(o4, source);
                        obj = o4;
                    }
                    // Reads a plain int32 varint; the field holds whatever its last occurrence
                    // carried.
                    int value3 = source.ReadInt32();
                    obj.magnificoID = value3;
					break;
				case 17:
                    if (obj == null) {
                        global::GameStateData o5 = new global::GameStateData();
                        ProtoReader.NoteObject(o5, source);
                        obj = o5;
                    }
                    int value6 = source.ReadInt32();
                    obj.roundNumber = value6;
					break;
				case 18:
                    if (obj == null) {
                        global::GameStateData o6 = new global::GameStateData();
                        ProtoReader.NoteObject(o6, source);
                        obj = o6;
                    }
                    int value7 = source.ReadInt32();
                    obj.winnerID = value7;
					break;
				case 19:
                    if (obj == null) {
                        global::GameStateData o7 = new global::GameStateData();
                        ProtoReader.NoteObject(o7, source);
                        obj = o7;
                    }
                    bool value8 = source.ReadBoolean();
                    obj.firstPerfectCity = value8;
					break;
				case 22:
                    if (obj == null) {
                        global::GameStateData o8 = new global::GameStateData();
                        ProtoReader.NoteObject(o8, source);
                        obj = o8;
                    }
                    int value9 = source.ReadInt32();
                    obj.currentPlayerID = value9;
					break;
				case 23:
                    if (obj == null) {
                        global::GameStateData o9 = new global::GameStateData();
                        ProtoReader.NoteObject(o9, source);
                        obj = o9;
                    }
                    int value10 = source.ReadInt32();
                    obj.attackerRegionID = value10;
					break;
				case 24:
                    if (obj == null) {
                        global::GameStateData o10 = new global::GameStateData();
                        ProtoReader.NoteObject(o10, source);
                        obj = o10;
                    }
                    int value11 = source.ReadInt32();
                    obj.defenderRegionID = value11;
					break;
				case 25:
                    if (obj == null) {
                        global::GameStateData o11 = new global::GameStateData();
                        ProtoReader.NoteObject(o11, source);
                        obj = o11;
                    }
                    // The existing array is kept so that new values are added after it rather than
                    // replacing it.
                    int[] list6 = obj.tmpArmyAttacker;
                    List<int> list7 = new List<int>();
                    // A length-delimited wire type means a packed block, and values are read until
                    // the block is exhausted. Any other wire type means unpacked entries, read one
                    // by one while the next header has this field number.
                    if (source.WireType == ProtoBuf.WireType.String) {
                        SubItemToken token2 = ProtoReader.StartSubItem(source);
                        while (ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source))
                            list7.Add(source.ReadInt32());
                        ProtoReader.EndSubItem(token2, source);
                    } else {
                        int num9 = source.FieldNumber;
                        do {
                            list7.Add(source.ReadInt32());
                        } while (source.TryReadFieldHeader(num9));
                    }
                    // A new array sized to the old length plus the new count is built, and the old
                    // values are copied first. For example, an existing {4, 2} plus a packed {7}
                    // gives {4, 2, 7}. With a null existing array the result holds just the
                    // incoming values.
                    int num10 = list6 == null ? 0 : list6.Length;
                    int num11 = num10;
                    int[] list8 = new int[num10 + list7.Count];
                    if (num11 != 0)
                        list6.CopyTo(list8, 0);
                    list7.CopyTo(list8, num11);
                    int[] value12 = list8;
                    // The combined array is never null here, so the assignment always happens.
                    // When a packed block was empty, the new array simply copies the old values.
                    if (value12 != null)
                        obj.tmpArmyAttacker = value12;
					break;
				case 26:
                    if (obj == null) {
                        global::GameStateData o12 = new global::GameStateData();
                        ProtoReader.NoteObject(o12, source);
                        obj = o12;
                    }
                    // Same packed-or-unpacked handling and append merge as field 25, applied to
                    // the defender array.
                    int[] list9 = obj.tmpArmyDefender;
                    List<int> list10 = new List<int>();
                    if (source.WireType == ProtoBuf.WireType.String) {
                        SubItemToken token3 = ProtoReader.StartSubItem(source);
                        while (ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source))
                            list10.Add(source.ReadInt32());
                        ProtoReader.EndSubItem(token3, source);
                    } else {
                        int num12 = source.FieldNumber;
                        do {
                            list10.Add(source.ReadInt32());
                        } while (source.TryReadFieldHeader(num12));
                    }
                    int num13 = list9 == null ? 0 : list9.Length;
                    int num14 = num13;
                    int[] list11 = new int[num13 + list10.Count];
                    if (num14 != 0)
                        list9.CopyTo(list11, 0);
                    list10.CopyTo(list11, num14);
                    int[] value13 = list11;
                    if (value13 != null)
                        obj.tmpArmyDefender = value13;
					break;
				case 27:
                    if (obj == null) {
                        global::GameStateData o13 = new global::GameStateData();
                        ProtoReader.NoteObject(o13, source);
                        obj = o13;
                    }
                    int value14 = source.ReadInt32();
                    obj.activePlayerID = value14;
					break;
				case 28:
                    if (obj == null) {
                        global::GameStateData o14 = new global::GameStateData();
                        ProtoReader.NoteObject(o14, source);
                        obj = o14;
                    }
                    int value15 = source.ReadInt32();
                    obj.passivePlayerID = value15;
					break;
				case 29:
                    if (obj == null) {
                        global::GameStateData o15 = new global::GameStateData();
                        ProtoReader.NoteObject(o15, source);
                        obj = o15;
                    }
                    // activeArmy (29) and passiveArmy (30) use the identical merge, so reading a
                    // save into an object that already has army arrays lengthens them instead of
                    // resetting them.
                    int[] list12 = obj.activeArmy;
                    List<int> list13 = new List<int>();
                    if (source.WireType == ProtoBuf.WireType.String) {
                        SubItemToken token4 = ProtoReader.StartSubItem(source);
                        while (ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source))
                            list13.Add(source.ReadInt32());
                        ProtoReader.EndSubItem(token4, source);
                    } else {
                        int num15 = source.FieldNumber;
                        do {
                            list13.Add(source.ReadInt32());
                        } while (source.TryReadFieldHeader(num15));
                    }
                    int num16 = list12 == null ? 0 : list12.Length;
                    int num17 = num16;
                    int[] list14 = new int[num16 + list13.Count];
                    if (num17 != 0)
                        list12.CopyTo(list14, 0);
                    list13.CopyTo(list14, num17);
                    int[] value16 = list14;
                    if (value16 != null)
                        obj.activeArmy = value16;
					break;
				case 30:
                    if (obj == null) {
                        global::GameStateData o16 = new global::GameStateData();
                        ProtoReader.NoteObject(o16, source);
                        obj = o16;
                    }
                    int[] list15 = obj.passiveArmy;
                    List<int> list16 = new List<int>();
                    if (source.WireType == ProtoBuf.WireType.String) {
                        SubItemToken token5 = ProtoReader.StartSubItem(source);
                        while (ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source))
                            list16.Add(source.ReadInt32());
                        ProtoReader.EndSubItem(token5, source);
                    } else {
                        int num18 = source.FieldNumber;
                        do {
                            list16.Add(source.ReadInt32());
                        } while (source.TryReadFieldHeader(num18));
                    }
                    int num19 = list15 == null ? 0 : list15.Length;
                    int num20 = num19;
                    int[] list17 = new int[num19 + list16.Count];
                    if (num20 != 0)
                        list15.CopyTo(list17, 0);
                    list16.CopyTo(list17, num20);
                    int[] value17 = list17;
                    if (value17 != null)
                        obj.passiveArmy = value17;
					break;
				case 31:
                    if (obj == null) {
                        global::GameStateData o17 = new global::GameStateData();
                        ProtoReader.NoteObject(o17, source);
                        obj = o17;
                    }
                    int value18 = source.ReadInt32();
                    obj.tmpAttackState = value18;
					break;
				case 32:
                    if (obj == null) {
                        global::GameStateData o18 = new global::GameStateData();
                        ProtoReader.NoteObject(o18, source);
                        obj = o18;
                    }
                    bool value19 = source.ReadBoolean();
                    obj.greatCannonUsed = value19;
					break;
				case 33:
                    if (obj == null) {
                        global::GameStateData o19 = new global::GameStateData();
                        ProtoReader.NoteObject(o19, source);
                        obj = o19;
                    }
                    int value20 = source.ReadInt32();
                    obj.castleMultiplier = value20;
					break;
				case 34:
                    if (obj == null) {
                        global::GameStateData o20 = new global::GameStateData();
                        ProtoReader.NoteObject(o20, source);
                        obj = o20;
                    }
                    int value21 = source.ReadInt32();
                    obj.waveNumber = value21;
					break;
				case 35:
                    if (obj == null) {
                        global::GameStateData o21 = new global::GameStateData();
                        ProtoReader.NoteObject(o21, source);
                        obj = o21;
                    }
                    // The flag array merges the same way; after reading, its length is the old
                    // length plus the number of incoming flags.
                    bool[] list18 = obj.waveTypeUsed;
                    List<bool> list19 = new List<bool>();
                    if (source.WireType == ProtoBuf.WireType.String) {
                        SubItemToken token6 = ProtoReader.StartSubItem(source);
                        while (ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source))
                            list19.Add(source.ReadBoolean());
                        ProtoReader.EndSubItem(token6, source);
                    } else {
                        int num21 = source.FieldNumber;
                        do {
                            list19.Add(source.ReadBoolean());
                        } while (source.TryReadFieldHeader(num21));
                    }
                    int num22 = list18 == null ? 0 : list18.Length;
                    int num23 = num22;
                    bool[] list20 = new bool[num22 + list19.Count];
                    if (num23 != 0)
                        list18.CopyTo(list20, 0);
                    list19.CopyTo(list20, num23);
                    bool[] value22 = list20;
                    if (value22 != null)
                        obj.waveTypeUsed = value22;
					break;
				case 36:
                    if (obj == null) {
                        global::GameStateData o22 = new global::GameStateData();
                        ProtoReader.NoteObject(o22, source);
                        obj = o22;
                    }
                    bool value23 = source.ReadBoolean();
                    obj.counterAssault = value23;
					break;
				case 37:
                    if (obj == null) {
                        global::GameStateData o23 = new global::GameStateData();
                        ProtoReader.NoteObject(o23, source);
                        obj = o23;
                    }
                    int value24 = source.ReadInt32();
                    obj.targetVictoryPoints = value24;
					break;
				case 38:
                    if (obj == null) {
                        global::GameStateData o24 = new global::GameStateData();
                        ProtoReader.NoteObject(o24, source);
                        obj = o24;
                    }
                    // Fields 38, 39 and 40 repeat the auction deck's append path, each for its own
                    // deck list.
                    List<global::Card> list21 = obj.fixedMachinesDeck;
                    List<global::Card> list22 = list21;
                    if (list21 == null) {
                        list21 = new List<global::Card>();
                    }
                    int num24 = source.FieldNumber;
                    do {
                        List<global::Card> list = list21;
                        SubItemToken token0 = ProtoReader.StartSubItem(source);
                        Card item2 = Read((global::Card) null, source);
                        ProtoReader.EndSubItem(token0, source);
                        list.Add(item2);
                    } while (source.TryReadFieldHeader(num24));
                    List<global::Card> list23 = list21;
                    if (!object.ReferenceEquals(list22, list23))
                        list22 = list23;
                    List<global::Card> value25 = list22;
                    if (value25 != null)
                        obj.fixedMachinesDeck = value25;
					break;
				case 39:
                    if (obj == null) {
                        global::GameStateData o25 = new global::GameStateData();
                        ProtoReader.NoteObject(o25, source);
                        obj = o25;
                    }
                    List<global::Card> list24 = obj.projectsDeck;
                    List<global::Card> list25 = list24;
                    if (list24 == null) {
                        list24 = new List<global::Card>();
                    }
                    int num25 = source.FieldNumber;
                    do {
                        List<global::Card> list = list24;
                        SubItemToken token1 = ProtoReader.StartSubItem(source);
                        Card item3 = Read((global::Card) null, source);
                        ProtoReader.EndSubItem(token1, source);
                        list.Add(item3);
                    } while (source.TryReadFieldHeader(num25));
                    List<global::Card> list26 = list24;
                    if (!object.ReferenceEquals(list25, list26))
                        list25 = list26;
                    List<global::Card> value26 = list25;
                    if (value26 != null)
                        obj.projectsDeck = value26;
					break;
				case 40:
                    if (obj == null) {
                        global::GameStateData o26 = new global::GameStateData();
                        ProtoReader.NoteObject(o26, source);
                        obj = o26;
                    }
                    List<global::Card> list27 = obj.expansionDeck;
                    List<global::Card> list28 = list27;
                    if (list27 == null) {
                        list27 = new List<global::Card>();
                    }
                    int num26 = source.FieldNumber;
                    do {
                        List<global::Card> list = list27;
                        SubItemToken token2 = ProtoReader.StartSubItem(source);
                        Card item4 = Read((global::Card) null, source);
                        ProtoReader.EndSubItem(token2, source);
                        list.Add(item4);
                    } while (source.TryReadFieldHeader(num26));
                    List<global::Card> list29 = list27;
                    if (!object.ReferenceEquals(list28, list29))
                        list28 = list29;
                    List<global::Card> value27 = list28;
                    if (value27 != null)
                        obj.expansionDeck = value27;
					break;
				// Any number not handled above, including 1 to 11, 15, 20 and 21, is skipped with
				// SkipField, which uses the wire type to pass over the value. The object is still
				// created first, so a message holding only unknown fields yields a new instance
				// rather than null.
				default:
                    if (obj == null) {
                        global::GameStateData o27 = new global::GameStateData();
                        ProtoReader.NoteObject(o27, source);
                        obj = o27;
                    }
                    source.SkipField();
					break;
			}
        }
        // A message with no fields at all still gets a new instance, so this method never returns
        // null.
        if (obj == null) {
            global::GameStateData o28 = new global::GameStateData();
            ProtoReader.NoteObject(o28, source);
            obj = o28;
        }
        return obj;
    }

    /// <summary>
    /// Writes two boolean arrays as unpacked repeated fields 10 and 11. Only the element sequences
    /// are stored, with no row or column count, so any shape has to be known by the code using
    /// them. Varint tags for fields 10 and 11 are 80 and 88, one byte each, so every flag costs two
    /// bytes; e.g. a 25-element landMatrix costs 50 bytes.
    /// </summary>
    private static void Write(global::AdjacencyMatrix obj, ProtoBuf.ProtoWriter dest) {
        // Same exact-type check as for GameStateData: a derived instance throws instead of being
        // written.
        if (obj.GetType() != typeof(global::AdjacencyMatrix)) {
            TypeModel.ThrowUnexpectedSubtype(typeof(global::AdjacencyMatrix), obj.GetType());
        }
        bool[] prop = obj.landMatrix;
        // A null array writes nothing, and on reading the target keeps its current array for that
        // field.
        if (prop != null) {
            bool[] list = prop;
            for (int i = 0; i < list.Length; i ++) {
                bool item = list[i];
                ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.Variant, dest);
                ProtoWriter.WriteBoolean(item, dest);
            }
        }
        bool[] prop1 = obj.seaMatrix;
        if (prop1 != null) {
            bool[] list1 = prop1;
            for (int i1 = 0; i1 < list1.Length; i1 ++) {
                bool item1 = list1[i1];
                ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.Variant, dest);
                ProtoWriter.WriteBoolean(item1, dest);
            }
        }
    }

    /// <summary>
    /// Merges into obj the same way as the GameStateData reader. Unknown fields are skipped, an
    /// empty message yields a new instance, and incoming flags are appended to any array already
    /// present.
    /// </summary>
    private static global::AdjacencyMatrix Read(global::AdjacencyMatrix obj, ProtoReader source) {
        int num;
        while ((num = source.ReadFieldHeader()) > 0) {
			switch (num) {
				case 10:
                    if (obj == null) {
                        global::AdjacencyMatrix o = new global::AdjacencyMatrix();
                        ProtoReader.NoteObject(o, source);
                        obj = o;
                    }
                    bool[] list0 = obj.landMatrix;
                    List<bool> list1 = new List<bool>();
                    // Packed and unpacked input are both accepted; e.g. a packed block of three
                    // flags and three separate field-10 entries both add three elements.
                    if (source.WireType == ProtoBuf.WireType.String) {
                        SubItemToken token0 = ProtoReader.StartSubItem(source);
                        while (ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source))
                            list1.Add(source.ReadBoolean());
                        ProtoReader.EndSubItem(token0, source);
                    } else {
                        int num5 = source.FieldNumber;
                        do {
                            list1.Add(source.ReadBoolean());
                        } while (source.TryReadFieldHeader(num5));
                    }
                    // The result has the old length plus the new count, with the old flags first.
                    // Reading 4 flags from the wire into an object that already holds a 4-element
                    // landMatrix leaves 8.
                    int num6 = list0 == null ? 0 : list0.Length;
                    int num7 = num6;
                    bool[] list2 = new bool[num6 + list1.Count];
                    if (num7 != 0)
                        list0.CopyTo(list2, 0);
                    list1.CopyTo(list2, num7);
                    bool[] value0 = list2;
                    if (value0 != null)
                        obj.landMatrix = value0;
					break;
				case 11:
                    if (obj == null) {
                        global::AdjacencyMatrix o3 = new global::AdjacencyMatrix();
                        ProtoReader.NoteObject(o3, source);
                        obj = o3;
                    }
                    // seaMatrix follows the identical path under field 11.
                    bool[] list3 = obj.seaMatrix;
                    List<bool> list4 = new List<bool>();
                    if (source.WireType == ProtoBuf.WireType.String) {
                        SubItemToken token1 = ProtoReader.StartSubItem(source);
                        while (ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source))
                            list4.Add(source.ReadBoolean());
                        ProtoReader.EndSubItem(token1, source);
                    } else {
                        int num8 = source.FieldNumber;
                        do {
                            list4.Add(source.ReadBoolean());
                        } while (source.TryReadFieldHeader(num8));
                    }
                    int num9 = list3 == null ? 0 : list3.Length;
                    int num10 = num9;
                    bool[] list5 = new bool[num9 + list4.Count];
                    if (num10 != 0)
                        list3.CopyTo(list5, 0);
                    list4.CopyTo(list5, num10);
                    bool[] value1 = list5;
                    if (value1 != null)
                        obj.seaMatrix = value1;
					break;
				default:
                    // Fields other than 10 and 11 are skipped after the object has been created.
                    if (obj == null) {
                        global::AdjacencyMatrix o5 = new global::AdjacencyMatrix();
                        ProtoReader.NoteObject(o5, source);
                        obj = o5;
                    }
                    source.SkipField();
					break;
			}
        }
        // With no fields at all, a fresh AdjacencyMatrix is still returned rather than null.
        if (obj == null) {
            global::AdjacencyMatrix o4 = new global::AdjacencyMatrix();
            ProtoReader.NoteObject(o4, source);
            obj = o4;
        }
        return obj;
    }
}
