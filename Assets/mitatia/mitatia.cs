/*
 * Declares the protobuf-net message contracts for a 3D scene: points and matrices, triangle meshes
 * split into submeshes, materials with colors and cube maps, lights, camera views, and a summary
 * record. The types nest. A TriMesh holds TriSubMesh entries, each with point, normal and texel
 * lists and TriFace entries built from TriFaceIndex triples. Material refers to Color and CubeMap,
 * Light to Color, Pnt3d and LightType, and View to Pnt3d. There is no behaviour beyond field
 * storage: the ProtoBuf library reads the attributes (tag numbers, required flags, default values,
 * wire formats) to serialize and deserialize these objects, and each class keeps unrecognized
 * fields through IExtensible.
 */
#pragma warning disable 1591, 0612
#region Designer generated code

using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;
namespace mitatia {
  
  #region Messages
  /// <summary>
  /// Both coordinates are required and FixedSize, so each is written as a one-byte tag plus 4
  /// bytes, even when zero: a Pnt2d body is always 10 bytes, and 12 bytes as a list element once
  /// its own tag and length prefix are added.
  /// </summary>
  [global::System.Serializable, pb::ProtoContract(Name=@"Pnt2d")]
  public class Pnt2d : pb::IExtensible {
    public Pnt2d() {}
    
    private float _x;
    /// <summary>
    /// The tag number, not the property or Name text, identifies a member on the wire, so renaming
    /// a property keeps old data readable while changing or reusing a number breaks it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"x", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float x {
      get { return _x; }
      set { _x = value; }
    }
    private float _y;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"y", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float y {
      get { return _y; }
      set { _y = value; }
    }
    /// <summary>
    /// Holds fields whose tag numbers this class does not declare; Extensible.GetExtensionObject
    /// creates it lazily only when createIfMissing is true, so extra fields read from a wider
    /// schema can be carried through a later write.
    /// </summary>
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Same layout as Pnt2d with a third required float, so each body is 3 × (1 tag byte + 4 bytes) =
  /// 15 bytes regardless of the values.
  /// </summary>
  [global::System.Serializable, pb::ProtoContract(Name=@"Pnt3d")]
  public class Pnt3d : pb::IExtensible {
    public Pnt3d() {}
    
    private float _x;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"x", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float x {
      get { return _x; }
      set { _x = value; }
    }
    private float _y;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"y", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float y {
      get { return _y; }
      set { _y = value; }
    }
    private float _z;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"z", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float z {
      get { return _z; }
      set { _z = value; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Holds a flat float list with no fixed length; nothing in this class checks how many values it
  /// contains.
  /// </summary>
  [global::System.Serializable, pb::ProtoContract(Name=@"Matrix")]
  public class Matrix : pb::IExtensible {
    public Matrix() {}
    
    /// <summary>
    /// The list is created once and exposed read-only, so deserialization adds to it rather than
    /// replacing it; merging data into an instance that already holds values appends after them.
    /// Packed means all values go in one length-delimited entry: 16 values give one tag, a length
    /// of 64, then 64 bytes.
    /// </summary>
    private readonly scg::List<float> _mat = new scg::List<float>();
    [global::ProtoBuf.ProtoMember(1, Name=@"mat", DataFormat = global::ProtoBuf.DataFormat.FixedSize, Options = pb::MemberSerializationOptions.Packed)]
    public scg::List<float> mat {
      get { return _mat; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Three required ints written as plain varints because of TwosComplement: 5 takes 1 byte, 300
  /// takes 2, and any negative value takes 10, since no zigzag encoding is applied.
  /// </summary>
  [global::System.Serializable, pb::ProtoContract(Name=@"TriFaceIndex")]
  public class TriFaceIndex : pb::IExtensible {
    public TriFaceIndex() {}
    
    private int _v0;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"v0", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int v0 {
      get { return _v0; }
      set { _v0 = value; }
    }
    private int _v1;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"v1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int v1 {
      get { return _v1; }
      set { _v1 = value; }
    }
    private int _v2;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"v2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int v2 {
      get { return _v2; }
      set { _v2 = value; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Only points is required; normals and texels may be absent.
  /// </summary>
  [global::System.Serializable, pb::ProtoContract(Name=@"TriFace")]
  public class TriFace : pb::IExtensible {
    public TriFace() {}
    
    private TriFaceIndex _points;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"points", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public TriFaceIndex points {
      get { return _points; }
      set { _points = value; }
    }
    /// <summary>
    /// With DefaultValue(null) the member is skipped when null and stays null after reading data
    /// that lacks it, so code using a TriFace has to check normals and texels for null.
    /// </summary>
    private TriFaceIndex _normals = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"normals", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public TriFaceIndex normals {
      get { return _normals; }
      set { _normals = value; }
    }
    private TriFaceIndex _texels = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"texels", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public TriFaceIndex texels {
      get { return _texels; }
      set { _texels = value; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// The material string is required, while the four lists are independent repeated fields; nothing
  /// here ties their lengths to each other or to the face indices.
  /// </summary>
  [global::System.Serializable, pb::ProtoContract(Name=@"TriSubMesh")]
  public class TriSubMesh : pb::IExtensible {
    public TriSubMesh() {}
    
    private string _material;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"material", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string material {
      get { return _material; }
      set { _material = value; }
    }
    /// <summary>
    /// Each Pnt3d is written as its own tag-2 entry with a length prefix; packing applies only to
    /// scalar lists, so message lists like this one are never packed.
    /// </summary>
    private readonly scg::List<Pnt3d> _points = new scg::List<Pnt3d>();
    [global::ProtoBuf.ProtoMember(2, Name=@"points", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public scg::List<Pnt3d> points {
      get { return _points; }
    }
    
    private readonly scg::List<Pnt3d> _normals = new scg::List<Pnt3d>();
    [global::ProtoBuf.ProtoMember(3, Name=@"normals", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public scg::List<Pnt3d> normals {
      get { return _normals; }
    }
    
    private readonly scg::List<Pnt2d> _texels = new scg::List<Pnt2d>();
    [global::ProtoBuf.ProtoMember(4, Name=@"texels", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public scg::List<Pnt2d> texels {
      get { return _texels; }
    }
    
    /// <summary>
    /// Like the other lists here, faces is filled by appending during deserialization, so it starts
    /// empty on a new instance and grows by one TriFace per entry read.
    /// </summary>
    private readonly scg::List<TriFace> _faces = new scg::List<TriFace>();
    [global::ProtoBuf.ProtoMember(5, Name=@"faces", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public scg::List<TriFace> faces {
      get { return _faces; }
    }
    
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// name is required and submeshes is a repeated field that may be empty; the optional flag is
  /// only written when set.
  /// </summary>
  [global::System.Serializable, pb::ProtoContract(Name=@"TriMesh")]
  public class TriMesh : pb::IExtensible {
    public TriMesh() {}
    
    private string _name;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name {
      get { return _name; }
      set { _name = value; }
    }
    private readonly scg::List<TriSubMesh> _submeshes = new scg::List<TriSubMesh>();
    [global::ProtoBuf.ProtoMember(2, Name=@"submeshes", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public scg::List<TriSubMesh> submeshes {
      get { return _submeshes; }
    }
    
    /// <summary>
    /// Because the initializer and DefaultValue are both false, false is never written, and a
    /// reader that finds no tag 3 keeps false; only true appears on the wire, as tag plus one
    /// varint byte.
    /// </summary>
    private bool _addflipped = default(bool);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"addflipped", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool addflipped {
      get { return _addflipped; }
      set { _addflipped = value; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// The three channels are required fixed32 floats; alpha is optional with its own default.
  /// </summary>
  [global::System.Serializable, pb::ProtoContract(Name=@"Color")]
  public class Color : pb::IExtensible {
    public Color() {}
    
    private float _red;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"red", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float red {
      get { return _red; }
      set { _red = value; }
    }
    private float _green;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"green", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float green {
      get { return _green; }
      set { _green = value; }
    }
    private float _blue;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"blue", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float blue {
      get { return _blue; }
      set { _blue = value; }
    }
    /// <summary>
    /// The initializer and DefaultValue agree on 1, so an alpha of 1 is not written and an absent
    /// alpha reads back as 1. For example, a color with alpha 0.5 costs four fields (20 bytes),
    /// while the same color with alpha 1 costs three (15 bytes). If these two values ever differed,
    /// omitted data would read back wrongly.
    /// </summary>
    private float _alpha = 1F;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"alpha", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(1F)]
    public float alpha {
      get { return _alpha; }
      set { _alpha = value; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Six required strings, one per face, each written with a length prefix; the tag numbers 1 to 6
  /// fix their wire identity, so reordering the properties in source does not matter.
  /// </summary>
  [global::System.Serializable, pb::ProtoContract(Name=@"CubeMap")]
  public class CubeMap : pb::IExtensible {
    public CubeMap() {}
    
    private string _right;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"right", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string right {
      get { return _right; }
      set { _right = value; }
    }
    private string _left;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"left", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string left {
      get { return _left; }
      set { _left = value; }
    }
    private string _top;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"top", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string top {
      get { return _top; }
      set { _top = value; }
    }
    private string _bottom;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"bottom", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string bottom {
      get { return _bottom; }
      set { _bottom = value; }
    }
    private string _front;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"front", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string front {
      get { return _front; }
      set { _front = value; }
    }
    private string _back;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"back", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string back {
      get { return _back; }
      set { _back = value; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Only name is required; all other members are optional and fall back to their initializers when
  /// absent.
  /// </summary>
  [global::System.Serializable, pb::ProtoContract(Name=@"Material")]
  public class Material : pb::IExtensible {
    public Material() {}
    
    private string _name;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name {
      get { return _name; }
      set { _name = value; }
    }
    /// <summary>
    /// diffuse and specular stay null unless present, so code reading a Material checks them before
    /// use.
    /// </summary>
    private Color _diffuse = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"diffuse", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Color diffuse {
      get { return _diffuse; }
      set { _diffuse = value; }
    }
    private Color _specular = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"specular", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Color specular {
      get { return _specular; }
      set { _specular = value; }
    }
    /// <summary>
    /// Zero equals the default and is not written, so after reading, a shininess of 0 cannot be
    /// told apart from a shininess that was never set; reflectionVal behaves the same way.
    /// </summary>
    private float _shininess = default(float);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"shininess", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float shininess {
      get { return _shininess; }
      set { _shininess = value; }
    }
    /// <summary>
    /// The initializer and DefaultValue match, so baseTexture and normalMap read back as their
    /// initializer value rather than null when absent, and setting them to that value omits them
    /// from the output.
    /// </summary>
    private string _baseTexture = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"baseTexture", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string baseTexture {
      get { return _baseTexture; }
      set { _baseTexture = value; }
    }
    private string _normalMap = "";
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"normalMap", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string normalMap {
      get { return _normalMap; }
      set { _normalMap = value; }
    }
    /// <summary>
    /// reflectionMap is an optional nested message; when present, all six of its faces must be set,
    /// because CubeMap marks each one required.
    /// </summary>
    private CubeMap _reflectionMap = null;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"reflectionMap", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CubeMap reflectionMap {
      get { return _reflectionMap; }
      set { _reflectionMap = value; }
    }
    private float _reflectionVal = default(float);
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"reflectionVal", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float reflectionVal {
      get { return _reflectionVal; }
      set { _reflectionVal = value; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Wraps a repeated Material field so a whole material set can be written and read as one
  /// message.
  /// </summary>
  [global::System.Serializable, pb::ProtoContract(Name=@"MaterialList")]
  public class MaterialList : pb::IExtensible {
    public MaterialList() {}
    
    private readonly scg::List<Material> _materials = new scg::List<Material>();
    [global::ProtoBuf.ProtoMember(1, Name=@"materials", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public scg::List<Material> materials {
      get { return _materials; }
    }
    
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// name, type and color are required; the remaining numeric and point members are optional.
  /// </summary>
  [global::System.Serializable, pb::ProtoContract(Name=@"Light")]
  public class Light : pb::IExtensible {
    public Light() {}
    
    private string _name;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name {
      get { return _name; }
      set { _name = value; }
    }
    /// <summary>
    /// A new Light holds 0 here, which matches none of the LightType members since they start at 1,
    /// so type should be set before the object is written.
    /// </summary>
    private LightType _type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public LightType type {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// color is a required nested message, so it is written whenever the Light is written and
    /// should be assigned beforehand.
    /// </summary>
    private Color _color;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"color", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Color color {
      get { return _color; }
      set { _color = value; }
    }
    /// <summary>
    /// intensity, range and spotAngleDeg share the zero default: a zero value is skipped on write,
    /// and a reader that does not find the field gets 0 back.
    /// </summary>
    private float _intensity = default(float);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"intensity", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float intensity {
      get { return _intensity; }
      set { _intensity = value; }
    }
    private float _range = default(float);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"range", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float range {
      get { return _range; }
      set { _range = value; }
    }
    /// <summary>
    /// position and direction stay null when absent; the class itself does not decide which
    /// LightType needs which of them.
    /// </summary>
    private Pnt3d _position = null;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"position", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Pnt3d position {
      get { return _position; }
      set { _position = value; }
    }
    private Pnt3d _direction = null;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"direction", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Pnt3d direction {
      get { return _direction; }
      set { _direction = value; }
    }
    private float _spotAngleDeg = default(float);
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"spotAngleDeg", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float spotAngleDeg {
      get { return _spotAngleDeg; }
      set { _spotAngleDeg = value; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Wraps a repeated Light field; each Light is a separate tag-1 entry, read in order and appended
  /// to lights.
  /// </summary>
  [global::System.Serializable, pb::ProtoContract(Name=@"LightList")]
  public class LightList : pb::IExtensible {
    public LightList() {}
    
    private readonly scg::List<Light> _lights = new scg::List<Light>();
    [global::ProtoBuf.ProtoMember(1, Name=@"lights", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public scg::List<Light> lights {
      get { return _lights; }
    }
    
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// eye and target are required nested points, so both must be assigned before writing; fovDeg is
  /// optional.
  /// </summary>
  [global::System.Serializable, pb::ProtoContract(Name=@"View")]
  public class View : pb::IExtensible {
    public View() {}
    
    private string _name;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name {
      get { return _name; }
      set { _name = value; }
    }
    private Pnt3d _eye;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"eye", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Pnt3d eye {
      get { return _eye; }
      set { _eye = value; }
    }
    private Pnt3d _target;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"target", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Pnt3d target {
      get { return _target; }
      set { _target = value; }
    }
    /// <summary>
    /// A zero fovDeg is not written and an absent one reads as 0, so a consumer has to decide what
    /// a 0 field of view means.
    /// </summary>
    private float _fovDeg = default(float);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"fovDeg", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float fovDeg {
      get { return _fovDeg; }
      set { _fovDeg = value; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Wraps a repeated View field in the same way LightList wraps lights.
  /// </summary>
  [global::System.Serializable, pb::ProtoContract(Name=@"ViewList")]
  public class ViewList : pb::IExtensible {
    public ViewList() {}
    
    private readonly scg::List<View> _views = new scg::List<View>();
    [global::ProtoBuf.ProtoMember(1, Name=@"views", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public scg::List<View> views {
      get { return _views; }
    }
    
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// version is required; the three counters are optional and default to zero.
  /// </summary>
  [global::System.Serializable, pb::ProtoContract(Name=@"Info")]
  public class Info : pb::IExtensible {
    public Info() {}
    
    /// <summary>
    /// Written as a plain varint, so a version below 128 takes one byte after the tag.
    /// </summary>
    private int _version;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"version", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int version {
      get { return _version; }
      set { _version = value; }
    }
    /// <summary>
    /// Zero equals the default, so numFaces is only written when nonzero; the class does not
    /// compute it from any mesh.
    /// </summary>
    private int _numFaces = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"numFaces", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int numFaces {
      get { return _numFaces; }
      set { _numFaces = value; }
    }
    /// <summary>
    /// Stored as a fixed32 float, so it costs 4 bytes whenever it is nonzero.
    /// </summary>
    private float _sizeTexturesMB = default(float);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"sizeTexturesMB", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float sizeTexturesMB {
      get { return _sizeTexturesMB; }
      set { _sizeTexturesMB = value; }
    }
    private int _sizeBackgroundPix = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"sizeBackgroundPix", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int sizeBackgroundPix {
      get { return _sizeBackgroundPix; }
      set { _sizeBackgroundPix = value; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  #endregion
  
  #region Enums
  /// <summary>
  /// Each member's Value sets its wire number; members start at 1, so there is no member for 0.
  /// Renaming a member keeps stored data readable, while changing a Value changes what old data
  /// decodes to.
  /// </summary>
  [pb::ProtoContract(Name=@"LightType")]
  public enum LightType {
    /// <summary>
    /// Written inside Light as a varint, so every value from 1 to 5 fits in one byte after the tag.
    /// </summary>
    [pb::ProtoEnum(Name=@"LT_AMBIENT", Value=1)]
    LT_AMBIENT = 1,
    [pb::ProtoEnum(Name=@"LT_DIRECTIONAL", Value=2)]
    LT_DIRECTIONAL = 2,
    [pb::ProtoEnum(Name=@"LT_POINT", Value=3)]
    LT_POINT = 3,
    [pb::ProtoEnum(Name=@"LT_SPOT", Value=4)]
    LT_SPOT = 4,
    [pb::ProtoEnum(Name=@"LT_AREA", Value=5)]
    LT_AREA = 5
  }
  #endregion
  
}

#endregion Designer generated code
