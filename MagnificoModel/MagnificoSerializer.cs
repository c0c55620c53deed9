public sealed partial class MagnificoSerializer : global::ProtoBuf.Meta.TypeModel {
    private static readonly global::System.Collections.Generic.Dictionary<System.Type, int> knownTypes;
    
    /// <summary>
    /// The runtime runs this static constructor once, before the class is first used, so the table
    /// is complete before any lookup reads it.
    /// </summary>
    static MagnificoSerializer() {
        // The capacity of 41 equals the number of Add calls below, so the table never has to grow.
        // Dictionary.Add throws on a duplicate key, so listing a type twice would make this static
        // constructor fail, and every later use of the class would then throw
        // TypeInitializationException.
        knownTypes = new global::System.Collections.Generic.Dictionary<System.Type, int>(41);
        // All 22 action types, from here through MAction, share key 21. MAction is the root that
        // Write(MAction) and Read(MAction) walk, and those methods tell the actions apart by
        // runtime type or by field number, not by this key.
        knownTypes.Add(typeof(global::AutoDestructionAction), 21);
        knownTypes.Add(typeof(global::TurnAction), 21);
        knownTypes.Add(typeof(global::ActivateProjectAction), 21);
        knownTypes.Add(typeof(global::EndTurnAction), 21);
        knownTypes.Add(typeof(global::RegionAction), 21);
        knownTypes.Add(typeof(global::ArmyAction), 21);
        knownTypes.Add(typeof(global::InvasionAction), 21);
        knownTypes.Add(typeof(global::AttackAction), 21);
        knownTypes.Add(typeof(global::MovementAction), 21);
        knownTypes.Add(typeof(global::BuildCastleAction), 21);
        knownTypes.Add(typeof(global::DeployMachineAction), 21);
        knownTypes.Add(typeof(global::UpgradeCastleAction), 21);
        knownTypes.Add(typeof(global::AntiTankBombAction), 21);
        knownTypes.Add(typeof(global::WaveConfigurationAction), 21);
        knownTypes.Add(typeof(global::SelectBaseAction), 21);
        knownTypes.Add(typeof(global::PostParaAction), 21);
        knownTypes.Add(typeof(global::ParaAction), 21);
        knownTypes.Add(typeof(global::GreatCannonAction), 21);
        knownTypes.Add(typeof(global::MissileAction), 21);
        knownTypes.Add(typeof(global::BidChoiceAction), 21);
        knownTypes.Add(typeof(global::BidAction), 21);
        knownTypes.Add(typeof(global::MAction), 21);
        // Each remaining type has its own key, numbered in order from 22 to 40.
        knownTypes.Add(typeof(global::PlayerSetting), 22);
        knownTypes.Add(typeof(global::GameStateInitializer), 23);
        knownTypes.Add(typeof(global::GameStateSave), 24);
        knownTypes.Add(typeof(global::AsyncActionRequest), 25);
        knownTypes.Add(typeof(global::AIConfig), 26);
        knownTypes.Add(typeof(global::AIGeneticWorkerJob), 27);
        knownTypes.Add(typeof(global::MapData), 28);
        knownTypes.Add(typeof(global::DALNONIXVersion), 29);
        knownTypes.Add(typeof(global::GameStateData), 30);
        knownTypes.Add(typeof(global::AdjacencyMatrix), 31);
        knownTypes.Add(typeof(global::Region), 32);
        knownTypes.Add(typeof(global::RegionResourceBundle), 33);
        knownTypes.Add(typeof(global::Card), 34);
        knownTypes.Add(typeof(global::Player), 35);
        knownTypes.Add(typeof(global::CardType), 36);
        knownTypes.Add(typeof(global::Statistics), 37);
        knownTypes.Add(typeof(global::ExpectedVictoryPoints), 38);
        knownTypes.Add(typeof(global::DieResult), 39);
        knownTypes.Add(typeof(global::TurnStatistics), 40);
    }
    
    /// <summary>
    /// Writes an action by testing its runtime type against a fixed list. The first match is
    /// emitted as a length-delimited sub-message under that subtype's field number: 40 for
    /// TurnAction, and 50 to 59 for the other subtypes. TurnAction is tested first, so each of its
    /// subclasses (RegionAction and those below it, EndTurnAction, ActivateProjectAction) goes
    /// under field 40 and is split further by Write(TurnAction). An exact MAction has no fields of
    /// its own and writes nothing.
    /// </summary>
    private static void Write(global::MAction value, global::ProtoBuf.ProtoWriter writer) {
        global::TurnAction turnAction = value as global::TurnAction;
        if(value is global::TurnAction) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(40, global::ProtoBuf.WireType.String, writer);
            // StartSubItem reserves room for the length prefix and returns a token. The matching
            // EndSubItem, given the same token, fills in that length. Start and End calls must
            // pair up and nest strictly, or the enclosing message's lengths are wrong.
            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            // Worked example: an EndTurnAction becomes field 40 holding a sub-message.
            // Write(TurnAction) puts field 64 inside it, holding an empty sub-message, because
            // EndTurnAction has no fields.
            Write(turnAction, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        } else {
            global::AutoDestructionAction autoDestructionAction = value as global::AutoDestructionAction;
            if(value is global::AutoDestructionAction) {
                // The subtypes that are not TurnActions each get one level of nesting. An
                // AutoDestructionAction is field 50 wrapping its own two boolean fields.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(50, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(autoDestructionAction, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            } else {
                global::BidAction bidAction = value as global::BidAction;
                if(value is global::BidAction) {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(51, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                    Write(bidAction, writer);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                } else {
                    global::BidChoiceAction bidChoiceAction = value as global::BidChoiceAction;
                    if(value is global::BidChoiceAction) {
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(52, global::ProtoBuf.WireType.String, writer);
                        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                        Write(bidChoiceAction, writer);
                        global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                    } else {
                        global::MissileAction missileAction = value as global::MissileAction;
                        if(value is global::MissileAction) {
                            global::ProtoBuf.ProtoWriter.WriteFieldHeader(53, global::ProtoBuf.WireType.String, writer);
                            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                            Write(missileAction, writer);
                            global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                        } else {
                            global::AntiTankBombAction antiTankBombAction = value as global::AntiTankBombAction;
                            if(value is global::AntiTankBombAction) {
                                global::ProtoBuf.ProtoWriter.WriteFieldHeader(54, global::ProtoBuf.WireType.String, writer);
                                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                                Write(antiTankBombAction, writer);
                                global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                            } else {
                                global::GreatCannonAction greatCannonAction = value as global::GreatCannonAction;
                                if(value is global::GreatCannonAction) {
                                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(55, global::ProtoBuf.WireType.String, writer);
                                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                                    Write(greatCannonAction, writer);
                                    global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                                } else {
                                    global::ParaAction paraAction = value as global::ParaAction;
                                    if(value is global::ParaAction) {
                                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(56, global::ProtoBuf.WireType.String, writer);
                                        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                                        Write(paraAction, writer);
                                        global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                                    } else {
                                        global::PostParaAction postParaAction = value as global::PostParaAction;
                                        if(value is global::PostParaAction) {
                                            global::ProtoBuf.ProtoWriter.WriteFieldHeader(57, global::ProtoBuf.WireType.String, writer);
                                            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                                            Write(postParaAction, writer);
                                            global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                                        } else {
                                            global::SelectBaseAction selectBaseAction = value as global::SelectBaseAction;
                                            if(value is global::SelectBaseAction) {
                                                global::ProtoBuf.ProtoWriter.WriteFieldHeader(58, global::ProtoBuf.WireType.String, writer);
                                                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                                                Write(selectBaseAction, writer);
                                                global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                                            } else {
                                                global::WaveConfigurationAction waveConfigurationAction = value as global::WaveConfigurationAction;
                                                if(value is global::WaveConfigurationAction) {
                                                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(59, global::ProtoBuf.WireType.String, writer);
                                                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                                                    Write(waveConfigurationAction, writer);
                                                    global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                                                } else {
                                                    // This branch is reached only when none of the
                                                    // listed subtypes matched. An exact MAction passes
                                                    // with no output. Any other class derived from
                                                    // MAction is rejected by ThrowUnexpectedSubtype, so
                                                    // its data is never written out half-encoded.
                                                    if(value.GetType() != typeof(global::MAction)) {
                                                        global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::MAction), value.GetType());
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Reads one action message field by field. The incoming value may be null, for a fresh read,
    /// or an existing instance to merge into. A subtype field (40, or 50 to 59) decides the
    /// concrete class, and the nested Read fills it. MAction itself is never constructed here, so
    /// the method either returns an instance of a subtype or throws.
    /// </summary>
    private static global::MAction Read(global::MAction value, global::ProtoBuf.ProtoReader reader) {
        int num;
        // ReadFieldHeader returns 0 at the end of the current message or sub-message, which ends
        // the loop. This is how a nested Read stops at its EndSubItem boundary.
        while((num = reader.ReadFieldHeader()) > 0) {
            switch(num) {
                case 40: {
                    // An instance that already exists but is not a TurnAction cannot be converted,
                    // because TurnAction is never constructed in this method.
                    // ThrowCannotCreateInstance fails the read.
                    if(value != null) {
                        if(!(value is global::TurnAction)) {
                            global::ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(global::TurnAction));
                            value = (global::MAction)global::ProtoBuf.ProtoReader.Merge(reader, value, null);
                        }
                    }
                    // When value is null this cast yields null. Read(TurnAction) then has to pick
                    // the concrete class from its own subtype field.
                    global::TurnAction current = (global::TurnAction)value;
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    // The nested call may return a different object than it was given, for example
                    // a newly built subtype. That is why its result, not current, is kept.
                    global::TurnAction result = Read(current, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    // Storing the result in value means any later field in this message, including
                    // a second subtype field, applies to the object built so far.
                    value = result;
                    break;
                }
                case 50: {
                    if(value != null) {
                        // An existing instance of the wrong class is replaced. A new
                        // AutoDestructionAction is registered with NoteObject, and
                        // ProtoReader.Merge carries the data of the old object into it, so fields
                        // already read are not lost. When value is null, nothing is created here,
                        // and the nested Read creates the object itself.
                        if(!(value is global::AutoDestructionAction)) {
                            global::AutoDestructionAction created = new global::AutoDestructionAction();
                            // NoteObject registers each newly created object with the reader
                            // before it is filled. Every creation in this class follows the same
                            // step.
                            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                            value = (global::MAction)global::ProtoBuf.ProtoReader.Merge(reader, value, created);
                        }
                    }
                    global::AutoDestructionAction current = (global::AutoDestructionAction)value;
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    global::AutoDestructionAction result = Read(current, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    value = result;
                    break;
                }
                // Cases 51 to 59 repeat the pattern of case 50, each for its own subtype: replace
                // a mismatched instance, then let the subtype's Read fill or create the object
                // inside the sub-message.
                case 51: {
                    if(value != null) {
                        if(!(value is global::BidAction)) {
                            global::BidAction created = new global::BidAction();
                            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                            value = (global::MAction)global::ProtoBuf.ProtoReader.Merge(reader, value, created);
                        }
                    }
                    global::BidAction current = (global::BidAction)value;
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    global::BidAction result = Read(current, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    value = result;
                    break;
                }
                case 52: {
                    if(value != null) {
                        if(!(value is global::BidChoiceAction)) {
                            global::BidChoiceAction created = new global::BidChoiceAction();
                            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                            value = (global::MAction)global::ProtoBuf.ProtoReader.Merge(reader, value, created);
                        }
                    }
                    global::BidChoiceAction current = (global::BidChoiceAction)value;
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    global::BidChoiceAction result = Read(current, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    value = result;
                    break;
                }
                // Worked example: a stream holding field 53 with a sub-message and no incoming
                // value gives a MissileAction created by Read(MissileAction), and that object is
                // returned as the MAction.
                case 53: {
                    if(value != null) {
                        if(!(value is global::MissileAction)) {
                            global::MissileAction created = new global::MissileAction();
                            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                            value = (global::MAction)global::ProtoBuf.ProtoReader.Merge(reader, value, created);
                        }
                    }
                    global::MissileAction current = (global::MissileAction)value;
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    global::MissileAction result = Read(current, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    value = result;
                    break;
                }
                case 54: {
                    if(value != null) {
                        if(!(value is global::AntiTankBombAction)) {
                            global::AntiTankBombAction created = new global::AntiTankBombAction();
                            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                            value = (global::MAction)global::ProtoBuf.ProtoReader.Merge(reader, value, created);
                        }
                    }
                    global::AntiTankBombAction current = (global::AntiTankBombAction)value;
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    global::AntiTankBombAction result = Read(current, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    value = result;
                    break;
                }
                case 55: {
                    if(value != null) {
                        if(!(value is global::GreatCannonAction)) {
                            global::GreatCannonAction created = new global::GreatCannonAction();
                            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                            value = (global::MAction)global::ProtoBuf.ProtoReader.Merge(reader, value, created);
                        }
                    }
                    global::GreatCannonAction current = (global::GreatCannonAction)value;
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    global::GreatCannonAction result = Read(current, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    value = result;
                    break;
                }
                case 56: {
                    if(value != null) {
                        if(!(value is global::ParaAction)) {
                            global::ParaAction created = new global::ParaAction();
                            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                            value = (global::MAction)global::ProtoBuf.ProtoReader.Merge(reader, value, created);
                        }
                    }
                    global::ParaAction current = (global::ParaAction)value;
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    global::ParaAction result = Read(current, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    value = result;
                    break;
                }
                case 57: {
                    if(value != null) {
                        if(!(value is global::PostParaAction)) {
                            global::PostParaAction created = new global::PostParaAction();
                            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                            value = (global::MAction)global::ProtoBuf.ProtoReader.Merge(reader, value, created);
                        }
                    }
                    global::PostParaAction current = (global::PostParaAction)value;
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    global::PostParaAction result = Read(current, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    value = result;
                    break;
                }
                // The merge step means an incoming instance of one subtype followed by field 58
                // becomes a SelectBaseAction. The old object is not updated in place.
                case 58: {
                    if(value != null) {
                        if(!(value is global::SelectBaseAction)) {
                            global::SelectBaseAction created = new global::SelectBaseAction();
                            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                            value = (global::MAction)global::ProtoBuf.ProtoReader.Merge(reader, value, created);
                        }
                    }
                    global::SelectBaseAction current = (global::SelectBaseAction)value;
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    global::SelectBaseAction result = Read(current, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    value = result;
                    break;
                }
                case 59: {
                    if(value != null) {
                        if(!(value is global::WaveConfigurationAction)) {
                            global::WaveConfigurationAction created = new global::WaveConfigurationAction();
                            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                            value = (global::MAction)global::ProtoBuf.ProtoReader.Merge(reader, value, created);
                        }
                    }
                    global::WaveConfigurationAction current = (global::WaveConfigurationAction)value;
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    global::WaveConfigurationAction result = Read(current, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    value = result;
                    break;
                }
                // Field numbers not listed here are skipped with SkipField, so extra fields do not
                // stop the read. If no instance exists yet, there is nothing to attach the field
                // to and MAction cannot be created, so the read throws.
                default: {
                    if(value == null) {
                        global::ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(global::MAction));
                    }
                    reader.SkipField();
                    break;
                }
            }
        }
        // A message with no subtype field, read with value null, ends here and throws, because no
        // concrete class was chosen.
        if(value == null) { global::ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(global::MAction)); }
        return value;
    }
    /// <summary>
    /// Only an exact AutoDestructionAction is accepted. A subclass would carry fields this writer
    /// cannot emit, so it is rejected. Both flags are always written as varints, fields 1 and 2,
    /// even when they are false.
    /// </summary>
    private static void Write(global::AutoDestructionAction value, global::ProtoBuf.ProtoWriter writer) {
        if(value.GetType() != typeof(global::AutoDestructionAction)) { global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::AutoDestructionAction), value.GetType()); }
        bool airplaneAutoDestruction = value.airplaneAutoDestruction;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteBoolean(airplaneAutoDestruction, writer);
        bool tankAutoDestruction = value.tankAutoDestruction;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteBoolean(tankAutoDestruction, writer);
    }
    /// <summary>
    /// Builds or fills an AutoDestructionAction. When value is null, the object is created on the
    /// first field of any number, or after the loop if the body was empty, so this method never
    /// returns null. A field that is absent keeps its current value: the constructor's default on a
    /// new object, or the old value on an incoming one.
    /// </summary>
    private static global::AutoDestructionAction Read(global::AutoDestructionAction value, global::ProtoBuf.ProtoReader reader) {
        int num;
        while((num = reader.ReadFieldHeader()) > 0) {
            switch(num) {
                case 1: {
                    if (value == null) {
                        value = new global::AutoDestructionAction();
                        global::ProtoBuf.ProtoReader.NoteObject(value, reader);
                    }
                    // ReadBoolean reads back the varint written by WriteBoolean for field 1. For
                    // example, a field 1 of true with no field 2 sets only
                    // airplaneAutoDestruction.
                    bool airplaneAutoDestruction = reader.ReadBoolean();
                    value.airplaneAutoDestruction = airplaneAutoDestruction;
                    break;
                }
                case 2: {
                    if (value == null) {
                        value = new global::AutoDestructionAction();
                        global::ProtoBuf.ProtoReader.NoteObject(value, reader);
                    }
                    bool tankAutoDestruction = reader.ReadBoolean();
                    value.tankAutoDestruction = tankAutoDestruction;
                    break;
                }
                // Unknown fields are skipped, but the object is still created first, so an
                // instance exists even when every field is unknown.
                default: {
                    if(value == null) {
                        value = new global::AutoDestructionAction();
                        global::ProtoBuf.ProtoReader.NoteObject(value, reader);
                    }
                    reader.SkipField();
                    break;
                }
            }
        }
        // An empty body still yields an object. This is how case 50 of Read(MAction) turns an
        // empty sub-message into an AutoDestructionAction when no instance was passed in.
        if (value == null) {
            value = new global::AutoDestructionAction();
            global::ProtoBuf.ProtoReader.NoteObject(value, reader);
        }
        return value;
    }
    /// <summary>
    /// Second level of the action hierarchy: RegionAction goes under field 41, EndTurnAction under
    /// 64 and ActivateProjectAction under 67, each inside the sub-message that Write(MAction)
    /// opened for field 40. RegionAction is tested first, so its subclasses go one level deeper
    /// through Write(RegionAction).
    /// </summary>
    private static void Write(global::TurnAction value, global::ProtoBuf.ProtoWriter writer) {
        global::RegionAction regionAction = value as global::RegionAction;
        if(value is global::RegionAction) {
            // Worked example: a BuildCastleAction nests three deep. Field 40 wraps field 41, which
            // wraps field 62, and the RegionAction layer adds its regionID beside field 62.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(41, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(regionAction, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        } else {
            global::EndTurnAction endTurnAction = value as global::EndTurnAction;
            if(value is global::EndTurnAction) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(64, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(endTurnAction, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            } else {
                global::ActivateProjectAction activateProjectAction = value as global::ActivateProjectAction;
                if(value is global::ActivateProjectAction) {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(67, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                    Write(activateProjectAction, writer);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                } else {
                    // An exact TurnAction writes no fields. Any other unlisted subclass is
                    // rejected instead of being written as a bare TurnAction.
                    if(value.GetType() != typeof(global::TurnAction)) {
                        global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TurnAction), value.GetType());
                    }
                }
            }
        }
    }
    /// <summary>
    /// Mirrors Read(MAction) one level down. Field 41, 64 or 67 selects RegionAction, EndTurnAction
    /// or ActivateProjectAction. TurnAction itself is never created, so the method returns one of
    /// those subtypes or throws.
    /// </summary>
    private static global::TurnAction Read(global::TurnAction value, global::ProtoBuf.ProtoReader reader) {
        int num;
        while((num = reader.ReadFieldHeader()) > 0) {
            switch(num) {
                case 41: {
                    if(value != null) {
                        // RegionAction is not constructed at this level either. A supplied
                        // instance of another class cannot become a RegionAction, so the read
                        // throws.
                        if(!(value is global::RegionAction)) {
                            global::ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(global::RegionAction));
                            value = (global::TurnAction)global::ProtoBuf.ProtoReader.Merge(reader, value, null);
                        }
                    }
                    // A null value passes through to Read(RegionAction), which relies on a deeper
                    // subtype field (42, 62, 63 or 68) to create the object.
                    global::RegionAction current = (global::RegionAction)value;
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    global::RegionAction result = Read(current, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    value = result;
                    break;
                }
                case 64: {
                    if(value != null) {
                        // This is the same replace-and-merge step as in Read(MAction): a new
                        // EndTurnAction takes over the data of the old instance.
                        if(!(value is global::EndTurnAction)) {
                            global::EndTurnAction created = new global::EndTurnAction();
                            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                            value = (global::TurnAction)global::ProtoBuf.ProtoReader.Merge(reader, value, created);
                        }
                    }
                    global::EndTurnAction current = (global::EndTurnAction)value;
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    global::EndTurnAction result = Read(current, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    value = result;
                    break;
                }
                case 67: {
                    if(value != null) {
                        // An ActivateProjectAction replaces an instance of another class the same
                        // way, and its cardPosition is then read inside the sub-message.
                        if(!(value is global::ActivateProjectAction)) {
                            global::ActivateProjectAction created = new global::ActivateProjectAction();
                            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                            value = (global::TurnAction)global::ProtoBuf.ProtoReader.Merge(reader, value, created);
                        }
                    }
                    global::ActivateProjectAction current = (global::ActivateProjectAction)value;
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    global::ActivateProjectAction result = Read(current, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    value = result;
                    break;
                }
                // An unknown field is skipped only once an instance exists. With none, the read
                // throws, because TurnAction cannot be created.
                default: {
                    if(value == null) {
                        global::ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(global::TurnAction));
                    }
                    reader.SkipField();
                    break;
                }
            }
        }
        // A TurnAction sub-message without one of the three subtype fields cannot produce an
        // object when no instance was supplied.
        if(value == null) { global::ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(global::TurnAction)); }
        return value;
    }
    /// <summary>
    /// Accepts only the exact type. cardPosition is written as an int32 varint under field 1. A
    /// negative value still round-trips, but it takes ten bytes on the wire.
    /// </summary>
    private static void Write(global::ActivateProjectAction value, global::ProtoBuf.ProtoWriter writer) {
        if(value.GetType() != typeof(global::ActivateProjectAction)) { global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::ActivateProjectAction), value.GetType()); }
        int cardPosition = value.cardPosition;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(cardPosition, writer);
    }
    /// <summary>
    /// Like Read(AutoDestructionAction): the object is created lazily or after an empty body, so
    /// the result is never null, and unknown fields are skipped.
    /// </summary>
    private static global::ActivateProjectAction Read(global::ActivateProjectAction value, global::ProtoBuf.ProtoReader reader) {
        int num;
        while((num = reader.ReadFieldHeader()) > 0) {
            switch(num) {
                case 1: {
                    if (value == null) {
                        value = new global::ActivateProjectAction();
                        global::ProtoBuf.ProtoReader.NoteObject(value, reader);
                    }
                    // ReadInt32 reads back the varint written by WriteInt32. A cardPosition on an
                    // incoming instance is overwritten only when field 1 is present.
                    int cardPosition = reader.ReadInt32();
                    value.cardPosition = cardPosition;
                    break;
                }
                default: {
                    if(value == null) {
                        value = new global::ActivateProjectAction();
                        global::ProtoBuf.ProtoReader.NoteObject(value, reader);
                    }
                    reader.SkipField();
                    break;
                }
            }
        }
        if (value == null) {
            value = new global::ActivateProjectAction();
            global::ProtoBuf.ProtoReader.NoteObject(value, reader);
        }
        return value;
    }
    /// <summary>
    /// EndTurnAction carries no data. The writer only checks the exact type, so its sub-message
    /// under field 64 is always empty.
    /// </summary>
    private static void Write(global::EndTurnAction value, global::ProtoBuf.ProtoWriter writer) {
        if(value.GetType() != typeof(global::EndTurnAction)) { global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::EndTurnAction), value.GetType()); }
    }
    /// <summary>
    /// Every field is skipped, because none is defined. The object exists whether or not the body
    /// had fields, which is what lets an empty sub-message under field 64 become an EndTurnAction.
    /// </summary>
    private static global::EndTurnAction Read(global::EndTurnAction value, global::ProtoBuf.ProtoReader reader) {
        int num;
        while((num = reader.ReadFieldHeader()) > 0) {
            switch(num) {
                default: {
                    if(value == null) {
                        value = new global::EndTurnAction();
                        global::ProtoBuf.ProtoReader.NoteObject(value, reader);
                    }
                    reader.SkipField();
                    break;
                }
            }
        }
        if (value == null) {
            value = new global::EndTurnAction();
            global::ProtoBuf.ProtoReader.NoteObject(value, reader);
        }
        return value;
    }
    /// <summary>
    /// Writes the subtype sub-message first (42, 62, 63 or 68), then the RegionAction's own
    /// regionID as field 1. The order matters to Read(RegionAction): field 1 needs an object to
    /// store into, and only a subtype field can create one.
    /// </summary>
    private static void Write(global::RegionAction value, global::ProtoBuf.ProtoWriter writer) {
        global::ArmyAction armyAction = value as global::ArmyAction;
        if(value is global::ArmyAction) {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(42, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
            Write(armyAction, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        } else {
            global::BuildCastleAction buildCastleAction = value as global::BuildCastleAction;
            if(value is global::BuildCastleAction) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(62, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(buildCastleAction, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            } else {
                global::DeployMachineAction deployMachineAction = value as global::DeployMachineAction;
                if(value is global::DeployMachineAction) {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(63, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                    Write(deployMachineAction, writer);
                    global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                } else {
                    global::UpgradeCastleAction upgradeCastleAction = value as global::UpgradeCastleAction;
                    if(value is global::UpgradeCastleAction) {
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(68, global::ProtoBuf.WireType.String, writer);
                        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                        Write(upgradeCastleAction, writer);
                        global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                    } else {
                        // An exact RegionAction writes no sub-message here, and unlisted
                        // subclasses are rejected. The code below still runs for every type that
                        // passes.
                        if(value.GetType() != typeof(global::RegionAction)) {
                            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::RegionAction), value.GetType());
                        }
                    }
                }
            }
        }
        // regionID is written for each RegionAction, whichever branch ran above, as an int32
        // varint. A negative id therefore takes ten bytes.
        int regionID = value.regionID;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(regionID, writer);
    }
    /// <summary>
    /// Reads the RegionAction layer. Subtype fields choose and fill the concrete class, and field 1
    /// stores regionID on whatever object exists at that point. RegionAction itself is never
    /// created, so the result is one of the four listed subtypes, or the instance passed in.
    /// </summary>
    private static global::RegionAction Read(global::RegionAction value, global::ProtoBuf.ProtoReader reader) {
        int num;
        while((num = reader.ReadFieldHeader()) > 0) {
            switch(num) {
                // With no instance yet, regionID has nowhere to go, so the read throws. Worked
                // example: a DeployMachineAction with regionID 7 is written as field 63 holding a
                // sub-message, then field 1 holding 7. The reader builds the object at field 63
                // and then sets regionID to 7. Field 1 arriving first with no instance would fail.
                case 1: {
                    if(value == null) {
                        global::ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(global::RegionAction));
                    }
                    int regionID = reader.ReadInt32();
                    value.regionID = regionID;
                    break;
                }
                // ArmyAction is handled like TurnAction in Read(MAction). It is not constructed at
                // this level, so a supplied instance of another class makes the read throw, and a
                // null value leaves creation to Read(ArmyAction).
                case 42: {
                    if(value != null) {
                        if(!(value is global::ArmyAction)) {
                            global::ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(global::ArmyAction));
                            value = (global::RegionAction)global::ProtoBuf.ProtoReader.Merge(reader, value, null);
                        }
                    }
                    global::ArmyAction current = (global::ArmyAction)value;
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    global::ArmyAction result = Read(current, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    value = result;
                    break;
                }
                // BuildCastleAction, DeployMachineAction and UpgradeCastleAction take the
                // replace-and-merge path. Data held by an incoming instance of another class, such
                // as its regionID, is carried over through Merge before the subtype's own fields
                // are read.
                case 62: {
                    if(value != null) {
                        if(!(value is global::BuildCastleAction)) {
                            global::BuildCastleAction created = new global::BuildCastleAction();
                            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                            value = (global::RegionAction)global::ProtoBuf.ProtoReader.Merge(reader, value, created);
                        }
                    }
                    global::BuildCastleAction current = (global::BuildCastleAction)value;
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    global::BuildCastleAction result = Read(current, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    value = result;
                    break;
                }
                case 63: {
                    if(value != null) {
                        if(!(value is global::DeployMachineAction)) {
                            global::DeployMachineAction created = new global::DeployMachineAction();
                            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                            value = (global::RegionAction)global::ProtoBuf.ProtoReader.Merge(reader, value, created);
                        }
                    }
                    global::DeployMachineAction current = (global::DeployMachineAction)value;
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    global::DeployMachineAction result = Read(current, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    value = result;
                    break;
                }
                // UpgradeCastleAction uses field 68, which Write(RegionAction) emits when it tests
                // the type last among the subtypes.
                case 68: {
                    if(value != null) {
                        if(!(value is global::UpgradeCastleAction)) {
                            global::UpgradeCastleAction created = new global::UpgradeCastleAction();
                            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                            value = (global::RegionAction)global::ProtoBuf.ProtoReader.Merge(reader, value, created);
                        }
                    }
                    global::UpgradeCastleAction current = (global::UpgradeCastleAction)value;
                    global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    global::UpgradeCastleAction result = Read(current, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    value = result;
                    break;
                }
                // Unknown fields are skipped once an object exists. Before that, the read throws,
                // because RegionAction cannot be created.
                default: {
                    if(value == null) {
                        global::ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(global::RegionAction));
                    }
                    reader.SkipField();
                    break;
                }
            }
        }
        if(value == null) { global::ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(global::RegionAction)); }
        return value;
    }
}
