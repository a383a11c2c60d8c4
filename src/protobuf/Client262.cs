/*
 * A protobuf-net message with only the required int id at tag 1.
 */
using System;

namespace protobuf
{
	/// <summary>
	/// Action bar over.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Client262")]
	public partial class Client262 : global::ProtoBuf.IExtensible
	{
		private int _id;
		private global::ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// With id = 5 the body is the two bytes 0x08 0x05: tag 1 with wire type 0, then the varint
		/// value.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int id
		{
			get { return this._id; }
			set { this._id = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
