/*
 * Names a unit and a skill as two required integer fields, 1 and 2, of a protobuf-net message;
 * extra fields from the wire are held in the extension store.
 */
using System;

namespace protobuf
{
	/// <summary>
	/// Skill interrupted push.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Server231")]
	public partial class Server231 : global::ProtoBuf.IExtensible
	{
		private int _uid;
		private int _skill;
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int uid
		{
			get { return this._uid; }
			set { this._uid = value; }
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"skill", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int skill
		{
			get { return this._skill; }
			set { this._skill = value; }
		}

		/// <summary>
		/// The extension store is made lazily: it is created only when protobuf-net asks for it
		/// with createIfMissing set to true.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
