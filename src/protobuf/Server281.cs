/*
 * A protobuf-net message with a required int type at tag 1 and a required long num at tag 2.
 */
using System;
using ProtoBuf;

namespace protobuf {
    [Serializable, ProtoContract(Name = @"Server281")]
    public class Server281 : IExtensible {
        private int _type;
        [ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public int type {
            get { return _type; }
            set { _type = value; }
        }
        /// <summary>
        /// num is 64-bit, so it can hold values past int.MaxValue. For example, 3,000,000,000 needs
        /// 32 bits and so takes five 7-bit varint bytes.
        /// </summary>
        private long _num;
        [ProtoMember(2, IsRequired = true, Name = @"num", DataFormat = DataFormat.TwosComplement)]
        public long num {
            get { return _num; }
            set { _num = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
