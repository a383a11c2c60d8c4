/*
 * A protobuf-net message with a required WarUser at tag 1, followed by two required ints: num at
 * tag 2 and type at tag 3.
 */
using System;
using ProtoBuf;

namespace protobuf {
    [Serializable, ProtoContract(Name = @"Server277")]
    public class Server277 : IExtensible {
        /// <summary>
        /// Starts null and is never created by this class. It is encoded as a length-prefixed
        /// nested message under tag 1.
        /// </summary>
        private WarUser _waruser;
        [ProtoMember(1, IsRequired = true, Name = @"waruser", DataFormat = DataFormat.Default)]
        public WarUser waruser {
            get { return _waruser; }
            set { _waruser = value; }
        }
        private int _num;
        [ProtoMember(2, IsRequired = true, Name = @"num", DataFormat = DataFormat.TwosComplement)]
        public int num {
            get { return _num; }
            set { _num = value; }
        }
        private int _type;
        [ProtoMember(3, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public int type {
            get { return _type; }
            set { _type = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
