/*
 * Defines a message of three required integers, level, skilldot and exp, at tags 1 to 3, each
 * written as a plain varint by protobuf-net even when zero.
 */
using System;

namespace protobuf
{
	/// <summary>
	/// Level, skill point and experience sync.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Server121")]
	public partial class Server121 : global::ProtoBuf.IExtensible
	{
		private int _level;
		private int _skilldot;
		/// <summary>
		/// Encoded as a plain varint: an exp of 200 takes the two bytes 0xC8 0x01 after the key
		/// 0x18, while any negative value would take ten.
		/// </summary>
		private int _exp;
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int level
		{
			get { return this._level; }
			set { this._level = value; }
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"skilldot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int skilldot
		{
			get { return this._skilldot; }
			set { this._skilldot = value; }
		}

		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int exp
		{
			get { return this._exp; }
			set { this._exp = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
