/*
 * A protobuf-net message carrying a required int id at tag 1 and a required string msg at tag 2.
 * Because both are required, protobuf-net writes each one on every serialize, even when it holds
 * its default value.
 */
using System;

namespace protobuf
{
	/// <summary>
	/// Room chat request.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Client207")]
	public partial class Client207 : global::ProtoBuf.IExtensible
	{
		private int _id;
		private string _msg;
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int id
		{
			get { return this._id; }
			set { this._id = value; }
		}

		/// <summary>
		/// Tag 2 travels as a length-prefixed UTF-8 string. The peer matches fields by tag number,
		/// not by property name.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"msg", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string msg
		{
			get { return this._msg; }
			set { this._msg = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
