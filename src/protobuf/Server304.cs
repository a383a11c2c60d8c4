/*
 * Message holding a status, a repeated list of Skill messages and two ints, cash and skilldots.
 * The list is get-only and protobuf-net fills it in place.
 */
using System;
using System.Collections.Generic;	// used for List<>

namespace protobuf
{
	/// <summary>
	/// Skill reset reply.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Server304")]
	public partial class Server304 : global::ProtoBuf.IExtensible
	{
		private int _status;
		private readonly List<Skill> _skills = new List<Skill>();
		private int _cash;
		private int _skilldots;
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int status
		{
			get { return this._status; }
			set { this._status = value; }
		}

		/// <summary>
		/// Each Skill is written as its own field-2 entry in list order, and an empty list writes
		/// nothing. Because the list is readonly, callers add to it or clear it rather than replace
		/// it.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, Name=@"skills", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<Skill> skills
		{
			get { return this._skills; }
		}

		/// <summary>
		/// Cash and skilldots are required ints at fields 3 and 4 and are written even when 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"cash", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int cash
		{
			get { return this._cash; }
			set { this._cash = value; }
		}

		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"skilldots", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int skilldots
		{
			get { return this._skilldots; }
			set { this._skilldots = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
