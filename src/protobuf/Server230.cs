/*
 * Reports one skill result as a protobuf-net message: the skill, the acting uid, a flag and a
 * repeated list of WarUser entries. The three integers are required fields 1 to 3. The list is
 * field 4 and has no setter, so the serializer fills the list the class creates.
 */
using System;
using System.Collections.Generic;	// used for List<>

namespace protobuf
{
	/// <summary>
	/// Skill damage push: each kill holds a target uid and its hp after the hit.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Server230")]
	public partial class Server230 : global::ProtoBuf.IExtensible
	{
		private int _skill;
		private int _uid;
		private int _bjflag;
		/// <summary>
		/// The list is readonly and created up front, so kills is never null; an empty list writes
		/// nothing, and reading appends each WarUser in arrival order.
		/// </summary>
		private readonly List<WarUser> _kills = new List<WarUser>();
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"skill", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int skill
		{
			get { return this._skill; }
			set { this._skill = value; }
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int uid
		{
			get { return this._uid; }
			set { this._uid = value; }
		}

		/// <summary>
		/// bjflag is written even when it is 0, since IsRequired is set.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"bjflag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int bjflag
		{
			get { return this._bjflag; }
			set { this._bjflag = value; }
		}

		[global::ProtoBuf.ProtoMember(4, Name=@"kills", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<WarUser> kills
		{
			get { return this._kills; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
