/*
 * A protobuf-net message wrapping one required WarUser at tag 1, written as a length-prefixed
 * nested message.
 */
using System;
using ProtoBuf;

namespace protobuf {
    [Serializable, ProtoContract(Name = @"Server261")]
    public class Server261 : IExtensible {
        private WarUser _user;
        [ProtoMember(1, IsRequired = true, Name = @"user", DataFormat = DataFormat.Default)]
        public WarUser user {
            get { return _user; }
            set { _user = value; }
        }
        /// <summary>
        /// Extensible.GetExtensionObject allocates this on demand when createIfMissing is true.
        /// Otherwise it can stay null.
        /// </summary>
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
