/*
 * Holds three required integers, uid, type and time, at tags 1 to 3 for protobuf-net. Each one is
 * written as a plain varint on every send, even when it is zero.
 */
using System;

namespace protobuf
{
	/// <summary>
	/// Rest state push.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Server223")]
	public partial class Server223 : global::ProtoBuf.IExtensible
	{
		private int _uid;
		private int _type;
		private int _time;
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int uid
		{
			get { return this._uid; }
			set { this._uid = value; }
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int type
		{
			get { return this._type; }
			set { this._type = value; }
		}

		/// <summary>
		/// The key byte for tag 3 is 0x18, so a time of 1000 encodes as 0x18 0xE8 0x07, while a
		/// negative time would take ten bytes after the key.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int time
		{
			get { return this._time; }
			set { this._time = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
