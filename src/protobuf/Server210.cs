/*
 * Wraps one optional Sms message at tag 1 for protobuf-net, with nothing else in the message.
 */
using System;

namespace protobuf
{
	/// <summary>
	/// Chat push.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Server210")]
	public partial class Server210 : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Null until set and omitted from the wire when null, so a decoded push may carry no sms
		/// at all.
		/// </summary>
		private Sms _sms = null;
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"sms", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public Sms sms
		{
			get { return this._sms; }
			set { this._sms = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
