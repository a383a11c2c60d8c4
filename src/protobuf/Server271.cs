/*
 * A protobuf-net message of three required ints at tags 1 to 3: status, cash and coin.
 */
using System;
using ProtoBuf;

namespace protobuf {
    [Serializable, ProtoContract(Name = @"Server271")]
    public class Server271 : IExtensible {
        /// <summary>
        /// IsRequired means each of these ints is written even at 0. Without it, protobuf-net would
        /// leave zero values off the wire.
        /// </summary>
        private int _status;
        [ProtoMember(1, IsRequired = true, Name = @"status", DataFormat = DataFormat.TwosComplement)]
        public int status {
            get { return _status; }
            set { _status = value; }
        }
        private int _cash;
        [ProtoMember(2, IsRequired = true, Name = @"cash", DataFormat = DataFormat.TwosComplement)]
        public int cash {
            get { return _cash; }
            set { _cash = value; }
        }
        private int _coin;
        [ProtoMember(3, IsRequired = true, Name = @"coin", DataFormat = DataFormat.TwosComplement)]
        public int coin {
            get { return _coin; }
            set { _coin = value; }
        }
        private IExtension extensionObject;

        /// <summary>
        /// With createIfMissing false, this returns the current storage, which may be null, without
        /// allocating any.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
