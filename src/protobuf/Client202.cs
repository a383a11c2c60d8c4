/*
 * Carries a room id as a varint on tag 1 and a password string on tag 2; both are required, and
 * the string is length-prefixed UTF-8.
 */
using System;

namespace protobuf
{
	/// <summary>
	/// Join room request; the room password is plain text.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Client202")]
	public partial class Client202 : global::ProtoBuf.IExtensible
	{
		private int _id;
		private string _password;
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int id
		{
			get { return this._id; }
			set { this._id = value; }
		}

		/// <summary>
		/// The text is sent exactly as assigned, so an empty password still goes out as the two
		/// bytes 12 00.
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
