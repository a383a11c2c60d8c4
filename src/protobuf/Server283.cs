/*
 * Returns a status and three resource totals (wood, stone and metal) as required integer fields 1
 * to 4 of a protobuf-net message. All four are written even when zero. Fields not declared here
 * are kept in the extension store.
 */
using System;

namespace protobuf
{
	/// <summary>
	/// Resource pickup reply: the new totals.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Server283")]
	public partial class Server283 : global::ProtoBuf.IExtensible
	{
		private int _status;
		private int _wood;
		private int _stone;
		private int _metal;
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int status
		{
			get { return this._status; }
			set { this._status = value; }
		}

		/// <summary>
		/// Each total is a plain varint: 127 fits in one byte after the key, while 128 needs two.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"wood", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int wood
		{
			get { return this._wood; }
			set { this._wood = value; }
		}

		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"stone", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int stone
		{
			get { return this._stone; }
			set { this._stone = value; }
		}

		/// <summary>
		/// metal is field 4, encoded behind key byte 0x20.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"metal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int metal
		{
			get { return this._metal; }
			set { this._metal = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
