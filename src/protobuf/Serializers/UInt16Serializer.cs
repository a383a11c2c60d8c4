namespace ProtoBuf.Serializers
{
    using System;
    using Meta;

#if FEAT_IKVM
    using Type = IKVM.Reflection.Type;
    using ProtoBuf.Internal;
#else
    using System.Reflection.Emit;
#endif
    class UInt16Serializer : IProtoSerializer
    {
        static readonly System.Type expectedType = typeof(ushort);
#if FEAT_COMPILER
            public void EmitWrite(CompilerContext ctx, Local valueFrom)
            {
                ctx.EmitBasicWrite("WriteUInt16", valueFrom);
            }
            public void EmitRead(CompilerContext ctx, Local valueFrom)
            {
                ctx.EmitBasicRead("ReadUInt16", ExpectedType);
                if (valueFrom != null)
                {
                    ctx.LoadValue(valueFrom);
                    ctx.WriteNullCheckedTail(ExpectedType, this, null);
                }
            }
#endif
        public UInt16Serializer(ProtoBuf.Meta.TypeModel model)
        { }
#if !FEAT_IKVM
        bool IProtoSerializer.RequiresOldValue { get { return false; } }
        bool IProtoSerializer.ReturnsValue { get { return true; } }
#endif
        public virtual System.Type ExpectedType => expectedType;

        public virtual object Read(object value, ProtoReader source)
        {
            return source.ReadUInt16();
        }

        public virtual void Write(object value, ProtoWriter dest)
        {
            ProtoWriter.WriteUInt16((ushort)value, dest);
        }
    }
}
