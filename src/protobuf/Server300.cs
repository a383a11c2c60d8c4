/*
 * Four-int message: a status value followed by id, cash and coin, each a varint under field
 * numbers 1 to 4.
 */
using System;

namespace protobuf
{
	/// <summary>
	/// Skill unlock reply.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Server300")]
	public partial class Server300 : global::ProtoBuf.IExtensible
	{
		private int _status;
		private int _id;
		private int _cash;
		private int _coin;
		private global::ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// Status sits at field 1. Because it is marked required, the encoded message carries it
		/// even when it is 0 rather than leaving it to the reader's default.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int status
		{
			get { return this._status; }
			set { this._status = value; }
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int id
		{
			get { return this._id; }
			set { this._id = value; }
		}

		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"cash", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int cash
		{
			get { return this._cash; }
			set { this._cash = value; }
		}

		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"coin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int coin
		{
			get { return this._coin; }
			set { this._coin = value; }
		}

		/// <summary>
		/// Explicit IExtensible member: protobuf-net keeps fields it does not know in
		/// extensionObject and creates that holder only when createIfMissing is true, so unknown
		/// field numbers survive a read followed by a rewrite.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
