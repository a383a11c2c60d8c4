/*
 * Describes one room entry for protobuf-net with four required integers at tags 1 to 4 and a
 * repeated list of Sj messages at tag 5. The integers use plain varint encoding, so small
 * non-negative values stay short while any negative value costs ten bytes on the wire.
 */
using System;
using System.Collections.Generic;	// used for List<>

namespace protobuf
{
	/// <summary>
	/// One mine room with its team counts and crystals.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RoomB")]
	public partial class RoomB : global::ProtoBuf.IExtensible
	{
		private int _id;
		private int _bid;
		private int _anum;
		private int _bnum;
		/// <summary>
		/// Has no setter, so deserializing into an instance that already holds entries appends to
		/// them rather than replacing them; a freshly created instance starts empty.
		/// </summary>
		private readonly List<Sj> _sjs = new List<Sj>();
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int id
		{
			get { return this._id; }
			set { this._id = value; }
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"bid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int bid
		{
			get { return this._bid; }
			set { this._bid = value; }
		}

		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"anum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int anum
		{
			get { return this._anum; }
			set { this._anum = value; }
		}

		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"bnum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int bnum
		{
			get { return this._bnum; }
			set { this._bnum = value; }
		}

		[global::ProtoBuf.ProtoMember(5, Name=@"sjs", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<Sj> sjs
		{
			get { return this._sjs; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
