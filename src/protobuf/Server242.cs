/*
 * A protobuf-net message holding one required int, uid, at tag 1, written as a plain varint.
 */
using System;
using ProtoBuf;

namespace protobuf {
    [Serializable, ProtoContract(Name = @"Server242")]
    public class Server242 : IExtensible {
        private int _uid;
        /// <summary>
        /// IsRequired makes the serializer write uid even when it is 0, so tag 1 is present in
        /// every encoded message.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"uid", DataFormat = DataFormat.TwosComplement)]
        public int uid {
            get { return _uid; }
            set { _uid = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
