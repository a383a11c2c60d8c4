/*
 * A protobuf-net message with a required int status at tag 1 and a repeated list of RoomB messages
 * at tag 2.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace protobuf {
    [Serializable, ProtoContract(Name = @"Server270")]
    public class Server270 : IExtensible {
        private int _status;
        [ProtoMember(1, IsRequired = true, Name = @"status", DataFormat = DataFormat.TwosComplement)]
        public int status {
            get { return _status; }
            set { _status = value; }
        }
        /// <summary>
        /// Each RoomB is a separately tagged nested message. An empty list writes no tag 2, so a
        /// reader gets an empty list, not null.
        /// </summary>
        private readonly List<RoomB> _rooms = new List<RoomB>();
        [ProtoMember(2, Name = @"rooms", DataFormat = DataFormat.Default)]
        public List<RoomB> rooms { get { return _rooms; } }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
