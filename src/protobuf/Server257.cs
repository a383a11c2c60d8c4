/*
 * Carries one repeated list of XyId entries under field 1 of a protobuf-net message.
 */
using System;
using System.Collections.Generic;	// used for List<>

namespace protobuf
{
	/// <summary>
	/// Buffs added to the map.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Server257")]
	public partial class Server257 : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The bytes are the same shape as the items message, which also uses XyId in field 1, so
		/// only the class chosen for reading tells the two apart.
		/// </summary>
		private readonly List<XyId> _buffs = new List<XyId>();
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, Name=@"buffs", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<XyId> buffs
		{
			get { return this._buffs; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
