// Replacement for the Boo runtime (Boo.Lang, Boo.Lang.Runtime.RuntimeServices) that UnityScript code calls, written for this project.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Numerics;
using System.Reflection;

namespace Boo.Lang
{
    [AttributeUsage(AttributeTargets.All)]
    public class DuckTypedAttribute : Attribute { }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        const BindingFlags NoWrap = BindingFlags.DoNotWrapExceptions;
        const BindingFlags Statics = BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy;
        const BindingFlags All = Statics | BindingFlags.Instance;

        // A resolved method and whether its arguments need converting first.
        sealed class Call
        {
            public MethodInfo Method; public Type[] Params; public bool Convert;
            public object Run(object target, object[] args)
            {
                if (Convert)
                {
                    var a = new object[args.Length];
                    for (int i = 0; i < a.Length; i++)
                        if (!TryConvert(args[i], Params[i], out a[i]))
                            throw new InvalidCastException("Cannot convert " + TypeName(args[i]) + " to " + Params[i].Name + " for " + Method.Name);
                    args = a;
                }
                return Method.Invoke(Method.IsStatic ? null : target, NoWrap, null, args, null);
            }
        }

        readonly struct Key : IEquatable<Key>
        {
            readonly Type type; readonly string name; readonly Type[] args; readonly bool statics; readonly int hash;
            public Key(Type type, string name, Type[] args, bool statics)
            {
                this.type = type; this.name = name; this.args = args; this.statics = statics;
                int h = HashCode.Combine(type, name, statics, args.Length);
                foreach (var a in args) h = HashCode.Combine(h, a);
                hash = h;
            }
            public bool Equals(Key o)
            {
                if (o.hash != hash || o.type != type || o.statics != statics || o.name != name || o.args.Length != args.Length) return false;
                for (int i = 0; i < args.Length; i++) if (args[i] != o.args[i]) return false;
                return true;
            }
            public override bool Equals(object o) => o is Key k && Equals(k);
            public override int GetHashCode() => hash;
        }

        static readonly ConcurrentDictionary<Key, Call> calls = new();
        static readonly ConcurrentDictionary<(Type, string, bool), MemberInfo> members = new();
        static readonly ConcurrentDictionary<(Type, Type), MethodInfo> conversions = new();
        static readonly ConcurrentDictionary<Type, string> defaultMembers = new();

        // ---- numbers ----
        static TypeCode Code(object o) => o is IConvertible c ? c.GetTypeCode() : TypeCode.Object;
        static bool IsNum(TypeCode c) => c >= TypeCode.SByte && c <= TypeCode.Decimal;
        static int Rank(TypeCode c) => c switch
        {
            TypeCode.SByte or TypeCode.Byte => 1, TypeCode.Int16 or TypeCode.UInt16 => 2,
            TypeCode.Int32 or TypeCode.UInt32 => 3, TypeCode.Int64 or TypeCode.UInt64 => 4,
            TypeCode.Single => 5, TypeCode.Double => 6, _ => 7
        };
        // 0 int, 1 long, 2 float, 3 double: the type mixed arithmetic is done in.
        static int Kind(TypeCode c) => c switch
        {
            TypeCode.Single => 2, TypeCode.Double or TypeCode.Decimal => 3,
            TypeCode.UInt32 or TypeCode.Int64 or TypeCode.UInt64 => 1, _ => 0
        };
        static string TypeName(object o) => o == null ? "null" : o.GetType().Name;
        static Type[] TypesOf(object[] args)
        {
            if (args.Length == 0) return Type.EmptyTypes;
            var t = new Type[args.Length];
            for (int i = 0; i < t.Length; i++) t[i] = args[i]?.GetType();
            return t;
        }

        static IConvertible Numeric(object v)
        {
            if (v == null) throw new NullReferenceException("null is not a number");
            var c = Code(v);
            if (IsNum(c) || c == TypeCode.Boolean) return (IConvertible)v;
            throw new InvalidCastException(TypeName(v) + " is not a number");
        }
        public static int UnboxInt32(object value) => value is int i ? i : Numeric(value).ToInt32(null);
        public static float UnboxSingle(object value) => value is float f ? f : Numeric(value).ToSingle(null);
        public static bool UnboxBoolean(object value) => value is bool b ? b : Numeric(value).ToBoolean(null);

        // ---- conversions ----
        static MethodInfo Conversion(Type from, Type to) => conversions.GetOrAdd((from, to), k =>
        {
            foreach (var name in new[] { "op_Implicit", "op_Explicit" })
                foreach (var m in k.Item1.GetMethods(Statics).Concat(k.Item2.GetMethods(Statics)))
                    if (m.Name == name && k.Item2.IsAssignableFrom(m.ReturnType) && m.GetParameters() is var ps && ps.Length == 1 && ps[0].ParameterType.IsAssignableFrom(k.Item1))
                        return m;
            return null;
        });

        static bool TryConvert(object v, Type t, out object r)
        {
            r = v;
            if (v == null) return !t.IsValueType || Nullable.GetUnderlyingType(t) != null;
            if (t.IsInstanceOfType(v)) return true;
            t = Nullable.GetUnderlyingType(t) ?? t;
            if (IsNum(Code(v)))
            {
                if (t.IsEnum) { r = Enum.ToObject(t, ((IConvertible)v).ToInt64(null)); return true; }
                var tc = Type.GetTypeCode(t);
                if (IsNum(tc)) { r = System.Convert.ChangeType(v, tc, CultureInfo.InvariantCulture); return true; }
            }
            var m = Conversion(v.GetType(), t);
            if (m == null) return false;
            r = m.Invoke(null, NoWrap, null, new[] { v }, null);
            return true;
        }

        // How well an argument of type a (null: a null argument) fits a parameter of type p; -1 if it does not.
        static int Fit(Type p, Type a)
        {
            if (p.IsByRef || p.IsPointer) return -1;
            if (a == null) return !p.IsValueType || Nullable.GetUnderlyingType(p) != null ? 7 : -1;
            if (p == a) return 10;
            if (p.IsAssignableFrom(a)) return p == typeof(object) ? 6 : 8;
            var t = Nullable.GetUnderlyingType(p) ?? p;
            TypeCode ac = Type.GetTypeCode(a), tc = Type.GetTypeCode(t);
            if (IsNum(ac))
            {
                if (t.IsEnum) return 3;
                if (IsNum(tc)) return Rank(tc) >= Rank(ac) ? 5 : Rank(tc) >= 5 ? 4 : 3;
            }
            return Conversion(a, t) != null ? 2 : -1;
        }

        static int Depth(Type t) { int d = 0; for (; t != null; t = t.BaseType) d++; return d; }

        static Call Best(IEnumerable<MethodInfo> methods, string name, Type[] argTypes)
        {
            Call best = null; int bestScore = -1, bestDepth = -1;
            foreach (var m in methods)
            {
                if (m.Name != name || m.ContainsGenericParameters) continue;
                var ps = m.GetParameters();
                if (ps.Length != argTypes.Length) continue;
                int score = 0; bool convert = false;
                var types = new Type[ps.Length];
                for (int i = 0; i < ps.Length && score >= 0; i++)
                {
                    types[i] = ps[i].ParameterType;
                    int f = Fit(types[i], argTypes[i]);
                    if (f < 0) score = -1;
                    else { score += f; convert |= argTypes[i] != null && !types[i].IsAssignableFrom(argTypes[i]); }
                }
                if (score < 0) continue;
                int depth = Depth(m.DeclaringType);
                if (score > bestScore || (score == bestScore && depth > bestDepth))
                {
                    best = new Call { Method = m, Params = types, Convert = convert };
                    bestScore = score; bestDepth = depth;
                }
            }
            return best;
        }

        // The best method named name on the owner types (b may be null), cached by the argument types.
        static Call Find(Key key, string name, Type[] argTypes, BindingFlags flags, Type a, Type b)
        {
            if (calls.TryGetValue(key, out var c)) return c;
            IEnumerable<MethodInfo> ms = a != null ? a.GetMethods(flags) : System.Array.Empty<MethodInfo>();
            if (b != null && b != a) ms = ms.Concat(b.GetMethods(flags));
            return calls[key] = Best(ms, name, argTypes);
        }

        static Call Lookup(Type type, bool statics, string name, Type[] argTypes) =>
            Find(new Key(type, name, argTypes, statics), name, argTypes, statics ? Statics : All, type, null);

        public static object Coerce(object value, Type toType)
        {
            if (value == null || toType == null || toType.IsInstanceOfType(value)) return value;
            return TryConvert(value, toType, out var r) ? r : value;
        }

        // ---- late-bound members ----
        public static object Invoke(object target, string name, object[] args)
        {
            // A target that implements Boo's IQuackFu is not handed to its QuackInvoke here,
            // unlike Boo's RuntimeServices, which passes such a target the name and arguments;
            // this stub always resolves the call by reflection.
            if (target == null) throw new NullReferenceException("Cannot call '" + name + "' on null");
            args ??= System.Array.Empty<object>();
            var argTypes = TypesOf(args);
            Call c = null;
            if (target is Type t) c = Lookup(t, true, name, argTypes);
            c ??= Lookup(target.GetType(), false, name, argTypes);
            if (c == null)
                throw new MissingMethodException("No method " + (target is Type tt ? tt : target.GetType()).FullName + "." + name + "(" + string.Join(", ", argTypes.Select(a => a?.Name ?? "null")) + ")");
            return c.Run(target, args);
        }

        static MemberInfo FindMember(Type type, string name, bool statics)
        {
            var flags = BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Static | (statics ? 0 : BindingFlags.Instance);
            for (var t = type; t != null; t = t.BaseType)
            {
                foreach (var p in t.GetProperties(flags)) if (p.Name == name && p.GetIndexParameters().Length == 0) return p;
                var f = t.GetField(name, flags);
                if (f != null) return f;
            }
            return null;
        }

        static MemberInfo Member(object target, string name, out object instance)
        {
            if (target == null) throw new NullReferenceException("Cannot access '" + name + "' on null");
            instance = target;
            if (target is Type t)
            {
                var m = members.GetOrAdd((t, name, true), k => FindMember(k.Item1, k.Item2, true));
                if (m != null) { instance = null; return m; }
            }
            return members.GetOrAdd((target.GetType(), name, false), k => FindMember(k.Item1, k.Item2, false));
        }

        static string Where(object target, string name) => (target is Type t ? t : target.GetType()).FullName;

        public static object GetProperty(object target, string name)
        {
            var m = Member(target, name, out var obj);
            if (m is PropertyInfo p && p.GetGetMethod() != null) return p.GetValue(obj, NoWrap, null, null, null);
            if (m is FieldInfo f) return f.GetValue(obj);
            throw new MissingMemberException(Where(target, name), name);
        }

        // On a boxed struct the reflection setters write into the box, so the caller's object changes in place.
        public static object SetProperty(object target, string name, object value)
        {
            var m = Member(target, name, out var obj);
            if (m is PropertyInfo p && p.GetSetMethod() != null) p.SetValue(obj, ConvertFor(value, p.PropertyType, name), NoWrap, null, null, null);
            else if (m is FieldInfo f && !f.IsInitOnly && !f.IsLiteral) f.SetValue(obj, ConvertFor(value, f.FieldType, name));
            else throw new MissingMemberException(Where(target, name), name);
            return value;
        }

        static object ConvertFor(object value, Type type, string what) =>
            TryConvert(value, type, out var r) ? r : throw new InvalidCastException("Cannot convert " + TypeName(value) + " to " + type.Name + " for " + what);

        static int Index(object arg, int count) { int i = UnboxInt32(arg); return i < 0 ? i + count : i; }

        static string Indexer(Type t) => defaultMembers.GetOrAdd(t, k => k.GetCustomAttribute<DefaultMemberAttribute>(true)?.MemberName ?? "Item");

        public static object GetSlice(object target, string name, object[] args)
        {
            var t = string.IsNullOrEmpty(name) ? target : GetProperty(target, name);
            if (t == null) throw new NullReferenceException("Cannot index null");
            if (t is UnityScript.Lang.Array ua && args.Length == 1) return ua[UnboxInt32(args[0])];
            if (t is System.Array arr)
                return arr.Rank == 1 && args.Length == 1 ? arr.GetValue(Index(args[0], arr.Length)) : arr.GetValue(args.Select(UnboxInt32).ToArray());
            return Invoke(t, "get_" + Indexer(t.GetType()), args);
        }

        public static object SetSlice(object target, string name, object[] args)
        {
            var t = string.IsNullOrEmpty(name) ? target : GetProperty(target, name);
            if (t == null) throw new NullReferenceException("Cannot index null");
            object value = args[args.Length - 1];
            if (t is UnityScript.Lang.Array ua && args.Length == 2) ua[UnboxInt32(args[0])] = value;
            else if (t is System.Array arr)
            {
                var v = ConvertFor(value, arr.GetType().GetElementType(), "array element");
                if (arr.Rank == 1 && args.Length == 2) arr.SetValue(v, Index(args[0], arr.Length));
                else arr.SetValue(v, args.Take(args.Length - 1).Select(UnboxInt32).ToArray());
            }
            else Invoke(t, "set_" + Indexer(t.GetType()), args);
            return value;
        }

        // ---- operators ----
        public static string op_Addition(string lhs, string rhs) => string.Concat(lhs, rhs);
        public static string op_Addition(string lhs, object rhs) => string.Concat(lhs, rhs);
        public static string op_Addition(object lhs, string rhs) => string.Concat(lhs, rhs);

        static object Op<T>(string op, T a, T b) where T : INumber<T> => op switch
        {
            "op_Addition" => a + b, "op_Subtraction" => a - b, "op_Multiply" => a * b,
            "op_Division" => a / b, "op_Modulus" => a % b,
            "op_LessThan" => a < b, "op_GreaterThan" => a > b, "op_LessThanOrEqual" => a <= b, "op_GreaterThanOrEqual" => a >= b,
            "op_Equality" => a == b, "op_Inequality" => a != b,
            "op_Exponentiation" => Math.Pow(double.CreateChecked(a), double.CreateChecked(b)),
            _ => null
        };
        static object Bits(string op, long a, long b, bool isLong)
        {
            long r;
            switch (op)
            {
                case "op_BitwiseAnd": r = a & b; break;
                case "op_BitwiseOr": r = a | b; break;
                case "op_ExclusiveOr": r = a ^ b; break;
                case "op_LeftShift": case "op_ShiftLeft": return isLong ? a << (int)b : (object)((int)a << (int)b);
                case "op_RightShift": case "op_ShiftRight": return isLong ? a >> (int)b : (object)((int)a >> (int)b);
                default: return null;
            }
            return isLong ? r : (object)(int)r;
        }

        static object Arith(string op, IConvertible a, IConvertible b, int kind) => kind switch
        {
            0 => Op(op, a.ToInt32(null), b.ToInt32(null)) ?? Bits(op, a.ToInt32(null), b.ToInt32(null), false),
            1 => Op(op, a.ToInt64(null), b.ToInt64(null)) ?? Bits(op, a.ToInt64(null), b.ToInt64(null), true),
            2 => Op(op, a.ToSingle(null), b.ToSingle(null)),
            _ => Op(op, a.ToDouble(null), b.ToDouble(null))
        };

        static Call Operator(string op, object lhs, object rhs)
        {
            var types = new[] { lhs?.GetType(), rhs?.GetType() };
            return Find(new Key(null, op, types, true), op, types, Statics, types[0] ?? types[1], types[1]);
        }

        static Exception NoOperator(string op, params object[] operands) =>
            new MissingMethodException("No operator " + op + " for " + string.Join(", ", operands.Select(TypeName)));

        public static object InvokeBinaryOperator(string operatorName, object lhs, object rhs)
        {
            if (operatorName == "op_Addition" && (lhs is string || rhs is string)) return string.Concat(lhs, rhs);
            if (operatorName == "op_Equality") return EqualityOperator(lhs, rhs);
            if (operatorName == "op_Inequality") return !EqualityOperator(lhs, rhs);
            TypeCode lc = Code(lhs), rc = Code(rhs);
            if (IsNum(lc) && IsNum(rc))
                return Arith(operatorName, (IConvertible)lhs, (IConvertible)rhs, Math.Max(Kind(lc), Kind(rc))) ?? throw NoOperator(operatorName, lhs, rhs);
            if (lc == TypeCode.Boolean && rc == TypeCode.Boolean)
            {
                bool a = (bool)lhs, b = (bool)rhs;
                switch (operatorName) { case "op_BitwiseAnd": return a & b; case "op_BitwiseOr": return a | b; case "op_ExclusiveOr": return a ^ b; }
            }
            var c = Operator(operatorName, lhs, rhs);
            if (c != null) return c.Run(null, new[] { lhs, rhs });
            if (lhs is IComparable cmp && rhs != null && lhs.GetType() == rhs.GetType())
            {
                int r = cmp.CompareTo(rhs);
                switch (operatorName)
                {
                    case "op_LessThan": return r < 0; case "op_GreaterThan": return r > 0;
                    case "op_LessThanOrEqual": return r <= 0; case "op_GreaterThanOrEqual": return r >= 0;
                }
            }
            throw NoOperator(operatorName, lhs, rhs);
        }

        public static object InvokeUnaryOperator(string operatorName, object operand)
        {
            if (operatorName == "op_LogicalNot") return !ToBool(operand);
            var code = Code(operand);
            if (IsNum(code))
            {
                var v = (IConvertible)operand;
                int kind = Kind(code);
                switch (operatorName)
                {
                    case "op_UnaryNegation":
                        return kind switch { 0 => -v.ToInt32(null), 1 => -v.ToInt64(null), 2 => -v.ToSingle(null), _ => (object)-v.ToDouble(null) };
                    case "op_UnaryPlus":
                        return kind switch { 0 => v.ToInt32(null), 1 => v.ToInt64(null), 2 => v.ToSingle(null), _ => (object)v.ToDouble(null) };
                    case "op_OnesComplement":
                        if (kind == 0) return ~v.ToInt32(null);
                        if (kind == 1) return ~v.ToInt64(null);
                        break;
                }
            }
            if (operand != null)
            {
                var types = new[] { operand.GetType() };
                var c = Find(new Key(null, operatorName, types, true), operatorName, types, Statics, types[0], null);
                if (c != null) return c.Run(null, new[] { operand });
            }
            throw NoOperator(operatorName, operand);
        }

        public static bool EqualityOperator(object lhs, object rhs)
        {
            if (ReferenceEquals(lhs, rhs)) return true;
            if (lhs == null) return rhs is UnityEngine.Object ru && ru == null;
            if (rhs == null) return lhs is UnityEngine.Object lu && lu == null;
            if (lhs is UnityEngine.Object a && rhs is UnityEngine.Object b) return a == b;
            TypeCode lc = Code(lhs), rc = Code(rhs);
            if (IsNum(lc) && IsNum(rc))
            {
                var x = (IConvertible)lhs; var y = (IConvertible)rhs;
                return Math.Max(Kind(lc), Kind(rc)) >= 2 ? x.ToDouble(null) == y.ToDouble(null) : x.ToInt64(null) == y.ToInt64(null);
            }
            var c = Operator("op_Equality", lhs, rhs);
            if (c != null) return ToBool(c.Run(null, new[] { lhs, rhs }));
            return lhs.Equals(rhs);
        }

        public static bool ToBool(object value)
        {
            if (value == null) return false;
            if (value is bool b) return b;
            if (value is UnityEngine.Object u) return u != null;
            var code = Code(value);
            if (IsNum(code)) return ((IConvertible)value).ToDouble(null) != 0;
            var m = Conversion(value.GetType(), typeof(bool));
            if (m != null) return (bool)m.Invoke(null, NoWrap, null, new[] { value }, null);
            return true;
        }
    }
}
