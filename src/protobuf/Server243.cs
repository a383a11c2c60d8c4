/*
 * A protobuf-net message whose only field is a repeated int list, uid, at tag 1. Unknown tags go
 * to the extension object.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace protobuf {
    [Serializable, ProtoContract(Name = @"Server243")]
    public class Server243 : IExtensible {
        private readonly List<int> _uid = new List<int>();
        /// <summary>
        /// The list is created once and never replaced, and deserializing appends to it. It is not
        /// packed, so each value gets its own tag, and an empty list writes nothing.
        /// </summary>
        [ProtoMember(1, Name = @"uid", DataFormat = DataFormat.TwosComplement)]
        public List<int> uid { get { return _uid; } }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
