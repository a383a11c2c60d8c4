/*
 * Carries a uid with current hp and mp as three required integer fields of a protobuf-net message,
 * numbered 1 to 3; unknown fields are kept in the extension store.
 */
using System;

namespace protobuf
{
	/// <summary>
	/// Hp/mp cost push.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Server233")]
	public partial class Server233 : global::ProtoBuf.IExtensible
	{
		private int _uid;
		private int _hp;
		private int _mp;
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int uid
		{
			get { return this._uid; }
			set { this._uid = value; }
		}

		/// <summary>
		/// hp and mp use a plain varint, so values under 128 take one byte each, while any negative
		/// value takes ten.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int hp
		{
			get { return this._hp; }
			set { this._hp = value; }
		}

		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"mp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int mp
		{
			get { return this._mp; }
			set { this._mp = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
