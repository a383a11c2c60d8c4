/*
 * Carries a uid, a 64-bit pid and a type code as required fields 1 to 3 of a protobuf-net message.
 */
using System;

namespace protobuf
{
	/// <summary>
	/// Object taken push.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Server258")]
	public partial class Server258 : global::ProtoBuf.IExtensible
	{
		private int _uid;
		/// <summary>
		/// pid is a long, so it holds ids beyond the int range; as a varint, a value of 2^32 takes
		/// five bytes.
		/// </summary>
		private long _pid;
		private int _type;
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int uid
		{
			get { return this._uid; }
			set { this._uid = value; }
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"pid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long pid
		{
			get { return this._pid; }
			set { this._pid = value; }
		}

		/// <summary>
		/// type is a plain int in field 3, written even when it is 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int type
		{
			get { return this._type; }
			set { this._type = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
