/*
 * Holds a repeated list of Cj messages at tag 1 and a required cjdots integer at tag 2, for
 * protobuf-net.
 */
using System;
using System.Collections.Generic;	// used for List<>

namespace protobuf
{
	/// <summary>
	/// Achievement push.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Server130")]
	public partial class Server130 : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Created once and exposed without a setter, so an instance decoded from a message with no
		/// tag-1 entries still has an empty, non-null list.
		/// </summary>
		private readonly List<Cj> _cjs = new List<Cj>();
		private int _cjdots;
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, Name=@"cjs", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<Cj> cjs
		{
			get { return this._cjs; }
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"cjdots", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int cjdots
		{
			get { return this._cjdots; }
			set { this._cjdots = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
