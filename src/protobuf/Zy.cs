/*
 * Two-field message: an int id at field 1 and a string xy at field 2.
 */
using System;

namespace protobuf
{
	/// <summary>
	/// A resource point on the battle map.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Zy")]
	public partial class Zy : global::ProtoBuf.IExtensible
	{
		private int _id;
		private string _xy;
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int id
		{
			get { return this._id; }
			set { this._id = value; }
		}

		/// <summary>
		/// xy is kept as text, so this class does not check its format, and it starts null on a new
		/// Zy.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"xy", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string xy
		{
			get { return this._xy; }
			set { this._xy = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
