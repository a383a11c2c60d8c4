/*
 * Describes a move of a unit as a protobuf-net message: a type code, two integer ids and a
 * position string in fields 1 to 4. Every field is required, so each is serialized even when zero.
 * Unknown fields are kept in the extension store.
 */
using System;

namespace protobuf
{
	/// <summary>
	/// Forced move push.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Server229")]
	public partial class Server229 : global::ProtoBuf.IExtensible
	{
		private int _type;
		private int _suid;
		private int _uid;
		private string _xy;
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int type
		{
			get { return this._type; }
			set { this._type = value; }
		}

		/// <summary>
		/// suid and uid are separate ids under fields 2 and 3; swapping these numbers would swap
		/// the values the other side reads.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"suid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int suid
		{
			get { return this._suid; }
			set { this._suid = value; }
		}

		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int uid
		{
			get { return this._uid; }
			set { this._uid = value; }
		}

		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"xy", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string xy
		{
			get { return this._xy; }
			set { this._xy = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
