/*
 * Carries one room record in the protobuf-net wire format: three required integers under tags 1 to
 * 3 and two repeated RoomStatus lists under tags 4 and 5. Because the integers are required, they
 * are written even when zero. The lists are created with the object and have no setters, so
 * deserialization fills them in place and a reader gets an empty list, never null, when no entries
 * arrived.
 */
using System;
using System.Collections.Generic;	// used for List<>

namespace protobuf
{
	/// <summary>
	/// A prepare room: id, host uid, room kind lx and the two team rosters.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Room")]
	public partial class Room : global::ProtoBuf.IExtensible
	{
		private int _id;
		private int _uid;
		private int _lx;
		/// <summary>
		/// Each RoomStatus in a becomes its own tag-4 embedded message, kept in list order.
		/// </summary>
		private readonly List<RoomStatus> _a = new List<RoomStatus>();
		private readonly List<RoomStatus> _b = new List<RoomStatus>();
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int id
		{
			get { return this._id; }
			set { this._id = value; }
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int uid
		{
			get { return this._uid; }
			set { this._uid = value; }
		}

		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"lx", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int lx
		{
			get { return this._lx; }
			set { this._lx = value; }
		}

		[global::ProtoBuf.ProtoMember(4, Name=@"a", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<RoomStatus> a
		{
			get { return this._a; }
		}

		[global::ProtoBuf.ProtoMember(5, Name=@"b", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<RoomStatus> b
		{
			get { return this._b; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
