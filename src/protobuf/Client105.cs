/*
 * Carries a single required varint, type on tag 1, so a type of 1 serializes to the two bytes 08
 * 01. The extension holder keeps any extra tags found when one is read.
 */
using System;

namespace protobuf
{
	/// <summary>
	/// Heartbeat.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Client105")]
	public partial class Client105 : global::ProtoBuf.IExtensible
	{
		private int _type;
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int type
		{
			get { return this._type; }
			set { this._type = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
