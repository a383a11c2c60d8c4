/*
 * A protobuf-net record of six required fields: int id, gid, type and pos, a string qhlevel, and
 * int num, at tags 1 to 6. Each field is written on every serialize, even at its default value, so
 * every encoded Item carries all six int and string tags in the order of their numbers.
 */
using System;

namespace protobuf
{
	/// <summary>
	/// One bag item: instance id, goods id, type, slot, strengthen levels and count.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Item")]
	public partial class Item : global::ProtoBuf.IExtensible
	{
		private int _id;
		private int _gid;
		private int _type;
		private int _pos;
		private string _qhlevel;
		private int _num;
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int id
		{
			get { return this._id; }
			set { this._id = value; }
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"gid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int gid
		{
			get { return this._gid; }
			set { this._gid = value; }
		}

		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int type
		{
			get { return this._type; }
			set { this._type = value; }
		}

		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int pos
		{
			get { return this._pos; }
			set { this._pos = value; }
		}

		/// <summary>
		/// qhlevel is the only string field here and travels length-prefixed as UTF-8. The class
		/// stores it as text and parses nothing out of it.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"qhlevel", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string qhlevel
		{
			get { return this._qhlevel; }
			set { this._qhlevel = value; }
		}

		/// <summary>
		/// num is a plain varint at tag 6, so a count of 99 encodes as 0x30 0x63.
		/// </summary>
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int num
		{
			get { return this._num; }
			set { this._num = value; }
		}

		/// <summary>
		/// Unknown tags read from the wire are held in extensionObject, which is created on demand,
		/// so a newer peer's extra fields survive a round trip.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
