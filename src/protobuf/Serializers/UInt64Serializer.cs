namespace ProtoBuf.Serializers
{
    using System;
    using Meta;
#if FEAT_IKVM
    using Type = IKVM.Reflection.Type;
    using IKVM.Reflection;
#else
    using System.Reflection.Emit;
#endif
    sealed class UInt64Serializer : IProtoSerializer
    {
        static readonly System.Type expectedType = typeof(ulong);
#if FEAT_COMPILER
        public void EmitWrite(CompilerContext ctx, Local valueFrom)
        {
            ctx.EmitBasicWrite("WriteUInt64", valueFrom);
        }
        public void EmitRead(CompilerContext ctx, Local valueFrom)
        {
            ctx.EmitBasicRead("ReadUInt64", ExpectedType);
            if (valueFrom != null)
            {
                ctx.LoadValue(valueFrom);
                ctx.WriteNullCheckedTail(ExpectedType, this, null);
            }
        }
#endif
        public UInt64Serializer(ProtoBuf.Meta.TypeModel model)
        { }
#if !FEAT_IKVM
        bool IProtoSerializer.RequiresOldValue { get { return false; } }
        bool IProtoSerializer.ReturnsValue { get { return true; } }
#endif
        public System.Type ExpectedType => expectedType;

        public object Read(object value, ProtoReader source)
        {
            return source.ReadUInt64();
        }

        public void Write(object value, ProtoWriter dest)
        {
            ProtoWriter.WriteUInt64((ulong)value, dest);
        }
    }
}
