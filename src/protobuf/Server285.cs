/*
 * Wraps one optional nested WarUser as field 1 of a protobuf-net message.
 */
using System;

namespace protobuf
{
	/// <summary>
	/// Monster joined.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Server285")]
	public partial class Server285 : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The field starts null and IsRequired is false, so nothing is written until a WarUser is
		/// set, and a reader sees null if none arrived.
		/// </summary>
		private WarUser _waruser = null;
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"waruser", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public WarUser waruser
		{
			get { return this._waruser; }
			set { this._waruser = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
