/*
 * Holds one barrier record as protobuf-net sees it: three required fields on tags 1 to 3, plus a
 * holder for any unknown fields read from the wire.
 */
using System;

namespace protobuf
{
	/// <summary>
	/// A barrier on the battle grid.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Barrier")]
	public partial class Barrier : global::ProtoBuf.IExtensible
	{
		private int _bid;
		private string _xy;
		private int _hp;
		private global::ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// Tag 1 with TwosComplement is a plain varint, so bid 5 goes out as the bytes 08 05, and
		/// IsRequired makes a bid of 0 still get written.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"bid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int bid
		{
			get { return this._bid; }
			set { this._bid = value; }
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"xy", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string xy
		{
			get { return this._xy; }
			set { this._xy = value; }
		}

		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int hp
		{
			get { return this._hp; }
			set { this._hp = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
