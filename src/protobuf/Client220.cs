/*
 * A protobuf-net message pairing a required int id at tag 1 with an ordered list of string keys at
 * tag 2. The list is written as one tag-2 entry per element.
 */
using System;
using System.Collections.Generic;	// used for List<>

namespace protobuf
{
	/// <summary>
	/// Move request: the grid keys to walk.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Client220")]
	public partial class Client220 : global::ProtoBuf.IExtensible
	{
		private int _id;
		/// <summary>
		/// The list is readonly and created up front, so the getter never returns null and
		/// protobuf-net appends decoded entries into this same list.
		/// </summary>
		private readonly List<string> _xys = new List<string>();
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int id
		{
			get { return this._id; }
			set { this._id = value; }
		}

		/// <summary>
		/// Not required, so an empty list writes nothing. The entries keep their order.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, Name=@"xys", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<string> xys
		{
			get { return this._xys; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
