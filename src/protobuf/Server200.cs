/*
 * Defines a protobuf-net message that pairs a required status with an optional Room. Server202 and
 * Server203 use the same layout under other contract names.
 */
using System;

namespace protobuf
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="Server200")]
	public class Server200 : global::ProtoBuf.IExtensible
	{
		private int _status;
		/// <summary>
		/// room starts null. protobuf-net omits field 2 while room is null and leaves it null when
		/// a decoded message lacks that field, so callers must check room before use.
		/// </summary>
		private Room _room = null;
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int status
		{
			get { return this._status; }
			set { this._status = value; }
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="room", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(Room))]
		public Room room
		{
			get { return this._room; }
			set { this._room = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
