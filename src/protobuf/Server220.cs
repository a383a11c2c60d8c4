/*
 * Holds only a required status integer at tag 1 for protobuf-net. Its layout matches Server107,
 * Server208, Server211 and Server222, so the encoded bytes alone do not tell these messages apart.
 */
using System;

namespace protobuf
{
	/// <summary>
	/// Move request reply.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Server220")]
	public partial class Server220 : global::ProtoBuf.IExtensible
	{
		private int _status;
		private global::ProtoBuf.IExtension extensionObject;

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
