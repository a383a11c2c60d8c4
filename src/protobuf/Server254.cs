/*
 * Describes a whole map setup in one protobuf-net message: two required integers for map and
 * submap, then six repeated lists of nested messages. The fighters are WarUser entries and the
 * shops are XyWh entries. Items, buffs, exps and coins all share the XyId type but sit under
 * separate field numbers 5 to 8, so the field number alone decides which list an entry joins.
 */
using System;
using System.Collections.Generic;	// used for List<>

namespace protobuf
{
	/// <summary>
	/// Survival battle start: map, fighters and the objects on the map.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Server254")]
	public partial class Server254 : global::ProtoBuf.IExtensible
	{
		private int _map;
		private int _submap;
		/// <summary>
		/// All six lists are readonly and created with the object, so none is ever null;
		/// deserialization appends to them, and an empty list is absent from the wire.
		/// </summary>
		private readonly List<WarUser> _warusers = new List<WarUser>();
		private readonly List<XyWh> _shops = new List<XyWh>();
		private readonly List<XyId> _items = new List<XyId>();
		private readonly List<XyId> _buffs = new List<XyId>();
		private readonly List<XyId> _exps = new List<XyId>();
		private readonly List<XyId> _coins = new List<XyId>();
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"map", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int map
		{
			get { return this._map; }
			set { this._map = value; }
		}

		/// <summary>
		/// submap is written even when it is 0, because IsRequired is set.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"submap", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int submap
		{
			get { return this._submap; }
			set { this._submap = value; }
		}

		[global::ProtoBuf.ProtoMember(3, Name=@"warusers", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<WarUser> warusers
		{
			get { return this._warusers; }
		}

		[global::ProtoBuf.ProtoMember(4, Name=@"shops", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<XyWh> shops
		{
			get { return this._shops; }
		}

		[global::ProtoBuf.ProtoMember(5, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<XyId> items
		{
			get { return this._items; }
		}

		[global::ProtoBuf.ProtoMember(6, Name=@"buffs", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<XyId> buffs
		{
			get { return this._buffs; }
		}

		/// <summary>
		/// Entries for field 7 arrive under key byte 0x3A; changing this number would put them into
		/// a different list on the reading side.
		/// </summary>
		[global::ProtoBuf.ProtoMember(7, Name=@"exps", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<XyId> exps
		{
			get { return this._exps; }
		}

		[global::ProtoBuf.ProtoMember(8, Name=@"coins", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<XyId> coins
		{
			get { return this._coins; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
