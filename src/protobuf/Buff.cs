/*
 * Carries a fighter's buff state as fifteen required protobuf fields: the fighter uid on tag 1,
 * the buff id string on tag 2, a time on tag 3, then twelve integer stat values on tags 4 to 15.
 * Every int uses TwosComplement varints, so small positive values stay short while any negative
 * stat costs ten bytes on the wire. Unknown tags read from an incoming message are kept by the
 * extension object instead of being dropped.
 */
using System;

namespace protobuf
{
	/// <summary>
	/// Stat changes on one fighter; buffids is a '|' separated list, sent as "" when empty.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Buff")]
	public partial class Buff : global::ProtoBuf.IExtensible
	{
		private int _uid;
		private string _buffids;
		private int _time;
		private int _act;
		private int _move;
		private int _view;
		private int _phyAtk;
		private int _magAtk;
		private int _phyDef;
		private int _magDef;
		private int _cri;
		private int _criValue;
		private int _conRes;
		private int _hpRec;
		private int _mpRec;
		/// <summary>
		/// Stays null until GetExtensionObject is called with createIfMissing true, so a message
		/// with no unknown fields allocates nothing extra.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// The server matches the tag number, not the property name; uid 7 is written as the key
		/// byte 08 followed by 07.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int uid
		{
			get { return this._uid; }
			set { this._uid = value; }
		}

		/// <summary>
		/// Length-delimited string on tag 2: key byte 0x12 ((2 &lt;&lt; 3) | 2), then the UTF-8
		/// byte count, then the bytes, so "3|8" goes out as 12 03 followed by its three characters.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"buffids", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string buffids
		{
			get { return this._buffids; }
			set { this._buffids = value; }
		}

		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int time
		{
			get { return this._time; }
			set { this._time = value; }
		}

		/// <summary>
		/// Tags 4 to 15 must match the server's schema; reordering these declarations changes
		/// nothing on the wire, but renumbering a tag does.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"act", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int act
		{
			get { return this._act; }
			set { this._act = value; }
		}

		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"move", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int move
		{
			get { return this._move; }
			set { this._move = value; }
		}

		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"view", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int view
		{
			get { return this._view; }
			set { this._view = value; }
		}

		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"phyAtk", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int phyAtk
		{
			get { return this._phyAtk; }
			set { this._phyAtk = value; }
		}

		[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"magAtk", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int magAtk
		{
			get { return this._magAtk; }
			set { this._magAtk = value; }
		}

		[global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"phyDef", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int phyDef
		{
			get { return this._phyDef; }
			set { this._phyDef = value; }
		}

		[global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"magDef", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int magDef
		{
			get { return this._magDef; }
			set { this._magDef = value; }
		}

		[global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"cri", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int cri
		{
			get { return this._cri; }
			set { this._cri = value; }
		}

		[global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"criValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int criValue
		{
			get { return this._criValue; }
			set { this._criValue = value; }
		}

		[global::ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"conRes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int conRes
		{
			get { return this._conRes; }
			set { this._conRes = value; }
		}

		[global::ProtoBuf.ProtoMember(14, IsRequired = true, Name=@"hpRec", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int hpRec
		{
			get { return this._hpRec; }
			set { this._hpRec = value; }
		}

		[global::ProtoBuf.ProtoMember(15, IsRequired = true, Name=@"mpRec", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int mpRec
		{
			get { return this._mpRec; }
			set { this._mpRec = value; }
		}

		/// <summary>
		/// protobuf-net calls this explicit interface method to get the stored extension, creating
		/// it on demand, so unknown fields survive a read and are written again on the next
		/// serialize.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
