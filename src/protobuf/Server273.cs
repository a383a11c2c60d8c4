/*
 * A protobuf-net message holding only a repeated list of Sj messages at tag 1. An empty list
 * serializes to no field bytes at all.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace protobuf {
    [Serializable, ProtoContract(Name = @"Server273")]
    public class Server273 : IExtensible {
        private readonly List<Sj> _sjs = new List<Sj>();
        [ProtoMember(1, Name = @"sjs", DataFormat = DataFormat.Default)]
        public List<Sj> sjs { get { return _sjs; } }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
