/*
 * A protobuf-net message of three required ints at tags 1 to 3 (uid, hp and mp), all written as
 * varints.
 */
using System;
using ProtoBuf;

namespace protobuf {
    [Serializable, ProtoContract(Name = @"Server263")]
    public class Server263 : IExtensible {
        private int _uid;
        [ProtoMember(1, IsRequired = true, Name = @"uid", DataFormat = DataFormat.TwosComplement)]
        public int uid {
            get { return _uid; }
            set { _uid = value; }
        }
        /// <summary>
        /// hp and mp are ints with no range check here. Negative values are accepted and cost ten
        /// bytes each on the wire.
        /// </summary>
        private int _hp;
        [ProtoMember(2, IsRequired = true, Name = @"hp", DataFormat = DataFormat.TwosComplement)]
        public int hp {
            get { return _hp; }
            set { _hp = value; }
        }
        private int _mp;
        [ProtoMember(3, IsRequired = true, Name = @"mp", DataFormat = DataFormat.TwosComplement)]
        public int mp {
            get { return _mp; }
            set { _mp = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
