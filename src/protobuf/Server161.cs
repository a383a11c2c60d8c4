/*
 * Defines a protobuf-net message with a required status (1), a repeated int list bodys (2) and a
 * required coin (3). It is the Server160 layout plus coin.
 */
using System;
using System.Collections.Generic;	// used for List<>

namespace protobuf
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="Server161")]
	public class Server161 : global::ProtoBuf.IExtensible
	{
		private int _status;
		private int _coin;
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// The list is created once and never replaced. protobuf-net appends decoded ints to it, so
		/// it stays empty until a message supplies field 2.
		/// </summary>
		private readonly List<int> _bodys = new List<int>();

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int status
		{
			get { return this._status; }
			set { this._status = value; }
		}
		[global::ProtoBuf.ProtoMember(2, Name="bodys", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public List<int> bodys
		{
			get { return this._bodys; }
		}

		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="coin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int coin
		{
			get { return this._coin; }
			set { this._coin = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
