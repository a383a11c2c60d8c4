/*
 * A protobuf-net message whose single field, number 1, is a repeated list of Barrier entries.
 */
using System;
using System.Collections.Generic;	// used for List<>

namespace protobuf
{
	/// <summary>
	/// Barriers hit.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Server235")]
	public partial class Server235 : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Never null: the serializer adds each incoming Barrier to this readonly list in order,
		/// and skips the field when the list is empty.
		/// </summary>
		private readonly List<Barrier> _barriers = new List<Barrier>();
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, Name=@"barriers", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<Barrier> barriers
		{
			get { return this._barriers; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
