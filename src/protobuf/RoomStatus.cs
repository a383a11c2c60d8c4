/*
 * Describes one room member for protobuf-net: required integers and a nickname string at tags 1 to
 * 4, followed by repeated Item and Skill messages at tags 5 and 6. The two lists are owned by the
 * instance and can only be read. Callers add or remove entries on the returned list, and the
 * serializer fills that same list when decoding.
 */
using System;
using System.Collections.Generic;	// used for List<>

namespace protobuf
{
	/// <summary>
	/// One member of a prepare room.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RoomStatus")]
	public partial class RoomStatus : global::ProtoBuf.IExtensible
	{
		private int _uid;
		/// <summary>
		/// Sent as a length-prefixed UTF-8 string; it stays null on a new instance until set.
		/// </summary>
		private string _nickname;
		private int _status;
		private int _body;
		/// <summary>
		/// Items and skills are independent repeated fields, and an empty list puts no bytes on the
		/// wire for its tag.
		/// </summary>
		private readonly List<Item> _items = new List<Item>();
		private readonly List<Skill> _skills = new List<Skill>();
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int uid
		{
			get { return this._uid; }
			set { this._uid = value; }
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"nickname", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string nickname
		{
			get { return this._nickname; }
			set { this._nickname = value; }
		}

		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int status
		{
			get { return this._status; }
			set { this._status = value; }
		}

		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"body", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int body
		{
			get { return this._body; }
			set { this._body = value; }
		}

		[global::ProtoBuf.ProtoMember(5, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<Item> items
		{
			get { return this._items; }
		}

		[global::ProtoBuf.ProtoMember(6, Name=@"skills", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<Skill> skills
		{
			get { return this._skills; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
