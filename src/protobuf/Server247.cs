/*
 * A protobuf-net message bundling four required ints (team, type, numa, numb), a required Room at
 * tag 5 and a repeated Sort list at tag 6. The scalars are plain varints, while room and each Sort
 * are length-prefixed nested messages. Fields at tags this class does not know are held in the
 * extension object, so they survive a read followed by a rewrite.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace protobuf {
    [Serializable, ProtoContract(Name = @"Server247")]
    public class Server247 : IExtensible {
        private int _team;
        [ProtoMember(1, IsRequired = true, Name = @"team", DataFormat = DataFormat.TwosComplement)]
        public int team {
            get { return _team; }
            set { _team = value; }
        }
        private int _type;
        [ProtoMember(2, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public int type {
            get { return _type; }
            set { _type = value; }
        }
        private int _numa;
        [ProtoMember(3, IsRequired = true, Name = @"numa", DataFormat = DataFormat.TwosComplement)]
        public int numa {
            get { return _numa; }
            set { _numa = value; }
        }
        private int _numb;
        [ProtoMember(4, IsRequired = true, Name = @"numb", DataFormat = DataFormat.TwosComplement)]
        public int numb {
            get { return _numb; }
            set { _numb = value; }
        }
        /// <summary>
        /// Starts null and is set only by callers or by the deserializer.
        /// </summary>
        private Room _room;
        [ProtoMember(5, IsRequired = true, Name = @"room", DataFormat = DataFormat.Default)]
        public Room room {
            get { return _room; }
            set { _room = value; }
        }
        /// <summary>
        /// The Sort list is fixed per instance. Each element is written under its own tag 6 in list
        /// order, and an empty list emits nothing.
        /// </summary>
        private readonly List<Sort> _sorts = new List<Sort>();
        [ProtoMember(6, Name = @"sorts", DataFormat = DataFormat.Default)]
        public List<Sort> sorts { get { return _sorts; } }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
