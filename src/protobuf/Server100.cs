/*
 * Defines a reply message for protobuf-net with a required status integer at tag 1 and an optional
 * User message at tag 2.
 */
using System;

namespace protobuf
{
	/// <summary>
	/// Login reply: status 1 carries the user.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Server100")]
	public partial class Server100 : global::ProtoBuf.IExtensible
	{
		private int _status;
		/// <summary>
		/// Left null unless set; protobuf-net writes no tag-2 field for null, so a decoded reply
		/// can have a null user and readers must check it.
		/// </summary>
		private User _user = null;
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int status
		{
			get { return this._status; }
			set { this._status = value; }
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"user", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public User user
		{
			get { return this._user; }
			set { this._user = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
