/*
 * Carries a required map integer at tag 1 and two repeated lists for protobuf-net: Zy messages at
 * tag 2 and WarUser messages at tag 3. Both lists belong to the instance and are filled in place
 * when decoding, in the order the entries appear on the wire.
 */
using System;
using System.Collections.Generic;	// used for List<>

namespace protobuf
{
	/// <summary>
	/// Battle start push: map, resource points and all fighters.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Server212")]
	public partial class Server212 : global::ProtoBuf.IExtensible
	{
		private int _map;
		private readonly List<Zy> _zys = new List<Zy>();
		/// <summary>
		/// Independent of zys; either list can be empty while the other has entries, and an empty
		/// list sends no tag.
		/// </summary>
		private readonly List<WarUser> _warusers = new List<WarUser>();
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"map", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int map
		{
			get { return this._map; }
			set { this._map = value; }
		}

		[global::ProtoBuf.ProtoMember(2, Name=@"zys", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<Zy> zys
		{
			get { return this._zys; }
		}

		[global::ProtoBuf.ProtoMember(3, Name=@"warusers", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<WarUser> warusers
		{
			get { return this._warusers; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
