/*
 * A protobuf-net message with required ints id, cash and coin at tags 1 to 3 and a repeated Item
 * list at tag 4. The three ints are always written, and each Item is a length-prefixed nested
 * message under its own tag 4.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace protobuf {
    [Serializable, ProtoContract(Name = @"Server274")]
    public class Server274 : IExtensible {
        private int _id;
        [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public int id {
            get { return _id; }
            set { _id = value; }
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
        /// <summary>
        /// The list instance is never replaced, so code holding a reference to items sees later
        /// additions, including those made by deserialization.
        /// </summary>
        private readonly List<Item> _items = new List<Item>();
        [ProtoMember(4, Name = @"items", DataFormat = DataFormat.Default)]
        public List<Item> items { get { return _items; } }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
