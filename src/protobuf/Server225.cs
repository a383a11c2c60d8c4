/*
 * Carries two required integers at tags 1 and 2 and a required string exy at tag 3, for
 * protobuf-net; all three are written on every send.
 */
using System;

namespace protobuf
{
	/// <summary>
	/// Move end push: status 0 at the end, 1 stopped at exy.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Server225")]
	public partial class Server225 : global::ProtoBuf.IExtensible
	{
		private int _uid;
		private int _status;
		/// <summary>
		/// Sent as a length-prefixed UTF-8 string. On a freshly created instance it is null until
		/// assigned, so code that reads it before decoding or setting must allow for that.
		/// </summary>
		private string _exy;
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int uid
		{
			get { return this._uid; }
			set { this._uid = value; }
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int status
		{
			get { return this._status; }
			set { this._status = value; }
		}

		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"exy", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string exy
		{
			get { return this._exy; }
			set { this._exy = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
