/*
 * A protobuf-net message with a required int id at tag 1 and a required int pos at tag 2.
 */
using System;

namespace protobuf
{
	/// <summary>
	/// Survival team change request.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Client253")]
	public partial class Client253 : global::ProtoBuf.IExtensible
	{
		private int _id;
		private int _pos;
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int id
		{
			get { return this._id; }
			set { this._id = value; }
		}

		/// <summary>
		/// pos is a plain varint: 3 encodes as the single byte 0x03 after the tag byte 0x10, while
		/// -1 takes ten bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int pos
		{
			get { return this._pos; }
			set { this._pos = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
