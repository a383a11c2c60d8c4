/*
 * Pairs a uid with a view value as required integer fields 1 and 2 of a protobuf-net message.
 */
using System;

namespace protobuf
{
	/// <summary>
	/// View range change.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Server293")]
	public partial class Server293 : global::ProtoBuf.IExtensible
	{
		private int _uid;
		private int _view;
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int uid
		{
			get { return this._uid; }
			set { this._uid = value; }
		}

		/// <summary>
		/// view is written even at 0; as a varint, a value of 300 takes two bytes after the key
		/// byte 0x10.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"view", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int view
		{
			get { return this._view; }
			set { this._view = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
