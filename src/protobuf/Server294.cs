/*
 * Message with a single repeated field of XyId entries, which protobuf-net reads into and writes
 * from the get-only coins list.
 */
using System;
using System.Collections.Generic;	// used for List<>

namespace protobuf
{
	/// <summary>
	/// Diamond objects added.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Server294")]
	public partial class Server294 : global::ProtoBuf.IExtensible
	{
		private readonly List<XyId> _coins = new List<XyId>();
		private global::ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// An empty list writes nothing, so it decodes the same as an absent field. On reading,
		/// protobuf-net adds entries to the list the field already holds.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, Name=@"coins", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<XyId> coins
		{
			get { return this._coins; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
