/*
 * Sends a type code and an amount as two required varint fields on tags 1 and 2; a num of 0 is
 * still written because both members are required.
 */
using System;

namespace protobuf
{
	/// <summary>
	/// Add resources request.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Client0")]
	public partial class Client0 : global::ProtoBuf.IExtensible
	{
		private int _type;
		private int _num;
		private global::ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// With type 2 and num 300 the body is 08 02 10 AC 02, since 300 needs two varint bytes and
		/// field 2's key is 0x10.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int type
		{
			get { return this._type; }
			set { this._type = value; }
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int num
		{
			get { return this._num; }
			set { this._num = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
