/*
 * Carries two ids as required varints: id on tag 1 and uid on tag 2. Both are plain ints, so they
 * are told apart only by tag, and neither can be left out of the body; id 4 with uid 9 serializes
 * to 08 04 10 09.
 */
using System;

namespace protobuf
{
	/// <summary>
	/// Kick request.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Client205")]
	public partial class Client205 : global::ProtoBuf.IExtensible
	{
		private int _id;
		private int _uid;
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int id
		{
			get { return this._id; }
			set { this._id = value; }
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int uid
		{
			get { return this._uid; }
			set { this._uid = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
