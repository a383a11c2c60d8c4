/*
 * Carries a required uid at tag 1, a repeated list of strings at tag 2 and a required time integer
 * at tag 3, for protobuf-net. Each string in xys is sent as its own length-prefixed UTF-8 field,
 * and the list keeps the order in which the entries arrive.
 */
using System;
using System.Collections.Generic;	// used for List<>

namespace protobuf
{
	/// <summary>
	/// Move path push: the keys to walk and the delay in ms.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Server221")]
	public partial class Server221 : global::ProtoBuf.IExtensible
	{
		private int _uid;
		/// <summary>
		/// Never null; a message with no tag-2 entries leaves it empty.
		/// </summary>
		private readonly List<string> _xys = new List<string>();
		private int _time;
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int uid
		{
			get { return this._uid; }
			set { this._uid = value; }
		}

		[global::ProtoBuf.ProtoMember(2, Name=@"xys", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<string> xys
		{
			get { return this._xys; }
		}

		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int time
		{
			get { return this._time; }
			set { this._time = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
