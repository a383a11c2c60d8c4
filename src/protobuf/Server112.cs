/*
 * Pairs a required status at tag 1 and a required id at tag 3 with an optional embedded Item at
 * tag 2, for protobuf-net.
 */
using System;

namespace protobuf
{
	/// <summary>
	/// Use-item reply: the item gained and the id of the one used.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Server112")]
	public partial class Server112 : global::ProtoBuf.IExtensible
	{
		private int _status;
		/// <summary>
		/// Null until assigned and not written when null, so a decoded reply may carry an id with
		/// no item; check it before use.
		/// </summary>
		private Item _item = null;
		private int _id;
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int status
		{
			get { return this._status; }
			set { this._status = value; }
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"item", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public Item item
		{
			get { return this._item; }
			set { this._item = value; }
		}

		/// <summary>
		/// Required, so it is written even when zero.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int id
		{
			get { return this._id; }
			set { this._id = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
