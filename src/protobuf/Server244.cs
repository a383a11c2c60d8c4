/*
 * A protobuf-net message carrying one required int, exp, at tag 1.
 */
using System;
using ProtoBuf;

namespace protobuf {
    [Serializable, ProtoContract(Name = @"Server244")]
    public class Server244 : IExtensible {
        private int _exp;
        /// <summary>
        /// TwosComplement writes a standard varint, so a negative exp costs ten bytes while small
        /// positive values take one or two.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"exp", DataFormat = DataFormat.TwosComplement)]
        public int exp {
            get { return _exp; }
            set { _exp = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
