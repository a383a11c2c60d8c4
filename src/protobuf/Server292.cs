/*
 * Carries one repeated list of XyId entries as field 1 of a protobuf-net message.
 */
using System;
using System.Collections.Generic;	// used for List<>

namespace protobuf
{
	/// <summary>
	/// Experience objects added.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Server292")]
	public partial class Server292 : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The list is readonly and never null; incoming entries are appended in order, and an
		/// empty list leaves the field off the wire.
		/// </summary>
		private readonly List<XyId> _exps = new List<XyId>();
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, Name=@"exps", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<XyId> exps
		{
			get { return this._exps; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
