/*
 * Converts a fixed set of scene types (colours, cube maps, info records, lights, materials,
 * matrices, 2D and 3D points, triangle faces and meshes, views, and lists of these) to and from
 * the protocol buffer wire format, using protobuf-net's ProtoWriter and ProtoReader primitives
 * directly. GetKeyImpl turns a Type into its index in knownTypes, and Serialize and Deserialize
 * switch on that index to reach a typed Write or Read overload. Each message Write emits its
 * fields in ascending field number and recurses into nested messages inside
 * StartSubItem/EndSubItem pairs. Each message Read loops over field headers, creates its object
 * lazily and recurses the same way. Unrecognised fields are kept as extension data on read and
 * written out again after the known fields.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

/// <summary>
/// A concrete TypeModel whose keys are positions in knownTypes. The order of that array, the case
/// numbers in Serialize and Deserialize, and the casts under those cases must stay aligned. Adding
/// a type means appending it to the array and adding a case with the same index to both switches.
/// Inserting a type in the middle shifts every later key and sends values to the wrong cast.
/// </summary>
[System.Diagnostics.DebuggerNonUserCodeAttribute()]
[System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
public sealed class VelriMexObjsSerializer : TypeModel {

    /// <summary>
    /// Maps a Type to an integer key: the key is the zero-based index, so Color is 0, LightType is
    /// 5, Pnt3d is 10 and ViewList is 16. The seventeen entries correspond one for one to cases 0
    /// through 16 in both dispatch switches. Reordering them would make, for example, a Pnt3d value
    /// arrive at a case that casts to a different class, and that cast would throw
    /// InvalidCastException.
    /// </summary>
    private static readonly System.Type[] knownTypes = new System.Type[] {
            typeof(mitatia.Color),
            typeof(mitatia.CubeMap),
            typeof(mitatia.Info),
            typeof(mitatia.Light),
            typeof(mitatia.LightList),
            typeof(mitatia.LightType),
            typeof(mitatia.Material),
            typeof(mitatia.MaterialList),
            typeof(mitatia.Matrix),
            typeof(mitatia.Pnt2d),
            typeof(mitatia.Pnt3d),
            typeof(mitatia.TriFace),
            typeof(mitatia.TriFaceIndex),
            typeof(mitatia.TriMesh),
            typeof(mitatia.TriSubMesh),
            typeof(mitatia.View),
            typeof(mitatia.ViewList)};

    /// <summary>
    /// Linear search over the seventeen entries. Array.IndexOf compares entries with Equals, so
    /// only an exactly listed Type matches. Any other type, including a subclass of a listed class,
    /// yields -1, and no case in Serialize or Deserialize matches -1.
    /// </summary>
    protected override int GetKeyImpl(System.Type type) {
        return System.Array.IndexOf(knownTypes, type);
    }

    /// <summary>
    /// Writes a Color as four Fixed32 floats: red, green and blue always, in fields 1 to 3, and
    /// alpha in field 4 only when it differs from 1. Each field costs one header byte plus four
    /// value bytes, so an opaque colour takes 15 bytes and a translucent one 20. The type check
    /// throws for any subclass of Color. obj must be non-null because GetType is called on it, and
    /// each nested caller in this class checks for null before calling.
    /// </summary>
    private static void Write(mitatia.Color obj, ProtoBuf.ProtoWriter writer) {
        // validate the type-key
        if (obj.GetType() != typeof(mitatia.Color)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(mitatia.Color), obj.GetType());

        // write all data fields to the output
        {
            var tmp = obj.red;
            // A header is (field number << 3) | wire type. Fixed32 is wire type 5, so field 1
            // gives 0x0D, field 2 gives 0x15 and field 3 gives 0x1D. WriteSingle then appends the
            // float as four little-endian bytes.
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmp, writer);
        }
        {
            var tmp = obj.green;
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmp, writer);
        }
        {
            var tmp = obj.blue;
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmp, writer);
        }
        {
            var tmp = obj.alpha;
            // An exact float comparison, so only 1.0 is skipped and 0.999f is still written. A
            // reader that meets no field 4 leaves alpha at whatever the Color being filled already
            // holds, so the skip round-trips only when that object starts with alpha 1.
            if (tmp != (float)1) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Fixed32, writer);
                ProtoBuf.ProtoWriter.WriteSingle(tmp, writer);
            }
        }
        // Writes, after the known fields, any fields an earlier Read stored because it did not
        // recognise them. The cast requires Color to implement IExtensible and throws
        // InvalidCastException otherwise. The same step ends every message Write below.
        ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)obj, writer);
    }

    /// <summary>
    /// Merges one Color message into obj, or into a new Color if obj is null. ReadFieldHeader
    /// returns the next field number, and returns 0 once the current message or sub-item is used
    /// up, which ends the loop. Fields may arrive in any order and may repeat. A repeated scalar
    /// overwrites the earlier value, so two field-1 entries of 0.2 then 0.7 leave red at 0.7.
    /// </summary>
    private static mitatia.Color Read(mitatia.Color obj, ProtoBuf.ProtoReader reader) {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0) {
            switch (num) {
                case 1: {
                    // The object is created on the first field seen rather than up front, so an
                    // instance supplied by the caller is reused when there is one. NoteObject
                    // registers a newly created instance with the reader as soon as it exists,
                    // before any of its fields are assigned. Every case repeats this guard because
                    // any field may be the first one.
                    if (obj == null) {
                        obj = new mitatia.Color();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        // ReadSingle decodes the four bytes that follow a Fixed32 header into a
                        // float. The result is stored straight into the field; no range is
                        // enforced, so values outside 0 to 1, or NaN, pass through unchanged.
                        float tmp = reader.ReadSingle();
                        obj.red = tmp;
                    }
                    break;
                }
                case 2: {
                    if (obj == null) {
                        obj = new mitatia.Color();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        float tmp = reader.ReadSingle();
                        obj.green = tmp;
                    }
                    break;
                }
                case 3: {
                    if (obj == null) {
                        obj = new mitatia.Color();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        float tmp = reader.ReadSingle();
                        obj.blue = tmp;
                    }
                    break;
                }
                case 4: {
                    if (obj == null) {
                        obj = new mitatia.Color();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        // alpha changes only when field 4 is present. This is the counterpart of
                        // the writer skipping the value 1.
                        float tmp = reader.ReadSingle();
                        obj.alpha = tmp;
                    }
                    break;
                }
                // A field number other than 1 to 4 is stored as extension data on the object
                // instead of being dropped. The AppendExtensionData call at the end of
                // Write(Color) emits it again, so an extra field survives a read-then-write round
                // trip.
                default: {
                    if (obj == null) {
                        obj = new mitatia.Color();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    reader.AppendExtensionData((ProtoBuf.IExtensible)obj); /* append all unrecognised to stream */
                    break;
                }
            }
        }

        // Reached only when the message had no fields at all, for example a zero-length sub-item.
        // A fresh Color is still created and registered, so this method never returns null and the
        // null checks in its callers always pass.
        if (obj == null) {
            obj = new mitatia.Color();
            ProtoBuf.ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }

    /// <summary>
    /// Writes the six face strings (right, left, top, bottom, front, back) as length-delimited
    /// fields 1 to 6, skipping null entries only. An empty string is not skipped: it is written as
    /// its header byte followed by a zero length byte. A CubeMap with all six faces null writes
    /// nothing apart from any extension data.
    /// </summary>
    private static void Write(mitatia.CubeMap obj, ProtoBuf.ProtoWriter writer) {
        // validate the type-key
        if (obj.GetType() != typeof(mitatia.CubeMap)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(mitatia.CubeMap), obj.GetType());

        // write all data fields to the output
        {
            var tmp = obj.right;
            if (tmp != null) {
                // Strings use wire type 2, so field 1's header is 0x0A and field 6's is 0x32.
                // WriteString then writes the UTF-8 byte count as a varint, followed by those
                // bytes.
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(tmp, writer);
            }
        }
        {
            var tmp = obj.left;
            if (tmp != null) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(tmp, writer);
            }
        }
        {
            var tmp = obj.top;
            if (tmp != null) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(tmp, writer);
            }
        }
        {
            var tmp = obj.bottom;
            if (tmp != null) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(tmp, writer);
            }
        }
        {
            var tmp = obj.front;
            if (tmp != null) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(tmp, writer);
            }
        }
        {
            var tmp = obj.back;
            if (tmp != null) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(tmp, writer);
            }
        }
        ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)obj, writer);
    }

    /// <summary>
    /// Uses the same lazy-create loop as the other readers, with fields 1 to 6. A face is assigned
    /// only when its field appears, so reading into an existing CubeMap updates the faces present
    /// in the stream and leaves the other faces untouched.
    /// </summary>
    private static mitatia.CubeMap Read(mitatia.CubeMap obj, ProtoBuf.ProtoReader reader) {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0) {
            switch (num) {
                case 1: {
                    if (obj == null) {
                        obj = new mitatia.CubeMap();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        string tmp = reader.ReadString();
                        // A face is overwritten only by a non-null result, so its previous value
                        // survives a null read.
                        if (tmp != null) obj.right = tmp;
                    }
                    break;
                }
                case 2: {
                    if (obj == null) {
                        obj = new mitatia.CubeMap();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        string tmp = reader.ReadString();
                        if (tmp != null) obj.left = tmp;
                    }
                    break;
                }
                case 3: {
                    if (obj == null) {
                        obj = new mitatia.CubeMap();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        string tmp = reader.ReadString();
                        if (tmp != null) obj.top = tmp;
                    }
                    break;
                }
                case 4: {
                    if (obj == null) {
                        obj = new mitatia.CubeMap();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        string tmp = reader.ReadString();
                        if (tmp != null) obj.bottom = tmp;
                    }
                    break;
                }
                case 5: {
                    if (obj == null) {
                        obj = new mitatia.CubeMap();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        string tmp = reader.ReadString();
                        if (tmp != null) obj.front = tmp;
                    }
                    break;
                }
                case 6: {
                    if (obj == null) {
                        obj = new mitatia.CubeMap();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        string tmp = reader.ReadString();
                        if (tmp != null) obj.back = tmp;
                    }
                    break;
                }
                // Fields above 6 go to extension data, so a stream with a seventh face-like field
                // keeps it for the next write without any change to this reader.
                default: {
                    if (obj == null) {
                        obj = new mitatia.CubeMap();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    reader.AppendExtensionData((ProtoBuf.IExtensible)obj); /* append all unrecognised to stream */
                    break;
                }
            }
        }

        if (obj == null) {
            obj = new mitatia.CubeMap();
            ProtoBuf.ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }

    /// <summary>
    /// Writes version as a varint in field 1 even when it is 0. numFaces, sizeTexturesMB and
    /// sizeBackgroundPix are each skipped when they are zero. For example, version 3 with every
    /// other value at zero encodes as just 0x08 0x03, two bytes.
    /// </summary>
    private static void Write(mitatia.Info obj, ProtoBuf.ProtoWriter writer) {
        // validate the type-key
        if (obj.GetType() != typeof(mitatia.Info)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(mitatia.Info), obj.GetType());

        // write all data fields to the output
        {
            var tmp = obj.version;
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            // WriteInt32 uses a plain varint: 3 is one byte and 300 becomes 0xAC 0x02. A negative
            // value is sign-extended to ten bytes, so negative numbers cost far more space than
            // small positive ones.
            ProtoBuf.ProtoWriter.WriteInt32(tmp, writer);
        }
        {
            var tmp = obj.numFaces;
            if (tmp != (int)0) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(tmp, writer);
            }
        }
        {
            var tmp = obj.sizeTexturesMB;
            // -0.0f compares equal to 0 and is skipped like +0.0f. NaN compares unequal to 0 and
            // is written.
            if (tmp != (float)0) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Fixed32, writer);
                ProtoBuf.ProtoWriter.WriteSingle(tmp, writer);
            }
        }
        {
            var tmp = obj.sizeBackgroundPix;
            if (tmp != (int)0) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(tmp, writer);
            }
        }
        ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)obj, writer);
    }

    /// <summary>
    /// Reads the four fields into obj, creating it lazily. A field missing from the stream, such as
    /// a zero the writer skipped, leaves the target's value as it is. Reading into a reused Info
    /// that has numFaces 10 from a message without field 2 therefore leaves numFaces at 10, not 0.
    /// </summary>
    private static mitatia.Info Read(mitatia.Info obj, ProtoBuf.ProtoReader reader) {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0) {
            switch (num) {
                case 1: {
                    if (obj == null) {
                        obj = new mitatia.Info();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        int tmp = reader.ReadInt32();
                        obj.version = tmp;
                    }
                    break;
                }
                case 2: {
                    if (obj == null) {
                        obj = new mitatia.Info();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        int tmp = reader.ReadInt32();
                        obj.numFaces = tmp;
                    }
                    break;
                }
                // Field 3 is the only float here, and it uses ReadSingle. The other fields of Info
                // go through ReadInt32, matching the wire types the writer chose for each.
                case 3: {
                    if (obj == null) {
                        obj = new mitatia.Info();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        float tmp = reader.ReadSingle();
                        obj.sizeTexturesMB = tmp;
                    }
                    break;
                }
                case 4: {
                    if (obj == null) {
                        obj = new mitatia.Info();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        int tmp = reader.ReadInt32();
                        obj.sizeBackgroundPix = tmp;
                    }
                    break;
                }
                default: {
                    if (obj == null) {
                        obj = new mitatia.Info();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    reader.AppendExtensionData((ProtoBuf.IExtensible)obj); /* append all unrecognised to stream */
                    break;
                }
            }
        }

        if (obj == null) {
            obj = new mitatia.Info();
            ProtoBuf.ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }

    /// <summary>
    /// Writes a Light as name (1), type (2), color (3), intensity (4), range (5), position (6),
    /// direction (7) and spot angle (8). References are skipped when null and the three floats when
    /// zero, but type is always written, so each encoded Light has field 2. Nested Color and Pnt3d
    /// values go through their own Write overloads between StartSubItem and EndSubItem.
    /// </summary>
    private static void Write(mitatia.Light obj, ProtoBuf.ProtoWriter writer) {
        // validate the type-key
        if (obj.GetType() != typeof(mitatia.Light)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(mitatia.Light), obj.GetType());

        // write all data fields to the output
        {
            var tmp = obj.name;
            if (tmp != null) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(tmp, writer);
            }
        }
        {
            var tmp = obj.type;
            // The header for field 2 is written before the enum value is checked. An undefined
            // value therefore throws from ThrowEnumException after the header is already in the
            // output.
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            // The enum is mapped to explicit wire numbers rather than written as its underlying
            // integer: LT_AMBIENT is 1, LT_POINT 2, LT_DIRECTIONAL 3, LT_SPOT 4 and LT_AREA 5. The
            // stream depends only on these cases, so the C# values of LightType can change without
            // changing what is written, as long as this mapping and the one in the readers stay
            // the same.
            switch (tmp) {
                case mitatia.LightType.LT_AMBIENT: {
                    ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                    break;
                }
                case mitatia.LightType.LT_POINT: {
                    ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                    break;
                }
                case mitatia.LightType.LT_DIRECTIONAL: {
                    ProtoBuf.ProtoWriter.WriteInt32(3, writer);
                    break;
                }
                case mitatia.LightType.LT_SPOT: {
                    ProtoBuf.ProtoWriter.WriteInt32(4, writer);
                    break;
                }
                case mitatia.LightType.LT_AREA: {
                    ProtoBuf.ProtoWriter.WriteInt32(5, writer);
                    break;
                }
                default: {
                    // Reached for any value outside the five named members, such as (LightType)42.
                    // ThrowEnumException raises an exception, so no value follows the header.
                    ProtoBuf.ProtoWriter.ThrowEnumException(writer, tmp);
                    break;
                }
            }
        }
        {
            mitatia.Color tmp = obj.color;
            if (tmp != null) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
                // StartSubItem returns a token that marks where the nested message begins, and
                // EndSubItem uses that token to close the length-delimited block. The two calls
                // must bracket exactly one nested Write and must always be paired, even when the
                // nested Write opens sub-items of its own.
                var token = ProtoBuf.ProtoWriter.StartSubItem(tmp, writer);
                Write(tmp, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        {
            // The scalar floats intensity, range and spotAngleDeg all skip zero, so a Light with
            // intensity 0 reads back with whatever intensity the receiving object already had.
            var tmp = obj.intensity;
            if (tmp != (float)0) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Fixed32, writer);
                ProtoBuf.ProtoWriter.WriteSingle(tmp, writer);
            }
        }
        {
            var tmp = obj.range;
            if (tmp != (float)0) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Fixed32, writer);
                ProtoBuf.ProtoWriter.WriteSingle(tmp, writer);
            }
        }
        {
            mitatia.Pnt3d tmp = obj.position;
            if (tmp != null) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, writer);
                var token = ProtoBuf.ProtoWriter.StartSubItem(tmp, writer);
                Write(tmp, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        {
            mitatia.Pnt3d tmp = obj.direction;
            if (tmp != null) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.String, writer);
                var token = ProtoBuf.ProtoWriter.StartSubItem(tmp, writer);
                Write(tmp, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        {
            var tmp = obj.spotAngleDeg;
            if (tmp != (float)0) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Fixed32, writer);
                ProtoBuf.ProtoWriter.WriteSingle(tmp, writer);
            }
        }
        ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)obj, writer);
    }

    /// <summary>
    /// Fills a Light from fields 1 to 8. Enum field 2 is translated back from the wire numbers 1 to
    /// 5. Fields 3, 6 and 7 recurse into the Color and Pnt3d readers inside a sub-item, passing the
    /// Light's current value so that repeated entries merge.
    /// </summary>
    private static mitatia.Light Read(mitatia.Light obj, ProtoBuf.ProtoReader reader) {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0) {
            switch (num) {
                case 1: {
                    if (obj == null) {
                        obj = new mitatia.Light();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        string tmp = reader.ReadString();
                        if (tmp != null) obj.name = tmp;
                    }
                    break;
                }
                case 2: {
                    if (obj == null) {
                        obj = new mitatia.Light();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        mitatia.LightType tmp;
                        // Reads the raw varint and maps it back case by case, so wire value 3
                        // becomes LT_DIRECTIONAL. The values 0, 6 and any other unlisted number go
                        // to the default branch.
                        int val = reader.ReadInt32();
                        switch (val) {
                            case 1: {
                                tmp = mitatia.LightType.LT_AMBIENT;
                                break;
                            }
                            case 2: {
                                tmp = mitatia.LightType.LT_POINT;
                                break;
                            }
                            case 3: {
                                tmp = mitatia.LightType.LT_DIRECTIONAL;
                                break;
                            }
                            case 4: {
                                tmp = mitatia.LightType.LT_SPOT;
                                break;
                            }
                            case 5: {
                                tmp = mitatia.LightType.LT_AREA;
                                break;
                            }
                            default: {
                                // ThrowEnumException raises for an unmapped number. The assignment
                                // after it only satisfies C#'s definite-assignment rule for tmp.
                                reader.ThrowEnumException(typeof(mitatia.LightType), val);
                                tmp = default(mitatia.LightType);
                                break;
                            }
                        }
                        obj.type = tmp;
                    }
                    break;
                }
                case 3: {
                    if (obj == null) {
                        obj = new mitatia.Light();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        // The current color is passed in, so a second field-3 entry merges into
                        // the Color built from the first instead of replacing it. A first entry
                        // that sets red to 1 and a second that sets blue to 1 give one Color with
                        // both values.
                        mitatia.Color tmp = obj.color;
                        // StartSubItem reads the length prefix and limits the nested Read to that
                        // many bytes. That limit is why the inner ReadFieldHeader returns 0 at the
                        // end of the sub-item instead of reading on into the Light's remaining
                        // fields. EndSubItem then restores the outer limit.
                        var token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        tmp = Read(tmp, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        // Read(Color) never returns null, so this check always passes. The
                        // assignment stores a newly created Color when the Light had none.
                        if (tmp != null) obj.color = tmp;
                    }
                    break;
                }
                case 4: {
                    if (obj == null) {
                        obj = new mitatia.Light();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        float tmp = reader.ReadSingle();
                        obj.intensity = tmp;
                    }
                    break;
                }
                case 5: {
                    if (obj == null) {
                        obj = new mitatia.Light();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        float tmp = reader.ReadSingle();
                        obj.range = tmp;
                    }
                    break;
                }
                case 6: {
                    if (obj == null) {
                        obj = new mitatia.Light();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        // The position and direction fields follow the same merge pattern with
                        // Pnt3d, so x, y and z values can be spread over several entries of one
                        // field and still end up in one point.
                        mitatia.Pnt3d tmp = obj.position;
                        var token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        tmp = Read(tmp, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        if (tmp != null) obj.position = tmp;
                    }
                    break;
                }
                case 7: {
                    if (obj == null) {
                        obj = new mitatia.Light();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        mitatia.Pnt3d tmp = obj.direction;
                        var token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        tmp = Read(tmp, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        if (tmp != null) obj.direction = tmp;
                    }
                    break;
                }
                case 8: {
                    if (obj == null) {
                        obj = new mitatia.Light();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        float tmp = reader.ReadSingle();
                        obj.spotAngleDeg = tmp;
                    }
                    break;
                }
                // Field numbers above 8 are kept as extension data on the Light, so they stay with
                // the object through a later Write.
                default: {
                    if (obj == null) {
                        obj = new mitatia.Light();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    reader.AppendExtensionData((ProtoBuf.IExtensible)obj); /* append all unrecognised to stream */
                    break;
                }
            }
        }

        if (obj == null) {
            obj = new mitatia.Light();
            ProtoBuf.ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }

    /// <summary>
    /// Writes each Light of the list as its own field-1 entry: one header and one length-prefixed
    /// sub-message per item, in list order. A null list and an empty list both write nothing, so
    /// the two look the same on the wire. Elements must be non-null, because Write(Light) calls
    /// GetType on its argument.
    /// </summary>
    private static void Write(mitatia.LightList obj, ProtoBuf.ProtoWriter writer) {
        // validate the type-key
        if (obj.GetType() != typeof(mitatia.LightList)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(mitatia.LightList), obj.GetType());

        // write all data fields to the output
        {
            List<mitatia.Light> tmp = obj.lights;
            if (tmp != null) {
                foreach (mitatia.Light subItem in tmp) {
                    // The header is repeated for every element; three lights give three 0x0A
                    // headers, each followed by its own length and payload.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                    var token = ProtoBuf.ProtoWriter.StartSubItem(subItem, writer);
                    Write(subItem, writer);
                    ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                }
            }
        }
        ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)obj, writer);
    }

    /// <summary>
    /// Reads repeated field 1 as a sequence of Light sub-messages, with all other field numbers
    /// going to extension data. As in every message reader, an empty message still produces a new
    /// LightList.
    /// </summary>
    private static mitatia.LightList Read(mitatia.LightList obj, ProtoBuf.ProtoReader reader) {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0) {
            switch (num) {
                case 1: {
                    if (obj == null) {
                        obj = new mitatia.LightList();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        List<mitatia.Light> tmp = obj.lights;
                        if (tmp == null) tmp = new List<mitatia.Light>();
                        // Remembers the current field number so that TryReadFieldHeader consumes
                        // only the entries that immediately follow with the same number.
                        int fieldNumber = reader.FieldNumber;
                        // Each pass reads one length-delimited Light into a fresh instance,
                        // because Read is given null, and adds it to tmp. TryReadFieldHeader
                        // checks the next header and consumes it only when it is field 1 again, so
                        // three consecutive Light entries are read in one visit to this case. If
                        // another field comes between them, the loop stops and a later field-1
                        // entry enters this case again.
                        do {
                            var token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            mitatia.Light newItem = Read((mitatia.Light)null, reader);
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            tmp.Add(newItem);
                        } while (reader.TryReadFieldHeader(fieldNumber));

                    }
                    break;
                }
                default: {
                    if (obj == null) {
                        obj = new mitatia.LightList();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    reader.AppendExtensionData((ProtoBuf.IExtensible)obj); /* append all unrecognised to stream */
                    break;
                }
            }
        }

        if (obj == null) {
            obj = new mitatia.LightList();
            ProtoBuf.ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }

    /// <summary>
    /// Writes a bare LightType as field 1, a varint, using the same 1-to-5 mapping as inside Light.
    /// There is no type check and no extension data. Serialize reaches this overload for key 5.
    /// </summary>
    private static void Write(mitatia.LightType obj, ProtoBuf.ProtoWriter writer) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        switch (obj) {
            case mitatia.LightType.LT_AMBIENT: {
                ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                break;
            }
            case mitatia.LightType.LT_POINT: {
                ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                break;
            }
            case mitatia.LightType.LT_DIRECTIONAL: {
                ProtoBuf.ProtoWriter.WriteInt32(3, writer);
                break;
            }
            case mitatia.LightType.LT_SPOT: {
                ProtoBuf.ProtoWriter.WriteInt32(4, writer);
                break;
            }
            case mitatia.LightType.LT_AREA: {
                ProtoBuf.ProtoWriter.WriteInt32(5, writer);
                break;
            }
            // Any value outside the five members throws here in the same way as in Write(Light),
            // after the header for field 1 has been written.
            default: {
                ProtoBuf.ProtoWriter.ThrowEnumException(writer, obj);
                break;
            }
        }
    }

    /// <summary>
    /// Decodes one varint at the reader's current position into a LightType, using the inverse of
    /// the writer's mapping. The obj argument is not consulted, and the result depends only on the
    /// wire value: wire 5 returns LT_AREA whatever was passed in.
    /// </summary>
    private static mitatia.LightType Read(mitatia.LightType obj, ProtoBuf.ProtoReader reader) {
        mitatia.LightType tmp;
        int val = reader.ReadInt32();
        switch (val) {
            case 1: {
                tmp = mitatia.LightType.LT_AMBIENT;
                break;
            }
            case 2: {
                tmp = mitatia.LightType.LT_POINT;
                break;
            }
            case 3: {
                tmp = mitatia.LightType.LT_DIRECTIONAL;
                break;
            }
            case 4: {
                tmp = mitatia.LightType.LT_SPOT;
                break;
            }
            case 5: {
                tmp = mitatia.LightType.LT_AREA;
                break;
            }
            default: {
                // An unmapped number such as 0 or 9 throws. The assignment after it only satisfies
                // C#'s definite-assignment rule.
                reader.ThrowEnumException(typeof(mitatia.LightType), val);
                tmp = default(mitatia.LightType);
                break;
            }
        }
        return tmp;
    }

    /// <summary>
    /// Writes a Material as name (1), diffuse (2) and specular (3) Color sub-messages, shininess
    /// (4), baseTexture (5), normalMap (6), a reflectionMap CubeMap sub-message (7) and
    /// reflectionVal (8). References are skipped when null and the two floats when zero. The two
    /// texture paths are also skipped when empty, but name is written even when it is empty.
    /// </summary>
    private static void Write(mitatia.Material obj, ProtoBuf.ProtoWriter writer) {
        // validate the type-key
        if (obj.GetType() != typeof(mitatia.Material)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(mitatia.Material), obj.GetType());

        // write all data fields to the output
        {
            var tmp = obj.name;
            if (tmp != null) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(tmp, writer);
            }
        }
        {
            mitatia.Color tmp = obj.diffuse;
            if (tmp != null) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
                var token = ProtoBuf.ProtoWriter.StartSubItem(tmp, writer);
                Write(tmp, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        {
            mitatia.Color tmp = obj.specular;
            if (tmp != null) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
                var token = ProtoBuf.ProtoWriter.StartSubItem(tmp, writer);
                Write(tmp, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        {
            var tmp = obj.shininess;
            if (tmp != (float)0) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Fixed32, writer);
                ProtoBuf.ProtoWriter.WriteSingle(tmp, writer);
            }
        }
        {
            var tmp = obj.baseTexture;
            // An empty path is left out just like null, so a reader never sees field 5 for it and
            // keeps the receiving object's existing baseTexture. The same rule applies to
            // normalMap in field 6.
            if (tmp != null && tmp != "") {
                ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(tmp, writer);
            }
        }
        {
            var tmp = obj.normalMap;
            if (tmp != null && tmp != "") {
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(tmp, writer);
            }
        }
        {
            // The reflection CubeMap is nested as a length-delimited sub-message, so its own field
            // numbers 1 to 6 do not clash with the Material's fields.
            mitatia.CubeMap tmp = obj.reflectionMap;
            if (tmp != null) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.String, writer);
                var token = ProtoBuf.ProtoWriter.StartSubItem(tmp, writer);
                Write(tmp, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        {
            var tmp = obj.reflectionVal;
            if (tmp != (float)0) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Fixed32, writer);
                ProtoBuf.ProtoWriter.WriteSingle(tmp, writer);
            }
        }
        ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)obj, writer);
    }

    /// <summary>
    /// Merges a Material message into obj, or into a new Material. The three nested fields pass
    /// their current objects into the nested readers, so partial diffuse, specular or reflection
    /// data spread over several entries combine into one object each.
    /// </summary>
    private static mitatia.Material Read(mitatia.Material obj, ProtoBuf.ProtoReader reader) {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0) {
            switch (num) {
                case 1: {
                    if (obj == null) {
                        obj = new mitatia.Material();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        string tmp = reader.ReadString();
                        if (tmp != null) obj.name = tmp;
                    }
                    break;
                }
                case 2: {
                    if (obj == null) {
                        obj = new mitatia.Material();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        // When diffuse is already set, Read fills that same Color instance rather
                        // than a new one, so other holders of that reference see the change.
                        mitatia.Color tmp = obj.diffuse;
                        var token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        tmp = Read(tmp, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        if (tmp != null) obj.diffuse = tmp;
                    }
                    break;
                }
                case 3: {
                    if (obj == null) {
                        obj = new mitatia.Material();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        mitatia.Color tmp = obj.specular;
                        var token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        tmp = Read(tmp, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        if (tmp != null) obj.specular = tmp;
                    }
                    break;
                }
                case 4: {
                    if (obj == null) {
                        obj = new mitatia.Material();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        float tmp = reader.ReadSingle();
                        obj.shininess = tmp;
                    }
                    break;
                }
                case 5: {
                    if (obj == null) {
                        obj = new mitatia.Material();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        // A zero-length field 5 would store whatever ReadString returns for no
                        // bytes. The writer in this class never emits such an entry, because it
                        // skips empty paths.
                        string tmp = reader.ReadString();
                        if (tmp != null) obj.baseTexture = tmp;
                    }
                    break;
                }
                case 6: {
                    if (obj == null) {
                        obj = new mitatia.Material();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        string tmp = reader.ReadString();
                        if (tmp != null) obj.normalMap = tmp;
                    }
                    break;
                }
                case 7: {
                    if (obj == null) {
                        obj = new mitatia.Material();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        mitatia.CubeMap tmp = obj.reflectionMap;
                        var token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        tmp = Read(tmp, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        if (tmp != null) obj.reflectionMap = tmp;
                    }
                    break;
                }
                case 8: {
                    if (obj == null) {
                        obj = new mitatia.Material();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        float tmp = reader.ReadSingle();
                        obj.reflectionVal = tmp;
                    }
                    break;
                }
                // Field numbers above 8 are kept as extension data and written again by
                // Write(Material).
                default: {
                    if (obj == null) {
                        obj = new mitatia.Material();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    reader.AppendExtensionData((ProtoBuf.IExtensible)obj); /* append all unrecognised to stream */
                    break;
                }
            }
        }

        if (obj == null) {
            obj = new mitatia.Material();
            ProtoBuf.ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }

    /// <summary>
    /// Writes each Material as a separate field-1 sub-message in list order. As with the other
    /// lists, null and empty lists both write nothing. Elements must be non-null, because
    /// Write(Material) calls GetType on each one.
    /// </summary>
    private static void Write(mitatia.MaterialList obj, ProtoBuf.ProtoWriter writer) {
        // validate the type-key
        if (obj.GetType() != typeof(mitatia.MaterialList)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(mitatia.MaterialList), obj.GetType());

        // write all data fields to the output
        {
            List<mitatia.Material> tmp = obj.materials;
            if (tmp != null) {
                foreach (mitatia.Material subItem in tmp) {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                    var token = ProtoBuf.ProtoWriter.StartSubItem(subItem, writer);
                    Write(subItem, writer);
                    ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                }
            }
        }
        ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)obj, writer);
    }

    /// <summary>
    /// Reads repeated Material sub-messages from field 1 and keeps all other fields as extension
    /// data. An empty message still yields a new MaterialList.
    /// </summary>
    private static mitatia.MaterialList Read(mitatia.MaterialList obj, ProtoBuf.ProtoReader reader) {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0) {
            switch (num) {
                case 1: {
                    if (obj == null) {
                        obj = new mitatia.MaterialList();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        List<mitatia.Material> tmp = obj.materials;
                        if (tmp == null) tmp = new List<mitatia.Material>();
                        // The do/while below reads a run of consecutive field-1 entries in one
                        // pass. Each entry is decoded by Read(Material) into a fresh object,
                        // because null is passed in.
                        int fieldNumber = reader.FieldNumber;
                        do {
                            var token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            mitatia.Material newItem = Read((mitatia.Material)null, reader);
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            tmp.Add(newItem);
                        } while (reader.TryReadFieldHeader(fieldNumber));

                    }
                    break;
                }
                default: {
                    if (obj == null) {
                        obj = new mitatia.MaterialList();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    reader.AppendExtensionData((ProtoBuf.IExtensible)obj); /* append all unrecognised to stream */
                    break;
                }
            }
        }

        if (obj == null) {
            obj = new mitatia.MaterialList();
            ProtoBuf.ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }

    /// <summary>
    /// Writes mat unpacked: every float becomes its own field-1 entry with a 0x0D header byte, so a
    /// 16-element list takes 16 × 5 = 80 bytes. The writer does not fix the element count. A list
    /// of 9 floats writes 9 entries, and a null list writes nothing.
    /// </summary>
    private static void Write(mitatia.Matrix obj, ProtoBuf.ProtoWriter writer) {
        // validate the type-key
        if (obj.GetType() != typeof(mitatia.Matrix)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(mitatia.Matrix), obj.GetType());

        // write all data fields to the output
        {
            List<float> tmp = obj.mat;
            if (tmp != null) {
                foreach (float subItem in tmp) {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Fixed32, writer);
                    ProtoBuf.ProtoWriter.WriteSingle(subItem, writer);
                }
            }
        }
        ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)obj, writer);
    }

    private static mitatia.Matrix Read(mitatia.Matrix obj, ProtoBuf.ProtoReader reader) {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0) {
            switch (num) {
                case 1: {
                    if (obj == null) {
                        obj = new mitatia.Matrix();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        List<float> tmp = obj.mat;
                        if (tmp == null) tmp = new List<float>();
                        // Accepts both encodings of a repeated float. The packed form has wire
                        // type String: one length prefix followed by raw 4-byte floats with no
                        // per-element headers. The unpacked form, which Write(Matrix) produces,
                        // has one Fixed32 header per element.
                        if (reader.WireType == ProtoBuf.WireType.String) {
                            // HasSubValue keeps returning true while bytes remain inside the
                            // packed block, so a 64-byte block yields 16 floats. EndSubItem then
                            // returns the reader to the enclosing message.
                            var tmpToken = ProtoBuf.ProtoReader.StartSubItem(reader);
                            while (ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Fixed32, reader)) tmp.Add(reader.ReadSingle());
                            ProtoBuf.ProtoReader.EndSubItem(tmpToken, reader);
                        } else {
                            // In the unpacked case the first value's header has already been read.
                            // ReadSingle takes its bytes, and TryReadFieldHeader pulls in each
                            // following field-1 entry until a different field or the end of the
                            // message.
                            int fieldNumber = reader.FieldNumber;
                            do {
                                tmp.Add(reader.ReadSingle());
                            } while (reader.TryReadFieldHeader(fieldNumber));
                        }

                    }
                    break;
                }
                default: {
                    if (obj == null) {
                        obj = new mitatia.Matrix();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    reader.AppendExtensionData((ProtoBuf.IExtensible)obj); /* append all unrecognised to stream */
                    break;
                }
            }
        }

        if (obj == null) {
            obj = new mitatia.Matrix();
            ProtoBuf.ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }

    /// <summary>
    /// Writes x and y as Fixed32 fields 1 and 2, always, even when they are zero, so each Pnt2d is
    /// exactly 10 bytes before any enclosing length prefix. Unlike Info or Light, Pnt2d has no
    /// skipping of default values.
    /// </summary>
    private static void Write(mitatia.Pnt2d obj, ProtoBuf.ProtoWriter writer) {
        // validate the type-key
        if (obj.GetType() != typeof(mitatia.Pnt2d)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(mitatia.Pnt2d), obj.GetType());

        // write all data fields to the output
        {
            var tmp = obj.x;
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmp, writer);
        }
        {
            var tmp = obj.y;
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmp, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)obj, writer);
    }

    /// <summary>
    /// Reads x and y in either order. A missing coordinate keeps the target's value, which for the
    /// fresh objects that list readers pass in is whatever a new Pnt2d starts with.
    /// </summary>
    private static mitatia.Pnt2d Read(mitatia.Pnt2d obj, ProtoBuf.ProtoReader reader) {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0) {
            switch (num) {
                case 1: {
                    if (obj == null) {
                        obj = new mitatia.Pnt2d();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        float tmp = reader.ReadSingle();
                        obj.x = tmp;
                    }
                    break;
                }
                case 2: {
                    if (obj == null) {
                        obj = new mitatia.Pnt2d();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        float tmp = reader.ReadSingle();
                        obj.y = tmp;
                    }
                    break;
                }
                default: {
                    if (obj == null) {
                        obj = new mitatia.Pnt2d();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    reader.AppendExtensionData((ProtoBuf.IExtensible)obj); /* append all unrecognised to stream */
                    break;
                }
            }
        }

        if (obj == null) {
            obj = new mitatia.Pnt2d();
            ProtoBuf.ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }

    /// <summary>
    /// Writes x, y and z as Fixed32 fields 1 to 3, always, for 15 bytes. Inside a list, each point
    /// adds a header byte and a one-byte length prefix, so it costs 17 bytes: a submesh with 1000
    /// points spends 17000 bytes on field 2.
    /// </summary>
    private static void Write(mitatia.Pnt3d obj, ProtoBuf.ProtoWriter writer) {
        // validate the type-key
        if (obj.GetType() != typeof(mitatia.Pnt3d)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(mitatia.Pnt3d), obj.GetType());

        // write all data fields to the output
        {
            var tmp = obj.x;
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmp, writer);
        }
        {
            var tmp = obj.y;
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmp, writer);
        }
        {
            var tmp = obj.z;
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Fixed32, writer);
            ProtoBuf.ProtoWriter.WriteSingle(tmp, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)obj, writer);
    }

    /// <summary>
    /// Reads x, y and z into obj or a new Pnt3d. Light and View pass existing points in, so
    /// repeated entries merge. The TriSubMesh lists pass null, so each entry gets its own point.
    /// </summary>
    private static mitatia.Pnt3d Read(mitatia.Pnt3d obj, ProtoBuf.ProtoReader reader) {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0) {
            switch (num) {
                case 1: {
                    if (obj == null) {
                        obj = new mitatia.Pnt3d();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        float tmp = reader.ReadSingle();
                        obj.x = tmp;
                    }
                    break;
                }
                case 2: {
                    if (obj == null) {
                        obj = new mitatia.Pnt3d();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        float tmp = reader.ReadSingle();
                        obj.y = tmp;
                    }
                    break;
                }
                case 3: {
                    if (obj == null) {
                        obj = new mitatia.Pnt3d();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        float tmp = reader.ReadSingle();
                        obj.z = tmp;
                    }
                    break;
                }
                // Fields above 3 are kept as extension data on the point, so they survive a round
                // trip.
                default: {
                    if (obj == null) {
                        obj = new mitatia.Pnt3d();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    reader.AppendExtensionData((ProtoBuf.IExtensible)obj); /* append all unrecognised to stream */
                    break;
                }
            }
        }

        if (obj == null) {
            obj = new mitatia.Pnt3d();
            ProtoBuf.ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }

    /// <summary>
    /// Writes the three TriFaceIndex members points, normals and texels as sub-messages in fields 1
    /// to 3, leaving out any that are null. A face with only points set writes a single sub-message
    /// of 8 bytes: header, length and the 6-byte index triple.
    /// </summary>
    private static void Write(mitatia.TriFace obj, ProtoBuf.ProtoWriter writer) {
        // validate the type-key
        if (obj.GetType() != typeof(mitatia.TriFace)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(mitatia.TriFace), obj.GetType());

        // write all data fields to the output
        {
            // Each index triple is nested as a length-delimited block, so the fields v0 to v2 of
            // points, normals and texels stay separate despite sharing field numbers 1 to 3.
            mitatia.TriFaceIndex tmp = obj.points;
            if (tmp != null) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                var token = ProtoBuf.ProtoWriter.StartSubItem(tmp, writer);
                Write(tmp, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        {
            mitatia.TriFaceIndex tmp = obj.normals;
            if (tmp != null) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
                var token = ProtoBuf.ProtoWriter.StartSubItem(tmp, writer);
                Write(tmp, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        {
            mitatia.TriFaceIndex tmp = obj.texels;
            if (tmp != null) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
                var token = ProtoBuf.ProtoWriter.StartSubItem(tmp, writer);
                Write(tmp, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)obj, writer);
    }

    /// <summary>
    /// Reads a TriFace, merging each field into the TriFaceIndex it already holds, if any, so a
    /// face with partial index entries repeated across the stream ends with combined values.
    /// </summary>
    private static mitatia.TriFace Read(mitatia.TriFace obj, ProtoBuf.ProtoReader reader) {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0) {
            switch (num) {
                case 1: {
                    if (obj == null) {
                        obj = new mitatia.TriFace();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        mitatia.TriFaceIndex tmp = obj.points;
                        var token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        tmp = Read(tmp, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        if (tmp != null) obj.points = tmp;
                    }
                    break;
                }
                case 2: {
                    if (obj == null) {
                        obj = new mitatia.TriFace();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        mitatia.TriFaceIndex tmp = obj.normals;
                        var token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        tmp = Read(tmp, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        if (tmp != null) obj.normals = tmp;
                    }
                    break;
                }
                case 3: {
                    if (obj == null) {
                        obj = new mitatia.TriFace();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        mitatia.TriFaceIndex tmp = obj.texels;
                        var token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        tmp = Read(tmp, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        if (tmp != null) obj.texels = tmp;
                    }
                    break;
                }
                default: {
                    if (obj == null) {
                        obj = new mitatia.TriFace();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    reader.AppendExtensionData((ProtoBuf.IExtensible)obj); /* append all unrecognised to stream */
                    break;
                }
            }
        }

        if (obj == null) {
            obj = new mitatia.TriFace();
            ProtoBuf.ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }

    /// <summary>
    /// Writes v0, v1 and v2 as varint fields 1 to 3, all three always. Small indices are cheap: v0
    /// = 5 encodes as 0x08 0x05, while 200 needs two value bytes, 0xC8 0x01. A negative index is
    /// sign-extended to ten value bytes.
    /// </summary>
    private static void Write(mitatia.TriFaceIndex obj, ProtoBuf.ProtoWriter writer) {
        // validate the type-key
        if (obj.GetType() != typeof(mitatia.TriFaceIndex)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(mitatia.TriFaceIndex), obj.GetType());

        // write all data fields to the output
        {
            var tmp = obj.v0;
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmp, writer);
        }
        {
            var tmp = obj.v1;
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmp, writer);
        }
        {
            var tmp = obj.v2;
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteInt32(tmp, writer);
        }
        ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)obj, writer);
    }

    /// <summary>
    /// Reads the three indices with ReadInt32. They are not checked against the lengths of any
    /// point, normal or texel list, so range checks are left to the code that uses them.
    /// </summary>
    private static mitatia.TriFaceIndex Read(mitatia.TriFaceIndex obj, ProtoBuf.ProtoReader reader) {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0) {
            switch (num) {
                case 1: {
                    if (obj == null) {
                        obj = new mitatia.TriFaceIndex();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        int tmp = reader.ReadInt32();
                        obj.v0 = tmp;
                    }
                    break;
                }
                case 2: {
                    if (obj == null) {
                        obj = new mitatia.TriFaceIndex();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        int tmp = reader.ReadInt32();
                        obj.v1 = tmp;
                    }
                    break;
                }
                case 3: {
                    if (obj == null) {
                        obj = new mitatia.TriFaceIndex();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        int tmp = reader.ReadInt32();
                        obj.v2 = tmp;
                    }
                    break;
                }
                default: {
                    if (obj == null) {
                        obj = new mitatia.TriFaceIndex();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    reader.AppendExtensionData((ProtoBuf.IExtensible)obj); /* append all unrecognised to stream */
                    break;
                }
            }
        }

        if (obj == null) {
            obj = new mitatia.TriFaceIndex();
            ProtoBuf.ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }

    /// <summary>
    /// Writes a TriMesh as its name (1), each TriSubMesh as a repeated sub-message in field 2, and
    /// addflipped (3) only when it is true. Submesh elements must be non-null, because
    /// Write(TriSubMesh) calls GetType on each one.
    /// </summary>
    private static void Write(mitatia.TriMesh obj, ProtoBuf.ProtoWriter writer) {
        // validate the type-key
        if (obj.GetType() != typeof(mitatia.TriMesh)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(mitatia.TriMesh), obj.GetType());

        // write all data fields to the output
        {
            var tmp = obj.name;
            if (tmp != null) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(tmp, writer);
            }
        }
        {
            List<mitatia.TriSubMesh> tmp = obj.submeshes;
            if (tmp != null) {
                foreach (mitatia.TriSubMesh subItem in tmp) {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
                    var token = ProtoBuf.ProtoWriter.StartSubItem(subItem, writer);
                    Write(subItem, writer);
                    ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                }
            }
        }
        {
            var tmp = obj.addflipped;
            // Because false is skipped and WriteBoolean writes 1 for true, field 3 appears on the
            // wire only as 0x18 0x01. A reader that sees no field 3 leaves the target's addflipped
            // as it was.
            if (tmp != false) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteBoolean(tmp, writer);
            }
        }
        ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)obj, writer);
    }

    /// <summary>
    /// Reads name, the repeated submeshes and the flag. Each submesh entry is decoded into a fresh
    /// TriSubMesh through Read(TriSubMesh), and consecutive field-2 entries are taken in one pass
    /// of the do/while loop.
    /// </summary>
    private static mitatia.TriMesh Read(mitatia.TriMesh obj, ProtoBuf.ProtoReader reader) {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0) {
            switch (num) {
                case 1: {
                    if (obj == null) {
                        obj = new mitatia.TriMesh();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        string tmp = reader.ReadString();
                        if (tmp != null) obj.name = tmp;
                    }
                    break;
                }
                case 2: {
                    if (obj == null) {
                        obj = new mitatia.TriMesh();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        List<mitatia.TriSubMesh> tmp = obj.submeshes;
                        if (tmp == null) tmp = new List<mitatia.TriSubMesh>();
                        int fieldNumber = reader.FieldNumber;
                        do {
                            var token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            mitatia.TriSubMesh newItem = Read((mitatia.TriSubMesh)null, reader);
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            tmp.Add(newItem);
                        } while (reader.TryReadFieldHeader(fieldNumber));

                    }
                    break;
                }
                case 3: {
                    if (obj == null) {
                        obj = new mitatia.TriMesh();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        // ReadBoolean treats any non-zero varint as true, so a stream carrying 2
                        // in field 3 also sets addflipped.
                        bool tmp = reader.ReadBoolean();
                        obj.addflipped = tmp;
                    }
                    break;
                }
                default: {
                    if (obj == null) {
                        obj = new mitatia.TriMesh();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    reader.AppendExtensionData((ProtoBuf.IExtensible)obj); /* append all unrecognised to stream */
                    break;
                }
            }
        }

        if (obj == null) {
            obj = new mitatia.TriMesh();
            ProtoBuf.ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }

    /// <summary>
    /// Writes a TriSubMesh as its material name (1) and then four repeated sub-message lists:
    /// points (2), normals (3), texels (4) and faces (5). Each list is written as a run of
    /// consecutive entries with the same field number, which is the shape the reader's do/while
    /// loops take in one pass. Null lists write nothing, and elements must be non-null.
    /// </summary>
    private static void Write(mitatia.TriSubMesh obj, ProtoBuf.ProtoWriter writer) {
        // validate the type-key
        if (obj.GetType() != typeof(mitatia.TriSubMesh)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(mitatia.TriSubMesh), obj.GetType());

        // write all data fields to the output
        {
            var tmp = obj.material;
            if (tmp != null) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(tmp, writer);
            }
        }
        {
            List<mitatia.Pnt3d> tmp = obj.points;
            if (tmp != null) {
                // Points and normals share the Pnt3d layout but use different field numbers. Field
                // 2 carries points and field 3 carries normals, so they are told apart by number
                // alone.
                foreach (mitatia.Pnt3d subItem in tmp) {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
                    var token = ProtoBuf.ProtoWriter.StartSubItem(subItem, writer);
                    Write(subItem, writer);
                    ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                }
            }
        }
        {
            List<mitatia.Pnt3d> tmp = obj.normals;
            if (tmp != null) {
                foreach (mitatia.Pnt3d subItem in tmp) {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
                    var token = ProtoBuf.ProtoWriter.StartSubItem(subItem, writer);
                    Write(subItem, writer);
                    ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                }
            }
        }
        {
            List<mitatia.Pnt2d> tmp = obj.texels;
            if (tmp != null) {
                foreach (mitatia.Pnt2d subItem in tmp) {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.String, writer);
                    var token = ProtoBuf.ProtoWriter.StartSubItem(subItem, writer);
                    Write(subItem, writer);
                    ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                }
            }
        }
        {
            List<mitatia.TriFace> tmp = obj.faces;
            if (tmp != null) {
                foreach (mitatia.TriFace subItem in tmp) {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
                    var token = ProtoBuf.ProtoWriter.StartSubItem(subItem, writer);
                    Write(subItem, writer);
                    ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                }
            }
        }
        ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)obj, writer);
    }

    /// <summary>
    /// Reads a TriSubMesh. Each list field creates one new element per entry, because null is
    /// passed to the element reader. Entries of one field that are split by other fields are
    /// handled by entering the matching case again.
    /// </summary>
    private static mitatia.TriSubMesh Read(mitatia.TriSubMesh obj, ProtoBuf.ProtoReader reader) {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0) {
            switch (num) {
                case 1: {
                    if (obj == null) {
                        obj = new mitatia.TriSubMesh();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        string tmp = reader.ReadString();
                        if (tmp != null) obj.material = tmp;
                    }
                    break;
                }
                case 2: {
                    if (obj == null) {
                        obj = new mitatia.TriSubMesh();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        List<mitatia.Pnt3d> tmp = obj.points;
                        if (tmp == null) tmp = new List<mitatia.Pnt3d>();
                        int fieldNumber = reader.FieldNumber;
                        do {
                            var token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            mitatia.Pnt3d newItem = Read((mitatia.Pnt3d)null, reader);
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            tmp.Add(newItem);
                        } while (reader.TryReadFieldHeader(fieldNumber));

                    }
                    break;
                }
                case 3: {
                    if (obj == null) {
                        obj = new mitatia.TriSubMesh();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        List<mitatia.Pnt3d> tmp = obj.normals;
                        if (tmp == null) tmp = new List<mitatia.Pnt3d>();
                        int fieldNumber = reader.FieldNumber;
                        do {
                            var token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            mitatia.Pnt3d newItem = Read((mitatia.Pnt3d)null, reader);
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            tmp.Add(newItem);
                        } while (reader.TryReadFieldHeader(fieldNumber));

                    }
                    break;
                }
                case 4: {
                    if (obj == null) {
                        obj = new mitatia.TriSubMesh();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        List<mitatia.Pnt2d> tmp = obj.texels;
                        if (tmp == null) tmp = new List<mitatia.Pnt2d>();
                        int fieldNumber = reader.FieldNumber;
                        do {
                            var token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            mitatia.Pnt2d newItem = Read((mitatia.Pnt2d)null, reader);
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            tmp.Add(newItem);
                        } while (reader.TryReadFieldHeader(fieldNumber));

                    }
                    break;
                }
                case 5: {
                    if (obj == null) {
                        obj = new mitatia.TriSubMesh();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        // Faces are read as nested TriFace sub-messages, each containing up to
                        // three nested TriFaceIndex blocks, so one entry here opens sub-items two
                        // levels deep.
                        List<mitatia.TriFace> tmp = obj.faces;
                        if (tmp == null) tmp = new List<mitatia.TriFace>();
                        int fieldNumber = reader.FieldNumber;
                        do {
                            var token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            mitatia.TriFace newItem = Read((mitatia.TriFace)null, reader);
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            tmp.Add(newItem);
                        } while (reader.TryReadFieldHeader(fieldNumber));

                    }
                    break;
                }
                default: {
                    if (obj == null) {
                        obj = new mitatia.TriSubMesh();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    reader.AppendExtensionData((ProtoBuf.IExtensible)obj); /* append all unrecognised to stream */
                    break;
                }
            }
        }

        if (obj == null) {
            obj = new mitatia.TriSubMesh();
            ProtoBuf.ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }

    /// <summary>
    /// Writes a View as name (1), eye (2) and target (3) Pnt3d sub-messages, and fovDeg (4) only
    /// when it is non-zero. A View with only a name writes just that string field and any extension
    /// data.
    /// </summary>
    private static void Write(mitatia.View obj, ProtoBuf.ProtoWriter writer) {
        // validate the type-key
        if (obj.GetType() != typeof(mitatia.View)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(mitatia.View), obj.GetType());

        // write all data fields to the output
        {
            var tmp = obj.name;
            if (tmp != null) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                ProtoBuf.ProtoWriter.WriteString(tmp, writer);
            }
        }
        {
            mitatia.Pnt3d tmp = obj.eye;
            if (tmp != null) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
                var token = ProtoBuf.ProtoWriter.StartSubItem(tmp, writer);
                Write(tmp, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        {
            mitatia.Pnt3d tmp = obj.target;
            if (tmp != null) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
                var token = ProtoBuf.ProtoWriter.StartSubItem(tmp, writer);
                Write(tmp, writer);
                ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        {
            var tmp = obj.fovDeg;
            if (tmp != (float)0) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Fixed32, writer);
                ProtoBuf.ProtoWriter.WriteSingle(tmp, writer);
            }
        }
        ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)obj, writer);
    }

    /// <summary>
    /// Reads a View, passing the current eye and target into Read(Pnt3d) so that repeated entries
    /// merge. A missing fovDeg keeps the target's existing value.
    /// </summary>
    private static mitatia.View Read(mitatia.View obj, ProtoBuf.ProtoReader reader) {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0) {
            switch (num) {
                case 1: {
                    if (obj == null) {
                        obj = new mitatia.View();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        string tmp = reader.ReadString();
                        if (tmp != null) obj.name = tmp;
                    }
                    break;
                }
                case 2: {
                    if (obj == null) {
                        obj = new mitatia.View();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        mitatia.Pnt3d tmp = obj.eye;
                        var token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        tmp = Read(tmp, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        if (tmp != null) obj.eye = tmp;
                    }
                    break;
                }
                case 3: {
                    if (obj == null) {
                        obj = new mitatia.View();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        mitatia.Pnt3d tmp = obj.target;
                        var token = ProtoBuf.ProtoReader.StartSubItem(reader);
                        tmp = Read(tmp, reader);
                        ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        if (tmp != null) obj.target = tmp;
                    }
                    break;
                }
                case 4: {
                    if (obj == null) {
                        obj = new mitatia.View();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        float tmp = reader.ReadSingle();
                        obj.fovDeg = tmp;
                    }
                    break;
                }
                default: {
                    if (obj == null) {
                        obj = new mitatia.View();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    reader.AppendExtensionData((ProtoBuf.IExtensible)obj); /* append all unrecognised to stream */
                    break;
                }
            }
        }

        if (obj == null) {
            obj = new mitatia.View();
            ProtoBuf.ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }

    /// <summary>
    /// Writes each View as a separate field-1 sub-message in list order. Elements must be non-null,
    /// because Write(View) calls GetType on each one.
    /// </summary>
    private static void Write(mitatia.ViewList obj, ProtoBuf.ProtoWriter writer) {
        // validate the type-key
        if (obj.GetType() != typeof(mitatia.ViewList)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(mitatia.ViewList), obj.GetType());

        // write all data fields to the output
        {
            List<mitatia.View> tmp = obj.views;
            if (tmp != null) {
                foreach (mitatia.View subItem in tmp) {
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
                    var token = ProtoBuf.ProtoWriter.StartSubItem(subItem, writer);
                    Write(subItem, writer);
                    ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                }
            }
        }
        ProtoBuf.ProtoWriter.AppendExtensionData((ProtoBuf.IExtensible)obj, writer);
    }

    /// <summary>
    /// Reads repeated View sub-messages from field 1 into fresh View objects, taking consecutive
    /// entries in one pass, and keeps all other fields as extension data. An empty message still
    /// yields a new ViewList.
    /// </summary>
    private static mitatia.ViewList Read(mitatia.ViewList obj, ProtoBuf.ProtoReader reader) {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0) {
            switch (num) {
                case 1: {
                    if (obj == null) {
                        obj = new mitatia.ViewList();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    {
                        List<mitatia.View> tmp = obj.views;
                        if (tmp == null) tmp = new List<mitatia.View>();
                        int fieldNumber = reader.FieldNumber;
                        do {
                            var token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            mitatia.View newItem = Read((mitatia.View)null, reader);
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            tmp.Add(newItem);
                        } while (reader.TryReadFieldHeader(fieldNumber));

                    }
                    break;
                }
                default: {
                    if (obj == null) {
                        obj = new mitatia.ViewList();
                        ProtoBuf.ProtoReader.NoteObject(obj, reader);
                    }
                    reader.AppendExtensionData((ProtoBuf.IExtensible)obj); /* append all unrecognised to stream */
                    break;
                }
            }
        }

        if (obj == null) {
            obj = new mitatia.ViewList();
            ProtoBuf.ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }


    /// <summary>
    /// Dispatches on the key from GetKeyImpl and casts value to the type at that index of
    /// knownTypes. A value of the wrong type throws InvalidCastException at the cast. Case 5
    /// unboxes a LightType, and a null value there throws NullReferenceException. An unmatched key
    /// such as -1 falls to the default branch and writes nothing, without raising an error.
    /// </summary>
    protected override void Serialize(int key, object value, ProtoBuf.ProtoWriter dest) {
        switch (key) {
            case 0: {
                // Top-level values are not null-checked here. A null Color reaches Write(Color),
                // where the GetType call throws.
                VelriMexObjsSerializer.Write((mitatia.Color)value, dest);
                break;
            }
            case 1: {
                VelriMexObjsSerializer.Write((mitatia.CubeMap)value, dest);
                break;
            }
            case 2: {
                VelriMexObjsSerializer.Write((mitatia.Info)value, dest);
                break;
            }
            case 3: {
                VelriMexObjsSerializer.Write((mitatia.Light)value, dest);
                break;
            }
            case 4: {
                VelriMexObjsSerializer.Write((mitatia.LightList)value, dest);
                break;
            }
            case 5: {
                VelriMexObjsSerializer.Write((mitatia.LightType)value, dest);
                break;
            }
            case 6: {
                VelriMexObjsSerializer.Write((mitatia.Material)value, dest);
                break;
            }
            case 7: {
                VelriMexObjsSerializer.Write((mitatia.MaterialList)value, dest);
                break;
            }
            case 8: {
                VelriMexObjsSerializer.Write((mitatia.Matrix)value, dest);
                break;
            }
            case 9: {
                VelriMexObjsSerializer.Write((mitatia.Pnt2d)value, dest);
                break;
            }
            case 10: {
                VelriMexObjsSerializer.Write((mitatia.Pnt3d)value, dest);
                break;
            }
            case 11: {
                VelriMexObjsSerializer.Write((mitatia.TriFace)value, dest);
                break;
            }
            case 12: {
                VelriMexObjsSerializer.Write((mitatia.TriFaceIndex)value, dest);
                break;
            }
            case 13: {
                VelriMexObjsSerializer.Write((mitatia.TriMesh)value, dest);
                break;
            }
            case 14: {
                VelriMexObjsSerializer.Write((mitatia.TriSubMesh)value, dest);
                break;
            }
            case 15: {
                VelriMexObjsSerializer.Write((mitatia.View)value, dest);
                break;
            }
            case 16: {
                VelriMexObjsSerializer.Write((mitatia.ViewList)value, dest);
                break;
            }
            default: {
                break;
            }
        }
    }
    /// <summary>
    /// value is an existing instance to merge into, or null. Each case returns the result of the
    /// typed Read, which is never null for the message types. The default branch returns null for
    /// an unmatched key, so a caller cannot tell a failed lookup apart from a null value without
    /// checking the key.
    /// </summary>
    protected override object Deserialize(int key, object value, ProtoBuf.ProtoReader source) {
        switch (key) {
            case 0: {
                return VelriMexObjsSerializer.Read((mitatia.Color)value, source);
            }
            case 1: {
                return VelriMexObjsSerializer.Read((mitatia.CubeMap)value, source);
            }
            case 2: {
                return VelriMexObjsSerializer.Read((mitatia.Info)value, source);
            }
            case 3: {
                return VelriMexObjsSerializer.Read((mitatia.Light)value, source);
            }
            case 4: {
                return VelriMexObjsSerializer.Read((mitatia.LightList)value, source);
            }
            case 5: {
                // LightType goes through ReadLightType because casting a null object to an enum
                // would throw NullReferenceException. The other cases cast to reference types,
                // where null passes through and tells Read to create a new object.
                return VelriMexObjsSerializer.ReadLightType(value, source);
            }
            case 6: {
                return VelriMexObjsSerializer.Read((mitatia.Material)value, source);
            }
            case 7: {
                return VelriMexObjsSerializer.Read((mitatia.MaterialList)value, source);
            }
            case 8: {
                return VelriMexObjsSerializer.Read((mitatia.Matrix)value, source);
            }
            case 9: {
                return VelriMexObjsSerializer.Read((mitatia.Pnt2d)value, source);
            }
            case 10: {
                return VelriMexObjsSerializer.Read((mitatia.Pnt3d)value, source);
            }
            case 11: {
                return VelriMexObjsSerializer.Read((mitatia.TriFace)value, source);
            }
            case 12: {
                return VelriMexObjsSerializer.Read((mitatia.TriFaceIndex)value, source);
            }
            case 13: {
                return VelriMexObjsSerializer.Read((mitatia.TriMesh)value, source);
            }
            case 14: {
                return VelriMexObjsSerializer.Read((mitatia.TriSubMesh)value, source);
            }
            case 15: {
                return VelriMexObjsSerializer.Read((mitatia.View)value, source);
            }
            case 16: {
                return VelriMexObjsSerializer.Read((mitatia.ViewList)value, source);
            }
            default: {
                return null;
            }
        }
    }

    /// <summary>
    /// Unboxes value when one was supplied and otherwise uses default(LightType). Either way
    /// Read(LightType) ignores that argument and returns the value decoded from the stream, boxed
    /// back to object for Deserialize.
    /// </summary>
    internal static object ReadLightType(object value, ProtoBuf.ProtoReader source) {
        return value != null ? VelriMexObjsSerializer.Read((mitatia.LightType)value, source) : VelriMexObjsSerializer.Read(default(mitatia.LightType), source);
    }
}
