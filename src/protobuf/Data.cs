/*
 * Protobuf-net contract with a required int id as field 1 and a required byte array as field 2;
 * unknown fields are kept in the extension object so they survive a round trip.
 */
namespace protobuf
{
    using ProtoBuf;
    using System;

    [ProtoContract(Name="Data")]
    [Serializable]
    public class Data : IExtensible
    {
        private int _id;
        private byte[] _stream;
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// TwosComplement writes id as a plain varint, so a negative id takes ten bytes.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="id", DataFormat=DataFormat.TwosComplement)]
        public int id
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
            }
        }

        [ProtoMember(2, IsRequired=true, Name="stream", DataFormat=DataFormat.Default)]
        public byte[] stream
        {
            get
            {
                return this._stream;
            }
            set
            {
                this._stream = value;
            }
        }
    }
}
