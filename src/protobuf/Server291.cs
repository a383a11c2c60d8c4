/*
 * Declares no fields, so an instance serializes to zero bytes; any fields that do arrive are kept
 * in the extension store and written back out.
 */
using System;

namespace protobuf
{
	/// <summary>
	/// Survival goods push (no fields read).
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Server291")]
	public partial class Server291 : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
