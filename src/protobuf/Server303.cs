/*
 * Small message with a required status and an optional Skill, which protobuf-net maps to fields 1
 * and 2.
 */
using System;

namespace protobuf
{
	/// <summary>
	/// Skill strengthen switch reply.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Server303")]
	public partial class Server303 : global::ProtoBuf.IExtensible
	{
		private int _status;
		private Skill _skill = null;
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int status
		{
			get { return this._status; }
			set { this._status = value; }
		}

		/// <summary>
		/// Null unless the sender included field 2. Status is written either way because it is
		/// required.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"skill", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public Skill skill
		{
			get { return this._skill; }
			set { this._skill = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
