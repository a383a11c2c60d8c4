/*
 * Message with a status, an optional Skill and two ints, id and num, at fields 3 and 4. The field
 * numbers, not the property names, go on the wire.
 */
using System;

namespace protobuf
{
	/// <summary>
	/// Skill strengthen reply.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Server302")]
	public partial class Server302 : global::ProtoBuf.IExtensible
	{
		private int _status;
		private Skill _skill = null;
		private int _id;
		private int _num;
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int status
		{
			get { return this._status; }
			set { this._status = value; }
		}

		/// <summary>
		/// Not required, so it may be left null. The fields after it keep their own numbers, so
		/// leaving it out shifts nothing in the encoding.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"skill", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public Skill skill
		{
			get { return this._skill; }
			set { this._skill = value; }
		}

		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int id
		{
			get { return this._id; }
			set { this._id = value; }
		}

		/// <summary>
		/// Field numbers 1 to 4 must match the other side's schema. Renaming num leaves the
		/// encoding unchanged, while changing the 4 breaks reading.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int num
		{
			get { return this._num; }
			set { this._num = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
