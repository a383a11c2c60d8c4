/*
 * A protobuf-net message carrying one required int, skill, at tag 1. Tags this class does not
 * declare are kept in the extension object instead of being dropped.
 */
using System;
using ProtoBuf;

namespace protobuf {
    [Serializable, ProtoContract(Name = @"Client260")]
    public class Client260 : IExtensible {
        private int _skill;
        [ProtoMember(1, IsRequired = true, Name = @"skill", DataFormat = DataFormat.TwosComplement)]
        public int skill {
            get { return _skill; }
            set { _skill = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
