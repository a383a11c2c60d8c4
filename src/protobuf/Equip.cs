/*
 * A protobuf-net record of int id, 64-bit pid and int status at tags 1, 2 and 3, all required. It
 * has the same tags and wire types as Client258 and Client289.
 */
using System;

namespace protobuf
{
	/// <summary>
	/// An equipment piece carried in battle; pid is the 64-bit pickup id.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Equip")]
	public partial class Equip : global::ProtoBuf.IExtensible
	{
		private int _id;
		/// <summary>
		/// pid is a long, so values above int.MaxValue are kept. For example, 2147483648 encodes as
		/// a five-byte varint.
		/// </summary>
		private long _pid;
		private int _status;
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int id
		{
			get { return this._id; }
			set { this._id = value; }
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"pid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long pid
		{
			get { return this._pid; }
			set { this._pid = value; }
		}

		/// <summary>
		/// Required, so a status of 0 still appears on the wire as 0x18 0x00.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int status
		{
			get { return this._status; }
			set { this._status = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
