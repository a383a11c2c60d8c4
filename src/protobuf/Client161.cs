/*
 * Defines a protobuf-net message with one required int, body, at field 1.
 */
using System;

namespace protobuf
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="Client161")]
	public class Client161 : global::ProtoBuf.IExtensible
	{
		private int _body;
		private global::ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// IsRequired makes protobuf-net write body even when it is 0, as the two bytes 08 00.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="body", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int body
		{
			get { return this._body; }
			set { this._body = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
