/*
 * Defines a reply with a required status and cash at tags 1 and 2 and a repeated list of Equip
 * messages at tag 3. Server108 puts its items at tag 2 and its cash at tag 3, so the two messages
 * are not interchangeable on the wire even though they hold similar data.
 */
using System;
using System.Collections.Generic;	// used for List<>

namespace protobuf
{
	/// <summary>
	/// Sell reply: the new cash and the sold equipment.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Server110")]
	public partial class Server110 : global::ProtoBuf.IExtensible
	{
		private int _status;
		private int _cash;
		/// <summary>
		/// Read-only and non-null; decoding into an instance that already holds equipment appends
		/// to it.
		/// </summary>
		private readonly List<Equip> _items = new List<Equip>();
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int status
		{
			get { return this._status; }
			set { this._status = value; }
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"cash", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int cash
		{
			get { return this._cash; }
			set { this._cash = value; }
		}

		[global::ProtoBuf.ProtoMember(3, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<Equip> items
		{
			get { return this._items; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
