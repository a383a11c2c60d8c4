/*
 * Battle-side message of 25 required scalars and two get-only lists: an int uid, the strings
 * nickname and xy, and int stats from group to mpRec, followed by repeated Item and Equip entries.
 * Every int scalar is written even when 0, while the lists at fields 26 and 27 write nothing when
 * empty. protobuf-net fills the lists in place, so callers add to them rather than assign them.
 */
using System;
using System.Collections.Generic;	// used for List<>

namespace protobuf
{
	/// <summary>
	/// A fighter in battle: identity, grid position xy ("x,y"), stats, items and equipment.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WarUser")]
	public partial class WarUser : global::ProtoBuf.IExtensible
	{
		private int _uid;
		private string _nickname;
		private int _group;
		private int _subteam;
		private int _type;
		private int _ulx;
		private int _level;
		private string _xy;
		private int _time;
		private int _view;
		private int _hp;
		private int _maxhp;
		private int _mp;
		private int _maxmp;
		private int _act;
		private int _move;
		private int _phyAtk;
		private int _magAtk;
		private int _phyDef;
		private int _magDef;
		private int _cri;
		private int _criValue;
		private int _conRes;
		private int _hpRec;
		private int _mpRec;
		private readonly List<Item> _items = new List<Item>();
		private readonly List<Equip> _equips = new List<Equip>();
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

		/// <summary>
		/// group and subteam are independent ints. Nothing in this class checks that a subteam
		/// belongs to its group.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"group", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int group
		{
			get { return this._group; }
			set { this._group = value; }
		}

		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"subteam", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int subteam
		{
			get { return this._subteam; }
			set { this._subteam = value; }
		}

		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int type
		{
			get { return this._type; }
			set { this._type = value; }
		}

		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"ulx", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int ulx
		{
			get { return this._ulx; }
			set { this._ulx = value; }
		}

		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int level
		{
			get { return this._level; }
			set { this._level = value; }
		}

		/// <summary>
		/// xy is a string rather than two ints, so parsing and checking it falls to the code that
		/// reads it.
		/// </summary>
		[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"xy", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string xy
		{
			get { return this._xy; }
			set { this._xy = value; }
		}

		/// <summary>
		/// time is an int32 varint, so values needing more than 31 bits do not fit.
		/// </summary>
		[global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int time
		{
			get { return this._time; }
			set { this._time = value; }
		}

		[global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"view", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int view
		{
			get { return this._view; }
			set { this._view = value; }
		}

		/// <summary>
		/// hp and maxhp are sent as separate fields, and this class does not keep hp at or below
		/// maxhp. The same holds for mp and maxmp.
		/// </summary>
		[global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int hp
		{
			get { return this._hp; }
			set { this._hp = value; }
		}

		[global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"maxhp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int maxhp
		{
			get { return this._maxhp; }
			set { this._maxhp = value; }
		}

		[global::ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"mp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int mp
		{
			get { return this._mp; }
			set { this._mp = value; }
		}

		[global::ProtoBuf.ProtoMember(14, IsRequired = true, Name=@"maxmp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int maxmp
		{
			get { return this._maxmp; }
			set { this._maxmp = value; }
		}

		/// <summary>
		/// act and move are plain ints at fields 15 and 16. Field 16 and every later field have
		/// two-byte tags, so each costs one byte more than the fields before it.
		/// </summary>
		[global::ProtoBuf.ProtoMember(15, IsRequired = true, Name=@"act", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int act
		{
			get { return this._act; }
			set { this._act = value; }
		}

		[global::ProtoBuf.ProtoMember(16, IsRequired = true, Name=@"move", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int move
		{
			get { return this._move; }
			set { this._move = value; }
		}

		/// <summary>
		/// The four attack and defence values at fields 17 to 20 are independent ints with no
		/// bounds set here.
		/// </summary>
		[global::ProtoBuf.ProtoMember(17, IsRequired = true, Name=@"phyAtk", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int phyAtk
		{
			get { return this._phyAtk; }
			set { this._phyAtk = value; }
		}

		[global::ProtoBuf.ProtoMember(18, IsRequired = true, Name=@"magAtk", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int magAtk
		{
			get { return this._magAtk; }
			set { this._magAtk = value; }
		}

		[global::ProtoBuf.ProtoMember(19, IsRequired = true, Name=@"phyDef", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int phyDef
		{
			get { return this._phyDef; }
			set { this._phyDef = value; }
		}

		[global::ProtoBuf.ProtoMember(20, IsRequired = true, Name=@"magDef", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int magDef
		{
			get { return this._magDef; }
			set { this._magDef = value; }
		}

		/// <summary>
		/// cri and criValue are separate fields. This class neither ties one to the other nor sets
		/// a scale for either.
		/// </summary>
		[global::ProtoBuf.ProtoMember(21, IsRequired = true, Name=@"cri", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int cri
		{
			get { return this._cri; }
			set { this._cri = value; }
		}

		[global::ProtoBuf.ProtoMember(22, IsRequired = true, Name=@"criValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int criValue
		{
			get { return this._criValue; }
			set { this._criValue = value; }
		}

		[global::ProtoBuf.ProtoMember(23, IsRequired = true, Name=@"conRes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int conRes
		{
			get { return this._conRes; }
			set { this._conRes = value; }
		}

		/// <summary>
		/// hpRec and mpRec close the required block. Even with a value of zero, each still costs a
		/// two-byte tag plus one byte, three bytes in all.
		/// </summary>
		[global::ProtoBuf.ProtoMember(24, IsRequired = true, Name=@"hpRec", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int hpRec
		{
			get { return this._hpRec; }
			set { this._hpRec = value; }
		}

		[global::ProtoBuf.ProtoMember(25, IsRequired = true, Name=@"mpRec", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int mpRec
		{
			get { return this._mpRec; }
			set { this._mpRec = value; }
		}

		/// <summary>
		/// items and equips are get-only lists that protobuf-net fills in place. Each element is an
		/// embedded message preceded by a two-byte tag and its length.
		/// </summary>
		[global::ProtoBuf.ProtoMember(26, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<Item> items
		{
			get { return this._items; }
		}

		[global::ProtoBuf.ProtoMember(27, Name=@"equips", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<Equip> equips
		{
			get { return this._equips; }
		}

		/// <summary>
		/// Unknown fields are parked in extensionObject, which is created only when createIfMissing
		/// is true.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
