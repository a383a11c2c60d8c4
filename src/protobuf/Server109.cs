/*
 * Holds a status, a repeated list of Item messages and a required coin integer under tags 1 to 3
 * for protobuf-net. Items arrive as one tag-2 embedded message each and are added to the readonly
 * list in wire order.
 */
using System;
using System.Collections.Generic;	// used for List<>

namespace protobuf
{
	/// <summary>
	/// Diamond shop reply: the bought items and the new coin.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Server109")]
	public partial class Server109 : global::ProtoBuf.IExtensible
	{
		private int _status;
		private readonly List<Item> _items = new List<Item>();
		/// <summary>
		/// Tag 3 with varint wire type gives the key byte 0x18, so a coin of 5 encodes as 0x18
		/// 0x05.
		/// </summary>
		private int _coin;
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int status
		{
			get { return this._status; }
			set { this._status = value; }
		}

		[global::ProtoBuf.ProtoMember(2, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<Item> items
		{
			get { return this._items; }
		}

		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"coin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int coin
		{
			get { return this._coin; }
			set { this._coin = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
