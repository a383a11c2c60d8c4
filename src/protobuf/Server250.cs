/*
 * A protobuf-net message of five required ints at tags 1 to 5: cash, coin, uid, addcash and
 * addcoin. Each is written even when it is zero, because IsRequired turns off protobuf-net's
 * skipping of default values. The class only stores these values and checks no relation between
 * cash and addcash or between coin and addcoin.
 */
using System;
using ProtoBuf;

namespace protobuf {
    [Serializable, ProtoContract(Name = @"Server250")]
    public class Server250 : IExtensible {
        private int _cash;
        /// <summary>
        /// This is an int varint, so values above int.MaxValue cannot be held, and negative values
        /// are sign-extended to ten bytes on the wire.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"cash", DataFormat = DataFormat.TwosComplement)]
        public int cash {
            get { return _cash; }
            set { _cash = value; }
        }
        private int _coin;
        [ProtoMember(2, IsRequired = true, Name = @"coin", DataFormat = DataFormat.TwosComplement)]
        public int coin {
            get { return _coin; }
            set { _coin = value; }
        }
        private int _uid;
        [ProtoMember(3, IsRequired = true, Name = @"uid", DataFormat = DataFormat.TwosComplement)]
        public int uid {
            get { return _uid; }
            set { _uid = value; }
        }
        private int _addcash;
        [ProtoMember(4, IsRequired = true, Name = @"addcash", DataFormat = DataFormat.TwosComplement)]
        public int addcash {
            get { return _addcash; }
            set { _addcash = value; }
        }
        private int _addcoin;
        [ProtoMember(5, IsRequired = true, Name = @"addcoin", DataFormat = DataFormat.TwosComplement)]
        public int addcoin {
            get { return _addcoin; }
            set { _addcoin = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
