/*
 * Carries a unit id, a skill number, a position string and hp/mp values as one protobuf-net
 * message. Each property maps to a fixed field number from 1 to 5. All five are marked required,
 * so each one is written even at its default. Fields not declared here are kept in the extension
 * store.
 */
using System;

namespace protobuf
{
	/// <summary>
	/// Skill windup push.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Server227")]
	public partial class Server227 : global::ProtoBuf.IExtensible
	{
		private int _uid;
		private int _skill;
		private string _xy;
		private int _hp;
		private int _mp;
		private global::ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// TwosComplement is a plain varint: a negative uid such as -1 takes ten bytes, while 300
		/// takes two.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int uid
		{
			get { return this._uid; }
			set { this._uid = value; }
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"skill", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int skill
		{
			get { return this._skill; }
			set { this._skill = value; }
		}

		/// <summary>
		/// The Default format sends the string length-prefixed as UTF-8 under key byte 0x1A (field
		/// 3, wire type 2).
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"xy", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string xy
		{
			get { return this._xy; }
			set { this._xy = value; }
		}

		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int hp
		{
			get { return this._hp; }
			set { this._hp = value; }
		}

		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"mp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int mp
		{
			get { return this._mp; }
			set { this._mp = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
