/*
 * A protobuf-net message with one required int, uid, at tag 1.
 */
using System;
using ProtoBuf;

namespace protobuf {
    [Serializable, ProtoContract(Name = @"Server276")]
    public class Server276 : IExtensible {
        private int _uid;
        /// <summary>
        /// TwosComplement is the standard varint form. Values 0 through 127 fit in one byte, while
        /// any negative uid takes ten.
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
