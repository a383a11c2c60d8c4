/*
 * Defines a protobuf-net message with two required ints, status at field 1 and body at field 2,
 * each written as a varint.
 */
using System;

namespace protobuf
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="Server162")]
	public class Server162 : global::ProtoBuf.IExtensible
	{
		private int _status;
		private int _body;
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int status
		{
			get { return this._status; }
			set { this._status = value; }
		}

		/// <summary>
		/// body is written even when it is 0. For example, status=1 and body=0 encode as 08 01 10
		/// 00.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="body", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int body
		{
			get { return this._body; }
			set { this._body = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
