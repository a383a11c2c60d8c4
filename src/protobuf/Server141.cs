/*
 * Defines a protobuf-net message with a required status (1), an optional DayTask (2), required
 * cash (3) and coin (4) ints, and a repeated list of Item entries (5). Apart from that list, the
 * layout is the same as Server142.
 */
using System;
using System.Collections.Generic;	// used for List<>

namespace protobuf
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="Server141")]
	public class Server141 : global::ProtoBuf.IExtensible
	{
		private int _status;
		/// <summary>
		/// task is null by default. With DefaultValue(null) and IsRequired=false, field 2 is left
		/// out when task is null, and a decoded instance stays null if the sender omitted it.
		/// </summary>
		private DayTask _task = null;
		private int _cash;
		private int _coin;
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// The list is get-only and created once, so protobuf-net decodes items by adding to it.
		/// Each Item is written as a separate field 5 entry with key 0x2A, and an empty list adds
		/// no bytes.
		/// </summary>
		private readonly List<Item> _items = new List<Item>();

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int status
		{
			get { return this._status; }
			set { this._status = value; }
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="task", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(DayTask))]
		public DayTask task
		{
			get { return this._task; }
			set { this._task = value; }
		}

		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="cash", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int cash
		{
			get { return this._cash; }
			set { this._cash = value; }
		}

		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="coin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int coin
		{
			get { return this._coin; }
			set { this._coin = value; }
		}
		[global::ProtoBuf.ProtoMember(5, Name="items", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<Item> items
		{
			get { return this._items; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
