/*
 * Declares seven protobuf-net message contracts, Server201 through Server207. Server201 carries
 * paging counters and a repeated list of RoomList entries. Server202 and Server203 each pair a
 * required status with an optional Room, and Server204 to Server207 each carry only a required
 * status. All of them write ints as varints and nested types as length-prefixed sub-messages, and
 * each keeps undeclared wire fields in its own extension store.
 */
namespace protobuf
{
  /// <summary>
  /// The field numbers are num (1), pages (2), pagesize (3), page (4) and rooms (5). Server150 uses
  /// some of the same names at different numbers, so the two classes cannot decode each other's
  /// bytes.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Server201")]
  public class Server201 : global::ProtoBuf.IExtensible
  {
    private int _num;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int num
    {
      get { return _num; }
      set { _num = value; }
    }
    private int _pages;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"pages", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int pages
    {
      get { return _pages; }
      set { _pages = value; }
    }
    private int _pagesize;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"pagesize", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int pagesize
    {
      get { return _pagesize; }
      set { _pagesize = value; }
    }
    private int _page;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"page", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int page
    {
      get { return _page; }
      set { _page = value; }
    }
    /// <summary>
    /// rooms is a get-only list created once. protobuf-net fills it by adding decoded entries, so
    /// decoding into an instance that already holds rooms appends to them instead of replacing
    /// them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<RoomList> _rooms = new global::System.Collections.Generic.List<RoomList>();
    /// <summary>
    /// The field has no IsRequired and no IsPacked. Each RoomList is written as its own field 5
    /// entry (key 0x2A) with a length prefix, and an empty list writes nothing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, Name=@"rooms", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<RoomList> rooms
    {
      get { return _rooms; }
    }

    /// <summary>
    /// Holds wire fields that this class does not declare. GetExtensionObject creates the store on
    /// first use through the ref when createIfMissing is true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Server202 pairs a required status with an optional room. Server203 below has the same layout
  /// under its own contract name.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Server202")]
  public class Server202 : global::ProtoBuf.IExtensible
  {
    private int _status;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int status
    {
      get { return _status; }
      set { _status = value; }
    }
    /// <summary>
    /// room starts null, and DefaultValue marks null as its default. protobuf-net therefore leaves
    /// out field 2 while room is null, and a decoded message without field 2 keeps room null, so
    /// check it before use.
    /// </summary>
    private Room _room = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"room", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(Room))]
    public Room room
    {
      get { return _room; }
      set { _room = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Same shape as Server202: status at field 1 and an optional Room at field 2.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Server203")]
  public class Server203 : global::ProtoBuf.IExtensible
  {
    private int _status;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int status
    {
      get { return _status; }
      set { _status = value; }
    }
    /// <summary>
    /// As in Server202, a message without field 2 decodes with room still null.
    /// </summary>
    private Room _room = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"room", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(Room))]
    public Room room
    {
      get { return _room; }
      set { _room = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Server204 holds only a required status. Server205, Server206 and Server207 repeat this exact
  /// layout, so equal status values produce identical bytes, and only the contract type used for
  /// decoding tells them apart.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Server204")]
  public class Server204 : global::ProtoBuf.IExtensible
  {
    private int _status;
    /// <summary>
    /// status is always written, even at 0, so status=0 still encodes as 08 00.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int status
    {
      get { return _status; }
      set { _status = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Same single-field layout as Server204.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Server205")]
  public class Server205 : global::ProtoBuf.IExtensible
  {
    private int _status;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int status
    {
      get { return _status; }
      set { _status = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Same single-field layout as Server204.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Server206")]
  public class Server206 : global::ProtoBuf.IExtensible
  {
    private int _status;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int status
    {
      get { return _status; }
      set { _status = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Same single-field layout as Server204.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Server207")]
  public class Server207 : global::ProtoBuf.IExtensible
  {
    private int _status;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int status
    {
      get { return _status; }
      set { _status = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
