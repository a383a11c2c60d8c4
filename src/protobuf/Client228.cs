/*
 * A protobuf-net message with required int fields id at tag 1 and skill at tag 2. It has the same
 * tags and types as Client246, so equal values encode to identical bytes.
 */
using System;

namespace protobuf
{
	/// <summary>
	/// Skill windup done.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Client228")]
	public partial class Client228 : global::ProtoBuf.IExtensible
	{
		private int _id;
		private int _skill;
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int id
		{
			get { return this._id; }
			set { this._id = value; }
		}

		/// <summary>
		/// Required, so a skill of 0 is still written.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"skill", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int skill
		{
			get { return this._skill; }
			set { this._skill = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
