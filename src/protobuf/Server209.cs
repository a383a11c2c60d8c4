/*
 * Wraps a single optional Room message at tag 1. When room is null, protobuf-net writes nothing
 * for it, so the encoded message can be zero bytes long and a decoded room must be checked for
 * null.
 */
using System;

namespace protobuf
{
	/// <summary>
	/// Room change push.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Server209")]
	public partial class Server209 : global::ProtoBuf.IExtensible
	{
		private Room _room = null;
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"room", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public Room room
		{
			get { return this._room; }
			set { this._room = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
