/*
 * Sends a status together with the skill and the uid it concerns, as required integer fields 1, 2
 * and 3 of a protobuf-net message. All three are required, so each is serialized even at 0.
 */
using System;

namespace protobuf
{
	/// <summary>
	/// Skill windup end push.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Server232")]
	public partial class Server232 : global::ProtoBuf.IExtensible
	{
		private int _status;
		private int _skill;
		private int _uid;
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int status
		{
			get { return this._status; }
			set { this._status = value; }
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"skill", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int skill
		{
			get { return this._skill; }
			set { this._skill = value; }
		}

		/// <summary>
		/// Field 3 (uid) is encoded as key byte 0x18 followed by its varint; this number must match
		/// the sender's for the value to be read into uid.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int uid
		{
			get { return this._uid; }
			set { this._uid = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
