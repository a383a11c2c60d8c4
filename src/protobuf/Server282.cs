/*
 * Returns four separate repeated lists of Sort entries as fields 1 to 4 of a protobuf-net message.
 * Each list is created with the object and has only a getter, so the serializer fills them in
 * place. An empty list is left off the wire.
 */
using System;
using System.Collections.Generic;	// used for List<>

namespace protobuf
{
	/// <summary>
	/// Battle ranking reply.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Server282")]
	public partial class Server282 : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The four lists share the type Sort and differ only by field number, so which list an
		/// entry lands in depends on numbers 1 to 4 matching the sender's.
		/// </summary>
		private readonly List<Sort> _sort1 = new List<Sort>();
		private readonly List<Sort> _sort2 = new List<Sort>();
		private readonly List<Sort> _sort3 = new List<Sort>();
		private readonly List<Sort> _sort4 = new List<Sort>();
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, Name=@"sort1", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<Sort> sort1
		{
			get { return this._sort1; }
		}

		[global::ProtoBuf.ProtoMember(2, Name=@"sort2", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<Sort> sort2
		{
			get { return this._sort2; }
		}

		[global::ProtoBuf.ProtoMember(3, Name=@"sort3", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<Sort> sort3
		{
			get { return this._sort3; }
		}

		[global::ProtoBuf.ProtoMember(4, Name=@"sort4", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<Sort> sort4
		{
			get { return this._sort4; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
