/*
 * A protobuf-net message with a required int id at tag 1 and a required int group at tag 2.
 */
using System;

namespace protobuf
{
	/// <summary>
	/// Mine room join request.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Client271")]
	public partial class Client271 : global::ProtoBuf.IExtensible
	{
		private int _id;
		private int _group;
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int id
		{
			get { return this._id; }
			set { this._id = value; }
		}

		/// <summary>
		/// group is a varint: a value of 2 encodes as 0x10 0x02, which is tag 2 with wire type 0
		/// followed by the value.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"group", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int group
		{
			get { return this._group; }
			set { this._group = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
