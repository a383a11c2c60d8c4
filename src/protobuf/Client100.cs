/*
 * Carries the account name and password as two required length-delimited strings on tags 1 and 2;
 * protobuf-net writes each as UTF-8 behind a byte-count prefix.
 */
using System;

namespace protobuf
{
	/// <summary>
	/// Login request; password is the MD5 hex of the typed password.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Client100")]
	public partial class Client100 : global::ProtoBuf.IExtensible
	{
		private string _username;
		private string _password;
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"username", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string username
		{
			get { return this._username; }
			set { this._username = value; }
		}

		/// <summary>
		/// protobuf-net adds no encoding of its own beyond UTF-8, so the text assigned here is
		/// exactly what goes on the wire.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"password", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string password
		{
			get { return this._password; }
			set { this._password = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
