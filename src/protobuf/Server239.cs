/*
 * Holds a single uid as the required field 1 of a protobuf-net message.
 */
using System;

namespace protobuf
{
	/// <summary>
	/// 3v3 win push.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Server239")]
	public partial class Server239 : global::ProtoBuf.IExtensible
	{
		private int _uid;
		private global::ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// The field is required, so a uid of 0 is still written, as the two bytes 0x08 0x00.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int uid
		{
			get { return this._uid; }
			set { this._uid = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
