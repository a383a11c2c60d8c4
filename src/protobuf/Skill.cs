/*
 * Message of seven required ints: an id, a level, nowqh and the four slots qh1 to qh4, all varints
 * at fields 1 to 7. It is nested in Server301, Server302, Server303, Server304 and User, so a
 * change to its numbering affects each of them.
 */
using System;

namespace protobuf
{
	/// <summary>
	/// A learned skill with its level and strengthen slots.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Skill")]
	public partial class Skill : global::ProtoBuf.IExtensible
	{
		private int _id;
		private int _level;
		private int _nowqh;
		private int _qh1;
		private int _qh2;
		private int _qh3;
		private int _qh4;
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int id
		{
			get { return this._id; }
			set { this._id = value; }
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int level
		{
			get { return this._level; }
			set { this._level = value; }
		}

		/// <summary>
		/// nowqh is an int separate from the four slots. Nothing here ties its value to one of qh1
		/// to qh4.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"nowqh", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nowqh
		{
			get { return this._nowqh; }
			set { this._nowqh = value; }
		}

		/// <summary>
		/// The four slots are fixed fields 4 to 7 rather than a repeated list. Each is always
		/// written, even a slot holding 0, and a fifth slot would need a new field number.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"qh1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int qh1
		{
			get { return this._qh1; }
			set { this._qh1 = value; }
		}

		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"qh2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int qh2
		{
			get { return this._qh2; }
			set { this._qh2 = value; }
		}

		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"qh3", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int qh3
		{
			get { return this._qh3; }
			set { this._qh3 = value; }
		}

		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"qh4", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int qh4
		{
			get { return this._qh4; }
			set { this._qh4 = value; }
		}

		/// <summary>
		/// Unknown fields from a newer Skill schema land in extensionObject and are written back
		/// out when the object is serialized again.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
