/*
 * Holds one integer status as the required field 1 of a protobuf-net message, with an extension
 * store for fields it does not declare.
 */
using System;

namespace protobuf
{
	/// <summary>
	/// Survival join reply.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Server251")]
	public partial class Server251 : global::ProtoBuf.IExtensible
	{
		private int _status;
		private global::ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// status is written as a varint, so a value of 5 goes out as the bytes 0x08 0x05.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int status
		{
			get { return this._status; }
			set { this._status = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
