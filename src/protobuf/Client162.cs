/*
 * Defines a protobuf-net message with one required int, body, at field 1, laid out the same as
 * Client161 but under its own contract name.
 */
using System;

namespace protobuf
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="Client162")]
	public class Client162 : global::ProtoBuf.IExtensible
	{
		private int _body;
		private global::ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// body is a TwosComplement varint, so any negative value takes ten bytes on the wire.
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
