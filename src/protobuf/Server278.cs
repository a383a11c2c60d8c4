/*
 * A protobuf-net message with one required int, uid, at tag 1.
 */
using System;
using ProtoBuf;

namespace protobuf {
    [Serializable, ProtoContract(Name = @"Server278")]
    public class Server278 : IExtensible {
        private int _uid;
        [ProtoMember(1, IsRequired = true, Name = @"uid", DataFormat = DataFormat.TwosComplement)]
        public int uid {
            get { return _uid; }
            set { _uid = value; }
        }
        /// <summary>
        /// Unknown tags read from the wire are stored here, so re-serializing the message writes
        /// them back out.
        /// </summary>
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
