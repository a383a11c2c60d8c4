/*
 * A protobuf-net message with a required int status at tag 1 and a repeated int list skills at tag
 * 2. Unrecognised tags go to the extension object.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace protobuf {
    [Serializable, ProtoContract(Name = @"Server260")]
    public class Server260 : IExtensible {
        private int _status;
        [ProtoMember(1, IsRequired = true, Name = @"status", DataFormat = DataFormat.TwosComplement)]
        public int status {
            get { return _status; }
            set { _status = value; }
        }
        /// <summary>
        /// The list is get-only, so callers add to it rather than assign it, and deserialization
        /// appends to it.
        /// </summary>
        private readonly List<int> _skills = new List<int>();
        [ProtoMember(2, Name = @"skills", DataFormat = DataFormat.TwosComplement)]
        public List<int> skills { get { return _skills; } }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
