/*
 * Carries rid as a 32-bit varint on tag 1 and pid as a 64-bit varint on tag 2, so a pid above int
 * range is sent whole.
 */
using System;

namespace protobuf
{
	/// <summary>
	/// Sell request.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Client110")]
	public partial class Client110 : global::ProtoBuf.IExtensible
	{
		private int _rid;
		private long _pid;
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int rid
		{
			get { return this._rid; }
			set { this._rid = value; }
		}

		/// <summary>
		/// Assigning an int widens without loss; reading pid back into an int needs an explicit
		/// cast that can drop high bits.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"pid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long pid
		{
			get { return this._pid; }
			set { this._pid = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
