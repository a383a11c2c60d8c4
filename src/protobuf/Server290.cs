/*
 * Reports a subteam and six counters as seven required integer fields, numbered 1 to 7, of a
 * protobuf-net message. Each field is written even at 0, so a full message always carries all
 * seven keys. num1 to num6 map to field numbers 2 to 7.
 */
using System;

namespace protobuf
{
	/// <summary>
	/// Survival result.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Server290")]
	public partial class Server290 : global::ProtoBuf.IExtensible
	{
		private int _subteam;
		private int _num1;
		private int _num2;
		private int _num3;
		private int _num4;
		private int _num5;
		private int _num6;
		private global::ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// subteam takes field 1, which shifts each counter's field number one above the number in
		/// its name.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"subteam", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int subteam
		{
			get { return this._subteam; }
			set { this._subteam = value; }
		}

		/// <summary>
		/// num1 is field 2, with key byte 0x10; a reader that used 1 for it would put this value
		/// into subteam.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"num1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int num1
		{
			get { return this._num1; }
			set { this._num1 = value; }
		}

		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"num2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int num2
		{
			get { return this._num2; }
			set { this._num2 = value; }
		}

		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"num3", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int num3
		{
			get { return this._num3; }
			set { this._num3 = value; }
		}

		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"num4", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int num4
		{
			get { return this._num4; }
			set { this._num4 = value; }
		}

		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"num5", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int num5
		{
			get { return this._num5; }
			set { this._num5 = value; }
		}

		/// <summary>
		/// num6 is field 7, with key byte 0x38, and is the last field declared here.
		/// </summary>
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"num6", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int num6
		{
			get { return this._num6; }
			set { this._num6 = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
