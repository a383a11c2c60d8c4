/*
 * A protobuf-net message wrapping one required WarUser, named waruser, at tag 1.
 */
using System;
using ProtoBuf;

namespace protobuf {
    [Serializable, ProtoContract(Name = @"Server280")]
    public class Server280 : IExtensible {
        /// <summary>
        /// This class creates no WarUser, so the property is null until a caller or the
        /// deserializer sets it.
        /// </summary>
        private WarUser _waruser;
        [ProtoMember(1, IsRequired = true, Name = @"waruser", DataFormat = DataFormat.Default)]
        public WarUser waruser {
            get { return _waruser; }
            set { _waruser = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
