/*
 * Defines a protobuf-net message with a required status (1), an optional DayTask (2), and required
 * cash (3) and coin (4) ints. It matches Server141 without the items list.
 */
using System;

namespace protobuf
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="Server142")]
	public class Server142 : global::ProtoBuf.IExtensible
	{
		private int _status;
		/// <summary>
		/// task stays null unless set. protobuf-net skips field 2 for a null task, so readers must
		/// allow task to be absent after decoding.
		/// </summary>
		private DayTask _task = null;
		private int _cash;
		private int _coin;
		private global::ProtoBuf.IExtension extensionObject;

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

		/// <summary>
		/// cash and coin are always written. For example, cash=0 and coin=5 add the bytes 18 00 20
		/// 05.
		/// </summary>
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

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
