/*
 * A protobuf-net message holding one required integer, mapsize, in field 1.
 */
using System;

namespace protobuf
{
	/// <summary>
	/// Map size push.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Server259")]
	public partial class Server259 : global::ProtoBuf.IExtensible
	{
		private int _mapsize;
		private global::ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// mapsize is varint encoded: a value of 100 takes one byte after the key, while 200 takes
		/// two.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"mapsize", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int mapsize
		{
			get { return this._mapsize; }
			set { this._mapsize = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
