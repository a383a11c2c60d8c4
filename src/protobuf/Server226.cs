/*
 * Holds one integer status as a protobuf-net message, serialized through the attributed property;
 * incoming fields this class does not declare are kept by the extension hook.
 */
using System;

namespace protobuf
{
	/// <summary>
	/// Skill request reply.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Server226")]
	public partial class Server226 : global::ProtoBuf.IExtensible
	{
		private int _status;
		private global::ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// Because IsRequired is set, status is written even when it is 0, as key byte 0x08
		/// followed by the varint.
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
