/*
 * Defines a protobuf-net message with required status, page, pages and num ints, a required long
 * val, and a repeated list of Sort entries at field 6. The ints and val are written as varints,
 * and each Sort as a length-prefixed sub-message.
 */
using System;
using System.Collections.Generic;	// used for List<>

namespace protobuf
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="Server150")]
	public class Server150 : global::ProtoBuf.IExtensible
	{
		private int _status;
		private int _page;
		private int _pages;
		private int _num;
		/// <summary>
		/// val is a 64-bit long, so it can hold values beyond int range. As a TwosComplement varint
		/// it takes up to ten bytes.
		/// </summary>
		private long _val;
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// The list reference never changes, and protobuf-net fills it by adding decoded Sort
		/// items. Each item is written as its own field 6 entry with key 0x32, and an empty list
		/// writes nothing.
		/// </summary>
		private readonly List<Sort> _data = new List<Sort>();

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int status
		{
			get { return this._status; }
			set { this._status = value; }
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="page", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int page
		{
			get { return this._page; }
			set { this._page = value; }
		}

		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="pages", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int pages
		{
			get { return this._pages; }
			set { this._pages = value; }
		}

		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int num
		{
			get { return this._num; }
			set { this._num = value; }
		}

		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name="val", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long val
		{
			get { return this._val; }
			set { this._val = value; }
		}
		[global::ProtoBuf.ProtoMember(6, Name="data", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<Sort> data
		{
			get { return this._data; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
