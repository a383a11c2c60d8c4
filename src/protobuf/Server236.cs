/*
 * Wraps a repeated list of Buff entries as field 1 of a protobuf-net message.
 */
using System;
using System.Collections.Generic;	// used for List<>

namespace protobuf
{
	/// <summary>
	/// Buffs added.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Server236")]
	public partial class Server236 : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The list is built once and exposed without a setter, so callers add to it; reading
		/// appends each Buff in wire order, and an empty list writes no bytes.
		/// </summary>
		private readonly List<Buff> _buffs = new List<Buff>();
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, Name=@"buffs", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<Buff> buffs
		{
			get { return this._buffs; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
