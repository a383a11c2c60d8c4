/*
 * Holds one row of a room listing as a protobuf-net contract: five required varint integers and
 * one required string, tagged 1 to 6 in declaration order. Required fields are always written, so
 * a count of zero still appears in the encoded row.
 */
using System;

namespace protobuf
{
	/// <summary>
	/// One row of the room list.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RoomList")]
	public partial class RoomList : global::ProtoBuf.IExtensible
	{
		private int _id;
		/// <summary>
		/// Encoded as a length-prefixed UTF-8 string under tag 2; it is null on a new instance
		/// until it is assigned or read from the wire.
		/// </summary>
		private string _name;
		private int _type;
		private int _numa;
		private int _numb;
		private int _rid;
		private global::ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// Tag 1 with varint wire type gives the key byte 0x08, so an id of 300 is sent as the
		/// three bytes 0x08 0xAC 0x02.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int id
		{
			get { return this._id; }
			set { this._id = value; }
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string name
		{
			get { return this._name; }
			set { this._name = value; }
		}

		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int type
		{
			get { return this._type; }
			set { this._type = value; }
		}

		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"numa", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int numa
		{
			get { return this._numa; }
			set { this._numa = value; }
		}

		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"numb", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int numb
		{
			get { return this._numb; }
			set { this._numb = value; }
		}

		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"rid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int rid
		{
			get { return this._rid; }
			set { this._rid = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
