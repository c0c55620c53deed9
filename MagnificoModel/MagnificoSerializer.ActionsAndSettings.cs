/*
 * Converts game action objects, player settings and the game-start setup to and from the protobuf
 * wire format, using protobuf-net's low-level ProtoWriter and ProtoReader. Each Write overload
 * checks the exact runtime type, then writes that type's fields in a fixed field-number order.
 * Each Read overload loops over field headers until the current message ends, fills the matching
 * members, skips unknown fields and returns the instance it built or received. ArmyAction is a
 * polymorphic base: its Write emits the concrete subtype as a nested length-prefixed message
 * before the shared base fields. Its Read dispatches on those subtype field numbers to the subtype
 * readers. Nested objects such as PlayerSetting and MapData are framed with
 * StartSubItem/EndSubItem, and every call passes the same writer or reader along.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
public sealed partial class MagnificoSerializer : TypeModel
{
    /// <summary>
    /// Writes an ArmyAction as one message: first a subtype marker field (61 attack, 65 invasion,
    /// 66 movement) holding a nested message, then base fields 1 to 4. Example: an AttackAction
    /// with regionID2 3, infantry 5, airplane 0 and tank 2 gives field 61 with an empty body, then
    /// fields 1=3, 2=5, 3=0, 4=2. Zero values are written too, because none of the base fields is
    /// guarded.
    /// </summary>
    private static void Write(ArmyAction obj, ProtoWriter writer)
    {
        // Each `as` cast gives null unless obj has that type; a variable is used only inside the
        // branch whose `is` check matched it.
        AttackAction attack = obj as AttackAction;
        InvasionAction invasion = obj as InvasionAction;
        MovementAction movement = obj as MovementAction;
        if(obj is AttackAction)
        {
            // Field 61 marks the AttackAction subtype. WireType.String makes the nested message
            // length-prefixed. The reader relies on this number to build the right subtype.
            ProtoWriter.WriteFieldHeader(61, WireType.String, writer);
            // No instance is passed to StartSubItem here, unlike the PlayerSetting and MapData
            // sub-items written in GameStateInitializer.
            SubItemToken token = ProtoWriter.StartSubItem(null, writer);
            // The AttackAction overload writes no fields, so this nested message's body is empty;
            // only its presence carries the subtype.
            Write(attack, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        else if(obj is InvasionAction)
        {
            ProtoWriter.WriteFieldHeader(65, WireType.String, writer);
            SubItemToken token = ProtoWriter.StartSubItem(null, writer);
            Write(invasion, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        else if(obj is MovementAction)
        {
            ProtoWriter.WriteFieldHeader(66, WireType.String, writer);
            SubItemToken token = ProtoWriter.StartSubItem(null, writer);
            Write(movement, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
        else if(obj.GetType() != typeof(ArmyAction))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(ArmyAction), obj.GetType());
        }
        // Base fields come after the subtype marker. A reader that starts with no instance
        // therefore sees the marker first and can create the object before the base fields arrive.
        int regionId = obj.regionID2;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        // WriteInt32 uses a plain varint, so a negative value such as -1 takes ten bytes on the
        // wire under the protobuf encoding.
        ProtoWriter.WriteInt32(regionId, writer);
        int infantry = obj.infantry;
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
        ProtoWriter.WriteInt32(infantry, writer);
        int airplane = obj.airplane;
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
        ProtoWriter.WriteInt32(airplane, writer);
        int tank = obj.tank;
        ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
        ProtoWriter.WriteInt32(tank, writer);
    }
    /// <summary>
    /// Reads an ArmyAction message, using the subtype fields 61, 65 and 66 to decide which concrete
    /// class to build. This method never constructs an ArmyAction itself. If a base field, an
    /// unknown field or the end of the message arrives while obj is still null,
    /// ThrowCannotCreateInstance is called. Fields are handled in whatever order they arrive; a
    /// repeated field number overwrites the earlier value.
    /// </summary>
    private static ArmyAction Read(ArmyAction obj, ProtoReader reader)
    {
        int field;
        // ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends the
        // loop.
        while((field = reader.ReadFieldHeader()) > 0)
        {
            if(field != 1)
            {}
            else
            {
                // This is reached when a base field comes before any subtype marker and no
                // instance was supplied by the caller.
                if(obj == null)
                {
                    TypeModel.ThrowCannotCreateInstance(typeof(ArmyAction));
                    obj = null;
                }
                int number = reader.ReadInt32();
                obj.regionID2 = number;
                continue;
            }
            if(field != 2)
            {}
            else
            {
                if(obj == null)
                {
                    TypeModel.ThrowCannotCreateInstance(typeof(ArmyAction));
                    obj = null;
                }
                int number = reader.ReadInt32();
                obj.infantry = number;
                continue;
            }
            if(field != 3)
            {}
            else
            {
                if(obj == null)
                {
                    TypeModel.ThrowCannotCreateInstance(typeof(ArmyAction));
                    obj = null;
                }
                int number = reader.ReadInt32();
                obj.airplane = number;
                continue;
            }
            if(field != 4)
            {}
            else
            {
                if(obj == null)
                {
                    TypeModel.ThrowCannotCreateInstance(typeof(ArmyAction));
                    obj = null;
                }
                int number = reader.ReadInt32();
                obj.tank = number;
                continue;
            }
            // Field 61 holds the nested AttackAction message that Write(ArmyAction) emits first.
            if(field != 61)
            {}
            else
            {
                // If the caller passed an instance of another type, a new AttackAction is created
                // and Merge carries the current object's values into it, so the base fields
                // already read are kept. If obj is null, nothing is created here; the cast below
                // gives null and Read(AttackAction) creates the instance.
                if(obj != null && !(obj is AttackAction))
                {
                    AttackAction created = new AttackAction();
                    // NoteObject registers the new instance with the reader before Merge runs.
                    ProtoReader.NoteObject(created, reader);
                    obj = (ArmyAction)ProtoReader.Merge(reader, obj, created);
                }
                AttackAction attack = (AttackAction)obj;
                SubItemToken token = ProtoReader.StartSubItem(reader);
                // obj is replaced with the instance returned by the subtype reader, which may be
                // newly created.
                obj = Read(attack, reader);
                // EndSubItem must pair with the StartSubItem token, so the reader resumes in the
                // outer ArmyAction message after the nested body.
                ProtoReader.EndSubItem(token, reader);
                continue;
            }
            if(field != 65)
            {}
            else
            {
                // Same handling as field 61, but for InvasionAction under field 65.
                if(obj != null && !(obj is InvasionAction))
                {
                    InvasionAction created = new InvasionAction();
                    ProtoReader.NoteObject(created, reader);
                    obj = (ArmyAction)ProtoReader.Merge(reader, obj, created);
                }
                InvasionAction invasion = (InvasionAction)obj;
                SubItemToken token = ProtoReader.StartSubItem(reader);
                obj = Read(invasion, reader);
                ProtoReader.EndSubItem(token, reader);
                continue;
            }
            if(field != 66)
            {}
            else
            {
                // Same handling as field 61, but for MovementAction under field 66.
                if(obj != null && !(obj is MovementAction))
                {
                    MovementAction created = new MovementAction();
                    ProtoReader.NoteObject(created, reader);
                    obj = (ArmyAction)ProtoReader.Merge(reader, obj, created);
                }
                MovementAction movement = (MovementAction)obj;
                SubItemToken token = ProtoReader.StartSubItem(reader);
                obj = Read(movement, reader);
                ProtoReader.EndSubItem(token, reader);
                continue;
            }
            // An unrecognised field number with no instance yet also ends in
            // ThrowCannotCreateInstance. Otherwise the unknown field is skipped.
            if(obj == null)
            {
                TypeModel.ThrowCannotCreateInstance(typeof(ArmyAction));
                obj = null;
            }
            reader.SkipField();
        }
        // An empty ArmyAction message with no caller-supplied instance cannot produce an object,
        // so it goes to ThrowCannotCreateInstance.
        if(obj == null)
        {
            TypeModel.ThrowCannotCreateInstance(typeof(ArmyAction));
            obj = null;
        }
        return obj;
    }
    /// <summary>
    /// InvasionAction has no fields of its own, so this only rejects subclasses. The nested message
    /// it produces is empty.
    /// </summary>
    private static void Write(InvasionAction obj, ProtoWriter writer)
    {
        if(obj.GetType() != typeof(InvasionAction))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(InvasionAction), obj.GetType());
        }
    }
    /// <summary>
    /// Builds or fills an InvasionAction while skipping every field, since none are mapped. The
    /// instance is created on the first field header or, for an empty body, after the loop. This
    /// way a non-null object is always returned.
    /// </summary>
    private static InvasionAction Read(InvasionAction obj, ProtoReader reader)
    {
        int field;
        while((field = reader.ReadFieldHeader()) > 0)
        {
            if(obj == null)
            {
                obj = new InvasionAction();
                // NoteObject registers the instance with the reader as soon as it exists, before
                // any further fields are consumed.
                ProtoReader.NoteObject(obj, reader);
            }
            reader.SkipField();
        }
        if(obj == null)
        {
            obj = new InvasionAction();
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }
    /// <summary>
    /// AttackAction has no fields of its own, so only the exact-type check runs.
    /// </summary>
    private static void Write(AttackAction obj, ProtoWriter writer)
    {
        if(obj.GetType() != typeof(AttackAction))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(AttackAction), obj.GetType());
        }
    }
    /// <summary>
    /// Uses the same skip-everything pattern as Read(InvasionAction), so it always returns a
    /// non-null AttackAction.
    /// </summary>
    private static AttackAction Read(AttackAction obj, ProtoReader reader)
    {
        int field;
        while((field = reader.ReadFieldHeader()) > 0)
        {
            if(obj == null)
            {
                obj = new AttackAction();
                ProtoReader.NoteObject(obj, reader);
            }
            reader.SkipField();
        }
        if(obj == null)
        {
            obj = new AttackAction();
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }
    /// <summary>
    /// MovementAction has no fields of its own, so only the exact-type check runs.
    /// </summary>
    private static void Write(MovementAction obj, ProtoWriter writer)
    {
        if(obj.GetType() != typeof(MovementAction))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(MovementAction), obj.GetType());
        }
    }
    /// <summary>
    /// Uses the same skip-everything pattern as Read(InvasionAction), so it always returns a
    /// non-null MovementAction.
    /// </summary>
    private static MovementAction Read(MovementAction obj, ProtoReader reader)
    {
        int field;
        while((field = reader.ReadFieldHeader()) > 0)
        {
            if(obj == null)
            {
                obj = new MovementAction();
                ProtoReader.NoteObject(obj, reader);
            }
            reader.SkipField();
        }
        if(obj == null)
        {
            obj = new MovementAction();
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }
    /// <summary>
    /// BuildCastleAction writes no fields. Its serialized body is empty, and only the exact-type
    /// check runs.
    /// </summary>
    private static void Write(BuildCastleAction obj, ProtoWriter writer)
    {
        if(obj.GetType() != typeof(BuildCastleAction))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(BuildCastleAction), obj.GetType());
        }
    }
    /// <summary>
    /// Skips all fields and returns a BuildCastleAction, creating one if none was passed in.
    /// </summary>
    private static BuildCastleAction Read(BuildCastleAction obj, ProtoReader reader)
    {
        int field;
        while((field = reader.ReadFieldHeader()) > 0)
        {
            if(obj == null)
            {
                obj = new BuildCastleAction();
                ProtoReader.NoteObject(obj, reader);
            }
            reader.SkipField();
        }
        if(obj == null)
        {
            obj = new BuildCastleAction();
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }
    /// <summary>
    /// Writes machineID as field 1, always written even when zero.
    /// </summary>
    private static void Write(DeployMachineAction obj, ProtoWriter writer)
    {
        if(obj.GetType() != typeof(DeployMachineAction))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(DeployMachineAction), obj.GetType());
        }
        int machineId = obj.machineID;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        ProtoWriter.WriteInt32(machineId, writer);
    }
    /// <summary>
    /// Maps field 1 to machineID and skips any other field. An instance is created lazily on the
    /// first header or after the loop, so an empty message still yields an object whose machineID
    /// keeps its default.
    /// </summary>
    private static DeployMachineAction Read(DeployMachineAction obj, ProtoReader reader)
    {
        int field;
        while((field = reader.ReadFieldHeader()) > 0)
        {
            if(field != 1)
            {}
            else
            {
                if(obj == null)
                {
                    obj = new DeployMachineAction();
                    ProtoReader.NoteObject(obj, reader);
                }
                int number = reader.ReadInt32();
                // If field 1 appears more than once, the last value read wins.
                obj.machineID = number;
                continue;
            }
            if(obj == null)
            {
                obj = new DeployMachineAction();
                ProtoReader.NoteObject(obj, reader);
            }
            reader.SkipField();
        }
        if(obj == null)
        {
            obj = new DeployMachineAction();
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }
    /// <summary>
    /// UpgradeCastleAction writes no fields; only the exact-type check runs.
    /// </summary>
    private static void Write(UpgradeCastleAction obj, ProtoWriter writer)
    {
        if(obj.GetType() != typeof(UpgradeCastleAction))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(UpgradeCastleAction), obj.GetType());
        }
    }
    /// <summary>
    /// Skips all fields and returns an UpgradeCastleAction, creating one if none was passed in.
    /// </summary>
    private static UpgradeCastleAction Read(UpgradeCastleAction obj, ProtoReader reader)
    {
        int field;
        while((field = reader.ReadFieldHeader()) > 0)
        {
            if(obj == null)
            {
                obj = new UpgradeCastleAction();
                ProtoReader.NoteObject(obj, reader);
            }
            reader.SkipField();
        }
        if(obj == null)
        {
            obj = new UpgradeCastleAction();
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }
    /// <summary>
    /// Writes numberOfUnits as varint field 1, always written even when zero.
    /// </summary>
    private static void Write(AntiTankBombAction obj, ProtoWriter writer)
    {
        if(obj.GetType() != typeof(AntiTankBombAction))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(AntiTankBombAction), obj.GetType());
        }
        int units = obj.numberOfUnits;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        ProtoWriter.WriteInt32(units, writer);
    }
    /// <summary>
    /// Reads field 1 into numberOfUnits, using the same lazy-creation pattern as
    /// Read(DeployMachineAction).
    /// </summary>
    private static AntiTankBombAction Read(AntiTankBombAction obj, ProtoReader reader)
    {
        int field;
        while((field = reader.ReadFieldHeader()) > 0)
        {
            if(field != 1)
            {}
            else
            {
                if(obj == null)
                {
                    obj = new AntiTankBombAction();
                    ProtoReader.NoteObject(obj, reader);
                }
                int number = reader.ReadInt32();
                obj.numberOfUnits = number;
                continue;
            }
            if(obj == null)
            {
                obj = new AntiTankBombAction();
                ProtoReader.NoteObject(obj, reader);
            }
            reader.SkipField();
        }
        if(obj == null)
        {
            obj = new AntiTankBombAction();
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }
    /// <summary>
    /// Writes the int member `type` as field 1.
    /// </summary>
    private static void Write(WaveConfigurationAction obj, ProtoWriter writer)
    {
        if(obj.GetType() != typeof(WaveConfigurationAction))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(WaveConfigurationAction), obj.GetType());
        }
        int type = obj.type;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        ProtoWriter.WriteInt32(type, writer);
    }
    /// <summary>
    /// Reads field 1 into `type`. The value is stored as read, with no range check.
    /// </summary>
    private static WaveConfigurationAction Read(WaveConfigurationAction obj, ProtoReader reader)
    {
        int field;
        while((field = reader.ReadFieldHeader()) > 0)
        {
            if(field != 1)
            {}
            else
            {
                if(obj == null)
                {
                    obj = new WaveConfigurationAction();
                    ProtoReader.NoteObject(obj, reader);
                }
                int number = reader.ReadInt32();
                obj.type = number;
                continue;
            }
            if(obj == null)
            {
                obj = new WaveConfigurationAction();
                ProtoReader.NoteObject(obj, reader);
            }
            reader.SkipField();
        }
        if(obj == null)
        {
            obj = new WaveConfigurationAction();
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }
    /// <summary>
    /// Writes selectedRegionID as field 1.
    /// </summary>
    private static void Write(SelectBaseAction obj, ProtoWriter writer)
    {
        if(obj.GetType() != typeof(SelectBaseAction))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(SelectBaseAction), obj.GetType());
        }
        int regionId = obj.selectedRegionID;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        ProtoWriter.WriteInt32(regionId, writer);
    }
    /// <summary>
    /// Reads field 1 into selectedRegionID; other fields are skipped.
    /// </summary>
    private static SelectBaseAction Read(SelectBaseAction obj, ProtoReader reader)
    {
        int field;
        while((field = reader.ReadFieldHeader()) > 0)
        {
            if(field != 1)
            {}
            else
            {
                if(obj == null)
                {
                    obj = new SelectBaseAction();
                    ProtoReader.NoteObject(obj, reader);
                }
                int number = reader.ReadInt32();
                obj.selectedRegionID = number;
                continue;
            }
            if(obj == null)
            {
                obj = new SelectBaseAction();
                ProtoReader.NoteObject(obj, reader);
            }
            reader.SkipField();
        }
        if(obj == null)
        {
            obj = new SelectBaseAction();
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }
    /// <summary>
    /// Writes keepAttack as varint field 1. WriteBoolean encodes it as 0 or 1 and writes it even
    /// when false.
    /// </summary>
    private static void Write(PostParaAction obj, ProtoWriter writer)
    {
        if(obj.GetType() != typeof(PostParaAction))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(PostParaAction), obj.GetType());
        }
        bool keepAttack = obj.keepAttack;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        ProtoWriter.WriteBoolean(keepAttack, writer);
    }
    /// <summary>
    /// Reads field 1 as a boolean into keepAttack, using the same lazy-creation pattern as the
    /// other single-field readers.
    /// </summary>
    private static PostParaAction Read(PostParaAction obj, ProtoReader reader)
    {
        int field;
        while((field = reader.ReadFieldHeader()) > 0)
        {
            if(field != 1)
            {}
            else
            {
                if(obj == null)
                {
                    obj = new PostParaAction();
                    ProtoReader.NoteObject(obj, reader);
                }
                // ReadBoolean decodes the varint, so any nonzero value reads as true.
                bool flagValue = reader.ReadBoolean();
                obj.keepAttack = flagValue;
                continue;
            }
            if(obj == null)
            {
                obj = new PostParaAction();
                ProtoReader.NoteObject(obj, reader);
            }
            reader.SkipField();
        }
        if(obj == null)
        {
            obj = new PostParaAction();
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }
    /// <summary>
    /// Writes usePara as boolean field 1.
    /// </summary>
    private static void Write(ParaAction obj, ProtoWriter writer)
    {
        if(obj.GetType() != typeof(ParaAction))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(ParaAction), obj.GetType());
        }
        bool usePara = obj.usePara;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        ProtoWriter.WriteBoolean(usePara, writer);
    }
    /// <summary>
    /// Reads field 1 as a boolean into usePara; other fields are skipped.
    /// </summary>
    private static ParaAction Read(ParaAction obj, ProtoReader reader)
    {
        int field;
        while((field = reader.ReadFieldHeader()) > 0)
        {
            if(field != 1)
            {}
            else
            {
                if(obj == null)
                {
                    obj = new ParaAction();
                    ProtoReader.NoteObject(obj, reader);
                }
                bool flagValue = reader.ReadBoolean();
                obj.usePara = flagValue;
                continue;
            }
            if(obj == null)
            {
                obj = new ParaAction();
                ProtoReader.NoteObject(obj, reader);
            }
            reader.SkipField();
        }
        if(obj == null)
        {
            obj = new ParaAction();
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }
    /// <summary>
    /// Writes useGreatCannon as boolean field 1.
    /// </summary>
    private static void Write(GreatCannonAction obj, ProtoWriter writer)
    {
        if(obj.GetType() != typeof(GreatCannonAction))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(GreatCannonAction), obj.GetType());
        }
        bool useGreatCannon = obj.useGreatCannon;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        ProtoWriter.WriteBoolean(useGreatCannon, writer);
    }
    /// <summary>
    /// Reads field 1 as a boolean into useGreatCannon; other fields are skipped.
    /// </summary>
    private static GreatCannonAction Read(GreatCannonAction obj, ProtoReader reader)
    {
        int field;
        while((field = reader.ReadFieldHeader()) > 0)
        {
            if(field != 1)
            {}
            else
            {
                if(obj == null)
                {
                    obj = new GreatCannonAction();
                    ProtoReader.NoteObject(obj, reader);
                }
                bool flagValue = reader.ReadBoolean();
                obj.useGreatCannon = flagValue;
                continue;
            }
            if(obj == null)
            {
                obj = new GreatCannonAction();
                ProtoReader.NoteObject(obj, reader);
            }
            reader.SkipField();
        }
        if(obj == null)
        {
            obj = new GreatCannonAction();
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }
    /// <summary>
    /// Writes numberOfUnits as field 1, using the same layout as AntiTankBombAction.
    /// </summary>
    private static void Write(MissileAction obj, ProtoWriter writer)
    {
        if(obj.GetType() != typeof(MissileAction))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(MissileAction), obj.GetType());
        }
        int units = obj.numberOfUnits;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        ProtoWriter.WriteInt32(units, writer);
    }
    /// <summary>
    /// Reads field 1 into numberOfUnits, creating a MissileAction when none was passed in.
    /// </summary>
    private static MissileAction Read(MissileAction obj, ProtoReader reader)
    {
        int field;
        while((field = reader.ReadFieldHeader()) > 0)
        {
            if(field != 1)
            {}
            else
            {
                if(obj == null)
                {
                    obj = new MissileAction();
                    ProtoReader.NoteObject(obj, reader);
                }
                int number = reader.ReadInt32();
                obj.numberOfUnits = number;
                continue;
            }
            if(obj == null)
            {
                obj = new MissileAction();
                ProtoReader.NoteObject(obj, reader);
            }
            reader.SkipField();
        }
        if(obj == null)
        {
            obj = new MissileAction();
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }
    /// <summary>
    /// Writes cardPosition as field 1.
    /// </summary>
    private static void Write(BidChoiceAction obj, ProtoWriter writer)
    {
        if(obj.GetType() != typeof(BidChoiceAction))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(BidChoiceAction), obj.GetType());
        }
        int cardPosition = obj.cardPosition;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        ProtoWriter.WriteInt32(cardPosition, writer);
    }
    /// <summary>
    /// Reads field 1 into cardPosition; other fields are skipped.
    /// </summary>
    private static BidChoiceAction Read(BidChoiceAction obj, ProtoReader reader)
    {
        int field;
        while((field = reader.ReadFieldHeader()) > 0)
        {
            if(field != 1)
            {}
            else
            {
                if(obj == null)
                {
                    obj = new BidChoiceAction();
                    ProtoReader.NoteObject(obj, reader);
                }
                int number = reader.ReadInt32();
                obj.cardPosition = number;
                continue;
            }
            if(obj == null)
            {
                obj = new BidChoiceAction();
                ProtoReader.NoteObject(obj, reader);
            }
            reader.SkipField();
        }
        if(obj == null)
        {
            obj = new BidChoiceAction();
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }
    /// <summary>
    /// Writes offer as field 1. A negative offer still round-trips, because ReadInt32 decodes the
    /// same plain varint.
    /// </summary>
    private static void Write(BidAction obj, ProtoWriter writer)
    {
        if(obj.GetType() != typeof(BidAction))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(BidAction), obj.GetType());
        }
        int offer = obj.offer;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        ProtoWriter.WriteInt32(offer, writer);
    }
    /// <summary>
    /// Reads field 1 into offer; other fields are skipped.
    /// </summary>
    private static BidAction Read(BidAction obj, ProtoReader reader)
    {
        int field;
        while((field = reader.ReadFieldHeader()) > 0)
        {
            if(field != 1)
            {}
            else
            {
                if(obj == null)
                {
                    obj = new BidAction();
                    ProtoReader.NoteObject(obj, reader);
                }
                int number = reader.ReadInt32();
                obj.offer = number;
                continue;
            }
            if(obj == null)
            {
                obj = new BidAction();
                ProtoReader.NoteObject(obj, reader);
            }
            reader.SkipField();
        }
        if(obj == null)
        {
            obj = new BidAction();
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }
    /// <summary>
    /// Writes name as field 1 only when it is non-null. color, symbol and isAI follow as fields 2,
    /// 3 and 4 and are always written. A null name therefore leaves field 1 out entirely, and the
    /// reader keeps whatever name the target object already had.
    /// </summary>
    private static void Write(PlayerSetting obj, ProtoWriter writer)
    {
        if(obj.GetType() != typeof(PlayerSetting))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(PlayerSetting), obj.GetType());
        }
        string name = obj.name;
        if(name == null)
        {}
        else
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoWriter.WriteString(name, writer);
        }
        int color = obj.color;
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
        ProtoWriter.WriteInt32(color, writer);
        int symbol = obj.symbol;
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
        ProtoWriter.WriteInt32(symbol, writer);
        bool isAI = obj.isAI;
        ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
        ProtoWriter.WriteBoolean(isAI, writer);
    }
    /// <summary>
    /// Maps fields 1 to 4 onto name, color, symbol and isAI in any arrival order. The instance is
    /// created lazily, as in the other readers.
    /// </summary>
    private static PlayerSetting Read(PlayerSetting obj, ProtoReader reader)
    {
        int field;
        while((field = reader.ReadFieldHeader()) > 0)
        {
            string value;
            if(field != 1)
            {}
            else
            {
                if(obj == null)
                {
                    obj = new PlayerSetting();
                    ProtoReader.NoteObject(obj, reader);
                }
                value = reader.ReadString();
                // name is assigned only for a non-null string, so an existing name is not cleared
                // by a null result.
                if(value != null)
                {
                    obj.name = value;
                }
                continue;
            }
            if(field != 2)
            {}
            else
            {
                if(obj == null)
                {
                    obj = new PlayerSetting();
                    ProtoReader.NoteObject(obj, reader);
                }
                int number = reader.ReadInt32();
                obj.color = number;
                continue;
            }
            if(field != 3)
            {}
            else
            {
                if(obj == null)
                {
                    obj = new PlayerSetting();
                    ProtoReader.NoteObject(obj, reader);
                }
                int number = reader.ReadInt32();
                obj.symbol = number;
                continue;
            }
            if(field != 4)
            {}
            else
            {
                if(obj == null)
                {
                    obj = new PlayerSetting();
                    ProtoReader.NoteObject(obj, reader);
                }
                bool flagValue = reader.ReadBoolean();
                obj.isAI = flagValue;
                continue;
            }
            if(obj == null)
            {
                obj = new PlayerSetting();
                ProtoReader.NoteObject(obj, reader);
            }
            reader.SkipField();
        }
        if(obj == null)
        {
            obj = new PlayerSetting();
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }
    /// <summary>
    /// Writes the game setup. Each non-null PlayerSetting becomes its own field-1 entry, followed
    /// by targetVictoryPoints, randomSeed and manualBaseSelection as fields 2 to 4. mapData (field
    /// 5) and mapName (field 6) are written only when non-null, and cardsPack is always written as
    /// field 7.
    /// </summary>
    private static void Write(GameStateInitializer obj, ProtoWriter writer)
    {
        if(obj.GetType() != typeof(GameStateInitializer))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(GameStateInitializer), obj.GetType());
        }
        PlayerSetting[] settings = obj.playerSettings;
        // A null playerSettings array writes no field-1 entries, which looks the same on the wire
        // as an empty array.
        if(settings == null)
        {}
        else
        {
            // Elements are written in array order, each as a separate repeated field 1 entry.
            foreach(PlayerSetting setting in settings)
            {
                // Null entries are skipped, not written as placeholders. An array [a, null, b]
                // therefore produces two field-1 entries, and the positions after the null shift
                // down by one for any reader.
                if(setting == null)
                {}
                else
                {
                    ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                    // Unlike the ArmyAction subtype sub-items, the PlayerSetting instance is
                    // passed to StartSubItem.
                    SubItemToken token = ProtoWriter.StartSubItem(setting, writer);
                    // Calls the PlayerSetting overload above, which runs its own exact-type check
                    // inside the sub-item.
                    Write(setting, writer);
                    ProtoWriter.EndSubItem(token, writer);
                }
            }
        }
        int targetVictoryPoints = obj.targetVictoryPoints;
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
        // targetVictoryPoints and randomSeed are written unconditionally, so zero values still
        // appear on the wire.
        ProtoWriter.WriteInt32(targetVictoryPoints, writer);
        int randomSeed = obj.randomSeed;
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
        ProtoWriter.WriteInt32(randomSeed, writer);
        bool manualBaseSelection = obj.manualBaseSelection;
        ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
        ProtoWriter.WriteBoolean(manualBaseSelection, writer);
        MapData mapData = obj.mapData;
        if(mapData == null)
        {}
        else
        {
            // mapData goes out as a length-prefixed nested message under field 5. Its contents
            // come from the MapData overload of Write.
            ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
            SubItemToken mapToken = ProtoWriter.StartSubItem(mapData, writer);
            Write(mapData, writer);
            // The map token is closed before mapName is written, so field 6 lands in the
            // GameStateInitializer message and not inside the map sub-item.
            ProtoWriter.EndSubItem(mapToken, writer);
        }
        string mapName = obj.mapName;
        if(mapName == null)
        {}
        else
        {
            // mapName is written only when non-null, just as PlayerSetting handles name.
            ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
            ProtoWriter.WriteString(mapName, writer);
        }
        bool cardsPack = obj.cardsPack;
        ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer);
        // cardsPack is the last field and is always written, as 0 or 1.
        ProtoWriter.WriteBoolean(cardsPack, writer);
    }
}
