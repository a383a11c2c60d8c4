/*
 * Two-field message carrying a uid and a msg code, both plain ints that protobuf-net reads and
 * writes by field number.
 */
using System;

namespace protobuf
{
	/// <summary>
	/// Emote push.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Server295")]
	public partial class Server295 : global::ProtoBuf.IExtensible
	{
		private int _uid;
		private int _msg;
		private global::ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// IsRequired makes protobuf-net write the field even when it is 0. TwosComplement encodes
		/// it as a varint, so 5 takes one byte while -1 takes ten.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int uid
		{
			get { return this._uid; }
			set { this._uid = value; }
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"msg", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int msg
		{
			get { return this._msg; }
			set { this._msg = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
