/*
 * Carries an id, a type and lx as three required varints on tags 1 to 3. Every field is written on
 * each serialize, so the body is six bytes when all three values lie between 0 and 127.
 */
using System;

namespace protobuf
{
	/// <summary>
	/// Strengthen request.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Client111")]
	public partial class Client111 : global::ProtoBuf.IExtensible
	{
		private int _id;
		private int _type;
		private int _lx;
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int id
		{
			get { return this._id; }
			set { this._id = value; }
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int type
		{
			get { return this._type; }
			set { this._type = value; }
		}

		/// <summary>
		/// The key for lx is 0x18; the property name serves only as the schema name, and the wire
		/// carries the tag alone.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"lx", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int lx
		{
			get { return this._lx; }
			set { this._lx = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
