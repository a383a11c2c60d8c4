/*
 * Four required varints: id at 1, the long pid at 2, and the coordinates x and y at 3 and 4. XyId
 * entries fill the coins list of Server294.
 */
using System;

namespace protobuf
{
	/// <summary>
	/// An object on the survival map at grid x,y; pid is its 64-bit pickup id.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"XyId")]
	public partial class XyId : global::ProtoBuf.IExtensible
	{
		private int _id;
		private long _pid;
		private int _x;
		private int _y;
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int id
		{
			get { return this._id; }
			set { this._id = value; }
		}

		/// <summary>
		/// pid is a long, so it holds ids past the int range. For example, 5,000,000,000 needs 33
		/// bits and so takes five bytes as a varint.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"pid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long pid
		{
			get { return this._pid; }
			set { this._pid = value; }
		}

		/// <summary>
		/// x and y are signed ints. Negative coordinates still encode but cost ten bytes each,
		/// while values from 0 to 127 take one.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"x", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int x
		{
			get { return this._x; }
			set { this._x = value; }
		}

		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"y", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int y
		{
			get { return this._y; }
			set { this._y = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
