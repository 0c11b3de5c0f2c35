// Stand-in of tolua's LuaInterface for this build: LuaBaseRef, LuaFunction and LuaTable, references to
// Lua values held in the registry of a LuaState.
using System;
using KeraLua;
using KLua = KeraLua.Lua;

namespace LuaInterface
{
    public abstract class LuaBaseRef : IDisposable
    {
        protected int reference;
        protected LuaState luaState;

        protected LuaBaseRef(int reference, LuaState state)
        {
            this.reference = reference;
            luaState = state;
        }

        internal LuaState State
        {
            get { return luaState; }
        }

        public int GetReference()
        {
            return reference;
        }

        /// <summary>False once disposed or once its LuaState is disposed.</summary>
        public bool IsAlive
        {
            get { return reference > 0 && luaState != null && !luaState.IsDisposed; }
        }

        public virtual void Dispose()
        {
            if (IsAlive)
            {
                luaState.Unref(reference);
            }
            reference = -1;
        }

        static bool IsNull(LuaBaseRef r)
        {
            return ReferenceEquals(r, null) || !r.IsAlive;
        }

        /// <summary>A disposed reference equals null; two live references are equal when they hold the same Lua value.</summary>
        public static bool operator ==(LuaBaseRef a, LuaBaseRef b)
        {
            bool aNull = IsNull(a);
            bool bNull = IsNull(b);
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            if (ReferenceEquals(a, b))
            {
                return true;
            }
            if (a.luaState != b.luaState)
            {
                return false;
            }
            KLua l = a.luaState.Current();
            l.CheckStack(2);
            a.luaState.PushRef(l, a.reference);
            a.luaState.PushRef(l, b.reference);
            bool equal = l.RawEqual(-1, -2);
            l.Pop(2);
            return equal;
        }

        public static bool operator !=(LuaBaseRef a, LuaBaseRef b)
        {
            return !(a == b);
        }

        public override bool Equals(object o)
        {
            return o is LuaBaseRef r ? this == r : o == null && IsNull(this);
        }

        public override int GetHashCode()
        {
            return reference;
        }
    }

    public class LuaFunction : LuaBaseRef
    {
        public LuaFunction(int reference, LuaState state) : base(reference, state)
        {
        }

        /// <summary>Calls the function (protected call) and returns its results; throws LuaException on a Lua error.</summary>
        public object[] Call(params object[] args)
        {
            if (!IsAlive)
            {
                throw new LuaException("the Lua function was disposed");
            }
            if (args == null)
            {
                args = new object[] { null };
            }
            KLua l = luaState.Current();
            int top = l.GetTop();
            if (!l.CheckStack(args.Length + 4))
            {
                throw new LuaException("stack overflow calling a Lua function");
            }
            luaState.PushTraceback(l);
            luaState.PushRef(l, reference);
            for (int i = 0; i < args.Length; i++)
            {
                luaState.Push(l, args[i]);
            }
            return luaState.PCall(l, top, args.Length);
        }
    }

    public class LuaTable : LuaBaseRef
    {
        public LuaTable(int reference, LuaState state) : base(reference, state)
        {
        }

        /// <summary>The raw length (#t without metamethods).</summary>
        public int Length
        {
            get
            {
                KLua l = luaState.Current();
                l.CheckStack(1);
                luaState.PushRef(l, reference);
                int n = (int)l.RawLen(-1);
                l.Pop(1);
                return n;
            }
        }

        /// <summary>
        /// t[key] read raw: numbers (double), strings, bools, the C# objects of userdata, LuaTable/LuaFunction.
        /// A table with numeric x and y (and z) fields, the shape of a Lua-side vector, comes back as a boxed Vector3.
        /// </summary>
        public object this[int key]
        {
            get
            {
                KLua l = luaState.Current();
                l.CheckStack(3);
                int top = l.GetTop();
                luaState.PushRef(l, reference);
                l.RawGetInteger(-1, key);
                object result;
                if (l.Type(-1) == LuaType.Table && TryVector(l, out UnityEngine.Vector3 v))
                {
                    result = v;
                }
                else
                {
                    result = luaState.ToObject(l, -1);
                }
                l.SetTop(top);
                return result;
            }
        }

        static bool TryVector(KLua l, out UnityEngine.Vector3 v)
        {
            v = default(UnityEngine.Vector3);
            float[] xyz = new float[3];
            string[] names = { "x", "y", "z" };
            for (int i = 0; i < 3; i++)
            {
                l.PushString(names[i]);
                LuaType t = l.RawGet(-2);
                if (t == LuaType.Number)
                {
                    xyz[i] = (float)l.ToNumber(-1);
                }
                l.Pop(1);
                if (t != LuaType.Number && (i < 2 || t != LuaType.Nil))
                {
                    return false;
                }
            }
            v = new UnityEngine.Vector3(xyz[0], xyz[1], xyz[2]);
            return true;
        }
    }
}
