/*
 * Message of a nickname string, an int num and a long val at fields 1 to 3.
 */
using System;

namespace protobuf
{
	/// <summary>
	/// One ranking entry.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Sort")]
	public partial class Sort : global::ProtoBuf.IExtensible
	{
		private string _nickname;
		private int _num;
		private long _val;
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nickname", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string nickname
		{
			get { return this._nickname; }
			set { this._nickname = value; }
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int num
		{
			get { return this._num; }
			set { this._num = value; }
		}

		/// <summary>
		/// val is 64-bit, so it holds values above 2,147,483,647, where an int field would
		/// overflow. As a TwosComplement varint, a value up to 127 takes one byte and a negative
		/// value takes ten.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"val", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long val
		{
			get { return this._val; }
			set { this._val = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
