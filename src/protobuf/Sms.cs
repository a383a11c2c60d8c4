/*
 * Message with an int uid and two strings, nickname and msg, at fields 1 to 3.
 */
using System;

namespace protobuf
{
	/// <summary>
	/// One chat line in a battle room.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Sms")]
	public partial class Sms : global::ProtoBuf.IExtensible
	{
		private int _uid;
		private string _nickname;
		private string _msg;
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int uid
		{
			get { return this._uid; }
			set { this._uid = value; }
		}

		/// <summary>
		/// Strings are written as UTF-8 with a length prefix, so a two-character name such as "ab"
		/// takes three bytes after the tag.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"nickname", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string nickname
		{
			get { return this._nickname; }
			set { this._nickname = value; }
		}

		/// <summary>
		/// Unlike the int fields, which start at 0, both string fields start as null on a new Sms.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"msg", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string msg
		{
			get { return this._msg; }
			set { this._msg = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
