/*
 * A protobuf-net message that wraps one required WarUser at tag 1, encoded as a length-prefixed
 * nested message.
 */
using System;
using ProtoBuf;

namespace protobuf {
    [Serializable, ProtoContract(Name = @"Server245")]
    public class Server245 : IExtensible {
        /// <summary>
        /// Starts null, and the class never creates a WarUser itself, so one must be assigned or
        /// read from the wire before use.
        /// </summary>
        private WarUser _user;
        [ProtoMember(1, IsRequired = true, Name = @"user", DataFormat = DataFormat.Default)]
        public WarUser user {
            get { return _user; }
            set { _user = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
