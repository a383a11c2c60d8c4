/*
 * Large message combining a player's scalar data with nested and repeated data: 13 fields hold
 * ints or strings, daytask is an optional DayTask message, and five get-only lists hold ints,
 * Item, Skill and Cj entries. protobuf-net writes members in field-number order from 1 to 19 and
 * fills the lists in place on read. Callers therefore read the lists after deserialization and add
 * to them before serialization.
 */
using System;
using System.Collections.Generic;	// used for List<>

namespace protobuf
{
	/// <summary>
	/// A player's account data as sent at login, registration and first character creation.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"User")]
	public partial class User : global::ProtoBuf.IExtensible
	{
		private int _id;
		private string _username;
		private string _nickname;
		private int _cash;
		private int _coin;
		private int _level;
		private int _exp;
		private int _body;
		private int _wood;
		private int _stone;
		private int _metal;
		private DayTask _daytask = null;
		private readonly List<int> _jbodys = new List<int>();
		private readonly List<Item> _items = new List<Item>();
		private int _skilldots;
		private readonly List<int> _jskills = new List<int>();
		private readonly List<Skill> _skills = new List<Skill>();
		private readonly List<Cj> _cjs = new List<Cj>();
		private int _cjdots;
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int id
		{
			get { return this._id; }
			set { this._id = value; }
		}

		/// <summary>
		/// username and nickname are separate required strings, and both start null on a new User.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"username", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string username
		{
			get { return this._username; }
			set { this._username = value; }
		}

		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"nickname", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string nickname
		{
			get { return this._nickname; }
			set { this._nickname = value; }
		}

		/// <summary>
		/// The currency and resource counts are 32-bit signed ints. They top out at 2,147,483,647,
		/// and a negative value would take ten bytes as a TwosComplement varint.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"cash", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int cash
		{
			get { return this._cash; }
			set { this._cash = value; }
		}

		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"coin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int coin
		{
			get { return this._coin; }
			set { this._coin = value; }
		}

		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int level
		{
			get { return this._level; }
			set { this._level = value; }
		}

		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int exp
		{
			get { return this._exp; }
			set { this._exp = value; }
		}

		[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"body", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int body
		{
			get { return this._body; }
			set { this._body = value; }
		}

		[global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"wood", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int wood
		{
			get { return this._wood; }
			set { this._wood = value; }
		}

		[global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"stone", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int stone
		{
			get { return this._stone; }
			set { this._stone = value; }
		}

		[global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"metal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int metal
		{
			get { return this._metal; }
			set { this._metal = value; }
		}

		/// <summary>
		/// This nested message is the only optional scalar member. When null it is left out of the
		/// encoding, and a decoded User then has daytask null.
		/// </summary>
		[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"daytask", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public DayTask daytask
		{
			get { return this._daytask; }
			set { this._daytask = value; }
		}

		/// <summary>
		/// Repeated ints are not packed, since IsPacked is not set, so each entry gets its own tag.
		/// For example, three ids 1, 2 and 3 cost six bytes here.
		/// </summary>
		[global::ProtoBuf.ProtoMember(13, Name=@"jbodys", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public List<int> jbodys
		{
			get { return this._jbodys; }
		}

		/// <summary>
		/// Item entries are embedded messages written one per tag in list order. The list is
		/// readonly, so code refills it with Clear and Add rather than by assignment.
		/// </summary>
		[global::ProtoBuf.ProtoMember(14, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<Item> items
		{
			get { return this._items; }
		}

		/// <summary>
		/// skilldots sits between the two skill-related lists by field number. Only that number,
		/// not its place in the class, matters on the wire.
		/// </summary>
		[global::ProtoBuf.ProtoMember(15, IsRequired = true, Name=@"skilldots", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int skilldots
		{
			get { return this._skilldots; }
			set { this._skilldots = value; }
		}

		/// <summary>
		/// Field 16's tag needs two bytes, one more than fields 1 to 15, so each unpacked entry
		/// here costs at least three bytes; three small ids take nine.
		/// </summary>
		[global::ProtoBuf.ProtoMember(16, Name=@"jskills", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public List<int> jskills
		{
			get { return this._jskills; }
		}

		/// <summary>
		/// Skill entries carry their own level and slots. jskills at field 16 is a separate int
		/// list, and nothing here links it to this one.
		/// </summary>
		[global::ProtoBuf.ProtoMember(17, Name=@"skills", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<Skill> skills
		{
			get { return this._skills; }
		}

		[global::ProtoBuf.ProtoMember(18, Name=@"cjs", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<Cj> cjs
		{
			get { return this._cjs; }
		}

		/// <summary>
		/// cjdots at field 19 is required like the other counters and is written even when 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(19, IsRequired = true, Name=@"cjdots", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int cjdots
		{
			get { return this._cjdots; }
			set { this._cjdots = value; }
		}

		/// <summary>
		/// Unknown fields sent under a newer User schema are kept in extensionObject rather than
		/// dropped.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
