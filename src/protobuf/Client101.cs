/*
 * Carries the account name, password and a channel number as three required fields: the two
 * strings are length-delimited on tags 1 and 2, and channel is a varint on tag 3.
 */
using System;

namespace protobuf
{
	/// <summary>
	/// Registration request; password is the MD5 hex of the typed password.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Client101")]
	public partial class Client101 : global::ProtoBuf.IExtensible
	{
		private string _username;
		private string _password;
		private int _channel;
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"username", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string username
		{
			get { return this._username; }
			set { this._username = value; }
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"password", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string password
		{
			get { return this._password; }
			set { this._password = value; }
		}

		/// <summary>
		/// The channel key byte is 0x18 ((3 &lt;&lt; 3) | 0); a channel of 0 is still written as 18
		/// 00 because the field is required.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"channel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int channel
		{
			get { return this._channel; }
			set { this._channel = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
