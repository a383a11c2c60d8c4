/*
 * Three-int message: an id, an hp value and a status, each a required varint at fields 1 to 3.
 */
using System;

namespace protobuf
{
	/// <summary>
	/// A crystal in a mine room.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Sj")]
	public partial class Sj : global::ProtoBuf.IExtensible
	{
		private int _id;
		private int _hp;
		private int _status;
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int id
		{
			get { return this._id; }
			set { this._id = value; }
		}

		/// <summary>
		/// hp is a signed int32 with no range check here. A negative value is still accepted and
		/// costs ten bytes under TwosComplement.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int hp
		{
			get { return this._hp; }
			set { this._hp = value; }
		}

		/// <summary>
		/// Status is a bare int. This class gives its values no meaning, so any interpretation
		/// lives with the code that reads it.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int status
		{
			get { return this._status; }
			set { this._status = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
