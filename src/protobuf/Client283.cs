/*
 * A protobuf-net message with a required int id at tag 1 and a required int zid at tag 2.
 */
using System;

namespace protobuf
{
	/// <summary>
	/// Resource pickup request.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Client283")]
	public partial class Client283 : global::ProtoBuf.IExtensible
	{
		private int _id;
		private int _zid;
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int id
		{
			get { return this._id; }
			set { this._id = value; }
		}

		/// <summary>
		/// zid is written even when it is 0. With zid = 1 its bytes are 0x10 0x01, tag 2 with wire
		/// type 0 followed by the varint.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"zid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int zid
		{
			get { return this._zid; }
			set { this._zid = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
