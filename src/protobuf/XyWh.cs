/*
 * Four required int fields, x, y, w and h, written as varints at fields 1 to 4.
 */
using System;

namespace protobuf
{
	/// <summary>
	/// A rectangle on the battle grid.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"XyWh")]
	public partial class XyWh : global::ProtoBuf.IExtensible
	{
		private int _x;
		private int _y;
		private int _w;
		private int _h;
		private global::ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// This class places no bounds on the coordinates, so any int value round-trips unchanged.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"x", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int x
		{
			get { return this._x; }
			set { this._x = value; }
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"y", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int y
		{
			get { return this._y; }
			set { this._y = value; }
		}

		/// <summary>
		/// Nothing here rejects a zero or negative width or height. Also, x + w can overflow int
		/// when the values are near 2,147,483,647.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"w", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int w
		{
			get { return this._w; }
			set { this._w = value; }
		}

		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"h", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int h
		{
			get { return this._h; }
			set { this._h = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
