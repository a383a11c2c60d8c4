/*
 * A protobuf-net message combining one required Room at tag 1 with four repeated nested-message
 * lists: WarUser at tag 2, Barrier at tag 3, Buff at tag 4 and Sj at tag 5. Each list is created
 * with the instance, exposed without a setter and filled by appending, whether by callers or by
 * the deserializer. Lists left empty put nothing on the wire.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace protobuf {
    [Serializable, ProtoContract(Name = @"Server272")]
    public class Server272 : IExtensible {
        private Room _room;
        [ProtoMember(1, IsRequired = true, Name = @"room", DataFormat = DataFormat.Default)]
        public Room room {
            get { return _room; }
            set { _room = value; }
        }
        private readonly List<WarUser> _warusers = new List<WarUser>();
        [ProtoMember(2, Name = @"warusers", DataFormat = DataFormat.Default)]
        public List<WarUser> warusers { get { return _warusers; } }

        private readonly List<Barrier> _barriers = new List<Barrier>();
        [ProtoMember(3, Name = @"barriers", DataFormat = DataFormat.Default)]
        public List<Barrier> barriers { get { return _barriers; } }

        private readonly List<Buff> _buffs = new List<Buff>();
        [ProtoMember(4, Name = @"buffs", DataFormat = DataFormat.Default)]
        public List<Buff> buffs { get { return _buffs; } }

        private readonly List<Sj> _sjs = new List<Sj>();
        [ProtoMember(5, Name = @"sjs", DataFormat = DataFormat.Default)]
        public List<Sj> sjs { get { return _sjs; } }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
