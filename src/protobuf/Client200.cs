/*
 * Defines a protobuf-net message with five required fields: map (1), name (2), password (3), rid
 * (4) and lx (5). The ints are written as varints and the strings as length-prefixed UTF-8.
 */
using System;

namespace protobuf
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="Client200")]
	public class Client200 : global::ProtoBuf.IExtensible
	{
		private int _map;
		private string _name;
		private string _password;
		private int _rid;
		private int _lx;
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="map", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int map
		{
			get { return this._map; }
			set { this._map = value; }
		}

		/// <summary>
		/// Strings are length-delimited. For example, name "ab" is written as 12 02 61 62: the key
		/// for field 2 with wire type 2, then the length, then the bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string name
		{
			get { return this._name; }
			set { this._name = value; }
		}

		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="password", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string password
		{
			get { return this._password; }
			set { this._password = value; }
		}

		/// <summary>
		/// rid and lx use field numbers 4 and 5, so their keys are 0x20 and 0x28. Renumbering any
		/// field breaks decoding against the other side's contract.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="rid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int rid
		{
			get { return this._rid; }
			set { this._rid = value; }
		}

		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name="lx", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int lx
		{
			get { return this._lx; }
			set { this._lx = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
