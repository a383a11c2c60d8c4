/*
 * Holds a repeated list of WarUser entries as field 1 of a protobuf-net message.
 */
using System;
using System.Collections.Generic;	// used for List<>

namespace protobuf
{
	/// <summary>
	/// Monsters added.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Server255")]
	public partial class Server255 : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The readonly list is filled by appending each nested WarUser as it is read; when there
		/// are no entries the field is left out.
		/// </summary>
		private readonly List<WarUser> _warusers = new List<WarUser>();
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, Name=@"warusers", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<WarUser> warusers
		{
			get { return this._warusers; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
