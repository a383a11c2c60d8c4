/*
 * Carries a body number as a varint on tag 1 and a nickname as a length-delimited UTF-8 string on
 * tag 2; both fields are required.
 */
using System;

namespace protobuf
{
	/// <summary>
	/// First character request.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Client120")]
	public partial class Client120 : global::ProtoBuf.IExtensible
	{
		private int _body;
		private string _nickname;
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"body", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int body
		{
			get { return this._body; }
			set { this._body = value; }
		}

		/// <summary>
		/// The length prefix counts UTF-8 bytes, not characters, so a four-character name whose
		/// characters each need three bytes is prefixed with 12.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"nickname", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string nickname
		{
			get { return this._nickname; }
			set { this._nickname = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
