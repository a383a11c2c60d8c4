using Type = System.Type;

using System;
using ProtoBuf.Meta;
using System.Reflection;
using System.Reflection.Emit;

namespace ProtoBuf.Serializers
{
    sealed class UriDecorator : ProtoDecoratorBase
    {
        public UriDecorator(ProtoBuf.Meta.TypeModel model, IProtoSerializer tail) : base(tail) { }
        static readonly Type expectedType = typeof(Uri);
        public override Type ExpectedType => expectedType;
        public override bool RequiresOldValue => false;
        public override bool ReturnsValue => true;

        public override void Write(object value, ProtoWriter dest)
        {
            Tail.Write(((Uri)value).AbsoluteUri, dest);
        }

#if FEAT_COMPILER
        public override void EmitWrite(CompilerContext ctx, Local valueFrom)
        {
            ctx.LoadAddress(valueFrom, ExpectedType);
            ctx.LoadValue(typeof(Uri).GetProperty("AbsoluteUri"));
            Tail.EmitWrite(ctx, null);
        }
#endif
        
        public override object Read(object value, ProtoReader source)
        {
            string s = (string)Tail.Read(null, source);
            return s.Length == 0 ? null : new Uri(s);
        }

#if FEAT_COMPILER
        public override void EmitRead(CompilerContext ctx, Local valueFrom)
        {
            Tail.EmitRead(ctx, null);
            using (Local s = new Local(ctx, typeof(string)))
            {
                if (ctx.MapType(typeof(string)) == Tail.ExpectedType)
                {   // string (top of stack); the tail read assigned to here
                    ctx.StoreValue(s);
                    // stack empty
                }
                else
                {   // discard the null
                    ctx.DiscardValue();
                }
                // (empty stack)
                ctx.LoadAddress(s, typeof(string));
                ctx.LoadValue(typeof(string).GetProperty("Length"));
                if (ExpectedType == typeof(Uri))
                {
                    // treat empty string as null (only for non-recursive cases such as uri)
                    Label notNull = ctx.DefineLabel(), endOfBlock = ctx.DefineLabel();
                    ctx.BranchIfTrue(notNull, true); // if a null, then pass straight through to storage

                    ctx.LoadValue(null);
                    ctx.Branch(endOfBlock, true); // fooled it!

                    ctx.MarkLabel(notNull);
                    ctx.LoadValue(s);
                    ctx.EmitCtor(ExpectedType, ctx.MapType(typeof(string)));
                    ctx.MarkLabel(endOfBlock);
                }
                else
                {
                    // value types, etc - map to null (i.e. regular nullable behaviour)
                    // just use the value from the tail "as is"; if it was actually "", we'll
                    // return "", if it was null - we'll return null
                    ctx.DiscardValue();
                    ctx.LoadValue(s);
                    ctx.Cast(ExpectedType);
                }
            }
            
        }
#endif
    }
}
