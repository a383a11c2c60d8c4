/*
 * Defines a protobuf-net message with four required ints: rid (1), lx (2), pagesize (3) and page
 * (4). pagesize and page also appear in Client150, but there they sit at fields 2 and 3.
 */
using System;

namespace protobuf
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="Client201")]
	public class Client201 : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The backing fields start at 0. Because every member is required, a fresh instance still
		/// encodes all four keys.
		/// </summary>
		private int _rid;
		private int _lx;
		private int _pagesize;
		private int _page;
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="rid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int rid
		{
			get { return this._rid; }
			set { this._rid = value; }
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="lx", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int lx
		{
			get { return this._lx; }
			set { this._lx = value; }
		}

		/// <summary>
		/// Each value is a varint. For example, pagesize=300 becomes 18 AC 02, because 300 needs
		/// two seven-bit groups.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="pagesize", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int pagesize
		{
			get { return this._pagesize; }
			set { this._pagesize = value; }
		}

		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="page", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int page
		{
			get { return this._page; }
			set { this._page = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
