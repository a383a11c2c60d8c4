/*
 * Carries a status and two repeated integer lists for protobuf-net, ids at tag 2 and oids at tag
 * 3. The lists are not packed, so each element is written with its own tag and varint value, and
 * the order within each list is preserved.
 */
using System;
using System.Collections.Generic;	// used for List<>

namespace protobuf
{
	/// <summary>
	/// Equip/unequip reply: ids put on, oids taken off.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Server106")]
	public partial class Server106 : global::ProtoBuf.IExtensible
	{
		private int _status;
		/// <summary>
		/// Never null; an instance built for sending starts with both lists empty, and entries are
		/// added to the returned lists.
		/// </summary>
		private readonly List<int> _ids = new List<int>();
		private readonly List<int> _oids = new List<int>();
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int status
		{
			get { return this._status; }
			set { this._status = value; }
		}

		[global::ProtoBuf.ProtoMember(2, Name=@"ids", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public List<int> ids
		{
			get { return this._ids; }
		}

		[global::ProtoBuf.ProtoMember(3, Name=@"oids", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public List<int> oids
		{
			get { return this._oids; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
