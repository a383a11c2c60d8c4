/*
 * A protobuf-net message made of one repeated list of XyId entries, in field 1.
 */
using System;
using System.Collections.Generic;	// used for List<>

namespace protobuf
{
	/// <summary>
	/// Items added to the map.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Server256")]
	public partial class Server256 : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The list is created with the object and never replaced, so callers add entries to it,
		/// and readers get an empty list rather than null when none were sent.
		/// </summary>
		private readonly List<XyId> _items = new List<XyId>();
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<XyId> items
		{
			get { return this._items; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
