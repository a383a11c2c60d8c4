/*
 * A protobuf-net message with three fields: a required int status at tag 1, a repeated int list
 * skills at tag 2 and a required int num at tag 3. The tags, not the declaration order, fix the
 * wire layout, so renumbering them breaks reading of data written with the old numbers.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace protobuf {
    [Serializable, ProtoContract(Name = @"Server246")]
    public class Server246 : IExtensible {
        private int _status;
        [ProtoMember(1, IsRequired = true, Name = @"status", DataFormat = DataFormat.TwosComplement)]
        public int status {
            get { return _status; }
            set { _status = value; }
        }
        /// <summary>
        /// A read-only list: deserialization adds to it, and when it is empty tag 2 is left out.
        /// </summary>
        private readonly List<int> _skills = new List<int>();
        [ProtoMember(2, Name = @"skills", DataFormat = DataFormat.TwosComplement)]
        public List<int> skills { get { return _skills; } }

        private int _num;
        [ProtoMember(3, IsRequired = true, Name = @"num", DataFormat = DataFormat.TwosComplement)]
        public int num {
            get { return _num; }
            set { _num = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
