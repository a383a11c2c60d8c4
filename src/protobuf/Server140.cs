/*
 * Defines a protobuf-net message that wraps one DayTask at field 1, encoded as a length-prefixed
 * sub-message.
 */
using System;

namespace protobuf
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="Server140")]
	public class Server140 : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// _task has no initializer and stays null until it is set or decoded. Unlike in Server141
		/// and Server142, the member is marked required here, not optional.
		/// </summary>
		private DayTask _task;
		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="task", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public DayTask task
		{
			get { return this._task; }
			set { this._task = value; }
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
	}

}
