/*
 * Defines a protobuf-net message with three required int fields: id (1), pagesize (2) and page
 * (3). Each value is written as a plain varint, and fields from the wire that the class does not
 * declare are kept through IExtensible.
 */
using System;

namespace protobuf
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="Client150")]
	public class Client150 : global::ProtoBuf.IExtensible
	{
		private int _id;
		private int _pagesize;
		private int _page;
		private global::ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// The wire layout comes from the field numbers, not from the order of the properties. For
		/// example, id=1, pagesize=10, page=2 encodes as 08 01 10 0A 18 02, and page=0 is still
		/// written as 18 00.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int id
		{
			get { return this._id; }
			set { this._id = value; }
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="pagesize", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int pagesize
		{
			get { return this._pagesize; }
			set { this._pagesize = value; }
		}

		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="page", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int page
		{
			get { return this._page; }
			set { this._page = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
