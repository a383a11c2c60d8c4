/*
 * Defines a protobuf-net message with a required status and a repeated int list, bodys, at field
 * 2.
 */
using System;
using System.Collections.Generic;	// used for List<>

namespace protobuf
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="Server160")]
	public class Server160 : global::ProtoBuf.IExtensible
	{
		private int _status;
		private global::ProtoBuf.IExtension extensionObject;
		private readonly List<int> _bodys = new List<int>();

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int status
		{
			get { return this._status; }
			set { this._status = value; }
		}
		/// <summary>
		/// bodys is not packed, so each int is written with its own key. For example, bodys [1, 2]
		/// encodes as 10 01 10 02, and an empty list writes nothing.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, Name="bodys", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public List<int> bodys
		{
			get { return this._bodys; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
