// Stand-in for the Visual Basic expressions of System.Activities workflows ("[Result_SU]",
// "[SystemVar.UC]", "[Result_A AND Result_B]"): a small reader and evaluator for the part of the
// language such expressions use: names of variables and arguments, member access, method and
// indexer calls, literals (numbers, "strings", True/False/Nothing), the operators Not, And, Or,
// AndAlso, OrElse, Xor, comparisons, &, + - * / \ Mod, and the conversions CStr/CInt/CBool/CDbl/
// CDec/CLng/CDate. Names are found without regard to case, as in Visual Basic.
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace System.Activities.Runtime
{
    abstract class VbExpression
    {
        static readonly ConcurrentDictionary<string, VbExpression> cache = new ConcurrentDictionary<string, VbExpression>();

        internal static VbExpression Parse(string text)
        {
            if (text == null)
                throw new ArgumentNullException("text");
            return cache.GetOrAdd(text, t => new Parser(t).ParseAll());
        }

        internal abstract object Evaluate(Scope scope);

        internal virtual Location GetLocation(Scope scope, Type type)
        {
            throw new InvalidOperationException("Der Ausdruck kann nicht beschrieben werden: " + this);
        }

        #region nodes

        sealed class Constant : VbExpression
        {
            readonly object value;
            internal Constant(object value) { this.value = value; }
            internal override object Evaluate(Scope scope) { return value; }
        }

        sealed class TypeName
        {
            internal readonly Type Type;
            internal TypeName(Type type) { Type = type; }
        }

        sealed class Name : VbExpression
        {
            internal readonly string Id;
            internal Name(string id) { Id = id; }

            internal override object Evaluate(Scope scope)
            {
                Location l = scope.Lookup(Id);
                if (l != null)
                    return l.Value;
                Type t = KnownType(Id);
                if (t != null)
                    return new TypeName(t);
                throw new InvalidOperationException(string.Format("'{0}' ist nicht deklariert.", Id));
            }

            internal override Location GetLocation(Scope scope, Type type)
            {
                Location l = scope.Lookup(Id);
                if (l == null)
                    throw new InvalidOperationException(string.Format("'{0}' ist nicht deklariert.", Id));
                return l;
            }

            public override string ToString() { return Id; }
        }

        sealed class Member : VbExpression
        {
            internal readonly VbExpression Target;
            internal readonly string Id;
            internal Member(VbExpression target, string id) { Target = target; Id = id; }

            internal override object Evaluate(Scope scope)
            {
                object target = Target.Evaluate(scope);
                var tn = target as TypeName;
                Type t = tn != null ? tn.Type : target == null ? null : target.GetType();
                if (t == null)
                    throw new NullReferenceException(string.Format("'{0}' ist Nothing.", Target));
                BindingFlags flags = BindingFlags.Public | BindingFlags.IgnoreCase | BindingFlags.FlattenHierarchy | (tn != null ? BindingFlags.Static : BindingFlags.Instance);
                PropertyInfo p = t.GetProperty(Id, flags);
                if (p != null && p.GetIndexParameters().Length == 0)
                    return p.GetValue(tn != null ? null : target, null);
                FieldInfo f = t.GetField(Id, flags);
                if (f != null)
                    return f.GetValue(tn != null ? null : target);
                // A method named without parentheses is called without arguments, as in VB.
                return Call.Invoke(t, tn != null ? null : target, Id, new object[0]);
            }

            internal override Location GetLocation(Scope scope, Type type)
            {
                object target = Target.Evaluate(scope);
                if (target == null || target is TypeName)
                    throw new InvalidOperationException("Der Ausdruck kann nicht beschrieben werden: " + this);
                PropertyInfo p = target.GetType().GetProperty(Id, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (p == null)
                    throw new InvalidOperationException(string.Format("'{0}' hat keine Eigenschaft '{1}'.", target.GetType().Name, Id));
                return (Location)Activator.CreateInstance(typeof(PropertyLocation<>).MakeGenericType(p.PropertyType), target, p);
            }

            public override string ToString() { return Target + "." + Id; }
        }

        sealed class Call : VbExpression
        {
            readonly VbExpression target;
            readonly List<VbExpression> arguments;
            internal Call(VbExpression target, List<VbExpression> arguments) { this.target = target; this.arguments = arguments; }

            internal override object Evaluate(Scope scope)
            {
                var args = new object[arguments.Count];
                for (int i = 0; i < args.Length; i++)
                    args[i] = arguments[i].Evaluate(scope);
                var name = target as Name;
                if (name != null && scope.Lookup(name.Id) == null)
                {
                    object converted;
                    if (args.Length == 1 && TryConvertFunction(name.Id, args[0], out converted))
                        return converted;
                }
                var member = target as Member;
                if (member != null)
                {
                    object owner = member.Target.Evaluate(scope);
                    var tn = owner as TypeName;
                    Type t = tn != null ? tn.Type : owner == null ? null : owner.GetType();
                    if (t == null)
                        throw new NullReferenceException(string.Format("'{0}' ist Nothing.", member.Target));
                    if (HasMethod(t, member.Id, tn != null))
                        return Invoke(t, tn != null ? null : owner, member.Id, args);
                }
                return Index(target.Evaluate(scope), args);
            }

            static bool HasMethod(Type t, string name, bool isStatic)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Public | (isStatic ? BindingFlags.Static : BindingFlags.Instance)))
                    if (string.Equals(m.Name, name, StringComparison.OrdinalIgnoreCase))
                        return true;
                return false;
            }

            internal static object Invoke(Type t, object target, string name, object[] args)
            {
                BindingFlags flags = BindingFlags.Public | (target == null ? BindingFlags.Static : BindingFlags.Instance) | BindingFlags.FlattenHierarchy;
                foreach (MethodInfo m in t.GetMethods(flags))
                {
                    if (!string.Equals(m.Name, name, StringComparison.OrdinalIgnoreCase) || m.IsGenericMethodDefinition)
                        continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length != args.Length)
                        continue;
                    var converted = new object[args.Length];
                    bool ok = true;
                    for (int i = 0; i < args.Length && ok; i++)
                    {
                        try { converted[i] = Conversion.To(args[i], ps[i].ParameterType); }
                        catch (Exception) { ok = false; }
                    }
                    if (ok)
                        return m.Invoke(target, converted);
                }
                throw new MissingMethodException(t.Name, name);
            }

            static object Index(object value, object[] args)
            {
                if (value == null)
                    throw new NullReferenceException("Nothing kann nicht indiziert werden.");
                var s = value as string;
                if (s != null && args.Length == 1)
                    return s[Convert.ToInt32(args[0], CultureInfo.InvariantCulture)];
                var array = value as Array;
                if (array != null && args.Length == 1)
                    return array.GetValue(Convert.ToInt32(args[0], CultureInfo.InvariantCulture));
                foreach (PropertyInfo p in value.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    ParameterInfo[] ps = p.GetIndexParameters();
                    if (ps.Length != args.Length)
                        continue;
                    var converted = new object[args.Length];
                    bool ok = true;
                    for (int i = 0; i < args.Length && ok; i++)
                    {
                        try { converted[i] = Conversion.To(args[i], ps[i].ParameterType); }
                        catch (Exception) { ok = false; }
                    }
                    if (ok)
                        return p.GetValue(value, converted);
                }
                throw new InvalidOperationException("'" + value.GetType().Name + "' hat keinen passenden Index.");
            }
        }

        sealed class Unary : VbExpression
        {
            readonly string op;
            readonly VbExpression operand;
            internal Unary(string op, VbExpression operand) { this.op = op; this.operand = operand; }

            internal override object Evaluate(Scope scope)
            {
                object v = operand.Evaluate(scope);
                if (op == "not")
                {
                    if (v is bool) return !(bool)v;
                    return ~Convert.ToInt64(v, CultureInfo.InvariantCulture);
                }
                if (v is int) return -(int)v;
                if (v is long) return -(long)v;
                if (v is double) return -(double)v;
                return -Convert.ToDecimal(v, CultureInfo.InvariantCulture);
            }
        }

        sealed class Binary : VbExpression
        {
            readonly string op;
            readonly VbExpression left, right;
            internal Binary(string op, VbExpression left, VbExpression right) { this.op = op; this.left = left; this.right = right; }

            internal override object Evaluate(Scope scope)
            {
                object l = left.Evaluate(scope);
                if (op == "andalso")
                    return Bool(l) && Bool(right.Evaluate(scope));
                if (op == "orelse")
                    return Bool(l) || Bool(right.Evaluate(scope));
                object r = right.Evaluate(scope);
                switch (op)
                {
                    case "and":
                        if (l is bool || r is bool) return Bool(l) & Bool(r);
                        return Convert.ToInt64(l, CultureInfo.InvariantCulture) & Convert.ToInt64(r, CultureInfo.InvariantCulture);
                    case "or":
                        if (l is bool || r is bool) return Bool(l) | Bool(r);
                        return Convert.ToInt64(l, CultureInfo.InvariantCulture) | Convert.ToInt64(r, CultureInfo.InvariantCulture);
                    case "xor":
                        if (l is bool || r is bool) return Bool(l) ^ Bool(r);
                        return Convert.ToInt64(l, CultureInfo.InvariantCulture) ^ Convert.ToInt64(r, CultureInfo.InvariantCulture);
                    case "&":
                        return Convert.ToString(l, CultureInfo.CurrentCulture) + Convert.ToString(r, CultureInfo.CurrentCulture);
                    case "=": return Compare(l, r) == 0;
                    case "<>": return Compare(l, r) != 0;
                    case "<": return Compare(l, r) < 0;
                    case ">": return Compare(l, r) > 0;
                    case "<=": return Compare(l, r) <= 0;
                    case ">=": return Compare(l, r) >= 0;
                    case "is": return ReferenceEquals(l, r) || (l == null && r == null);
                    case "isnot": return !(ReferenceEquals(l, r) || (l == null && r == null));
                    case "+":
                        if (l is string && r is string) return (string)l + (string)r;
                        return Arithmetic(l, r, op);
                    default:
                        return Arithmetic(l, r, op);
                }
            }

            static bool Bool(object v)
            {
                return (bool)Conversion.To(v, typeof(bool));
            }

            static bool IsNumber(object v)
            {
                return v is byte || v is short || v is int || v is long || v is float || v is double || v is decimal || v is sbyte || v is ushort || v is uint || v is ulong;
            }

            static int Compare(object l, object r)
            {
                if ((l == null || l is string) && (r == null || r is string))
                    return string.CompareOrdinal((string)l ?? string.Empty, (string)r ?? string.Empty);
                if (l == null || r == null)
                    return l == null && r == null ? 0 : l == null ? -1 : 1;
                if (IsNumber(l) || IsNumber(r))
                    return Convert.ToDecimal(l, CultureInfo.CurrentCulture).CompareTo(Convert.ToDecimal(r, CultureInfo.CurrentCulture));
                if (l is bool || r is bool)
                    return Bool(l).CompareTo(Bool(r));
                if (l is DateTime || r is DateTime)
                    return ((DateTime)Conversion.To(l, typeof(DateTime))).CompareTo((DateTime)Conversion.To(r, typeof(DateTime)));
                if (l.GetType().IsEnum || r.GetType().IsEnum)
                    return Convert.ToInt64(l, CultureInfo.InvariantCulture).CompareTo(Convert.ToInt64(r, CultureInfo.InvariantCulture));
                var c = l as IComparable;
                if (c != null && l.GetType() == r.GetType())
                    return c.CompareTo(r);
                return Equals(l, r) ? 0 : 1;
            }

            static object Arithmetic(object l, object r, string op)
            {
                bool integral = (l is int || l is long || l is short || l is byte) && (r is int || r is long || r is short || r is byte);
                if (op == "\\")
                    return Convert.ToInt64(l, CultureInfo.InvariantCulture) / Convert.ToInt64(r, CultureInfo.InvariantCulture);
                if (integral && op != "/")
                {
                    long a = Convert.ToInt64(l, CultureInfo.InvariantCulture), b = Convert.ToInt64(r, CultureInfo.InvariantCulture);
                    long v = op == "+" ? a + b : op == "-" ? a - b : op == "*" ? a * b : a % b;
                    if (l is long || r is long) return v;
                    return (int)v;
                }
                if (l is double || r is double || l is float || r is float || op == "/")
                {
                    double a = Convert.ToDouble(l, CultureInfo.CurrentCulture), b = Convert.ToDouble(r, CultureInfo.CurrentCulture);
                    return op == "+" ? a + b : op == "-" ? a - b : op == "*" ? a * b : op == "/" ? a / b : a % b;
                }
                decimal x = Convert.ToDecimal(l, CultureInfo.CurrentCulture), y = Convert.ToDecimal(r, CultureInfo.CurrentCulture);
                return op == "+" ? x + y : op == "-" ? x - y : op == "*" ? x * y : x % y;
            }
        }

        sealed class PropertyLocation<T> : Location<T>
        {
            readonly object target;
            readonly PropertyInfo property;

            public PropertyLocation(object target, PropertyInfo property)
            {
                this.target = target;
                this.property = property;
            }

            public override T Value
            {
                get { return (T)property.GetValue(target, null); }
                set { property.SetValue(target, value, null); }
            }
        }

        #endregion

        static Type KnownType(string name)
        {
            switch (name.ToLowerInvariant())
            {
                case "string": return typeof(string);
                case "datetime": return typeof(DateTime);
                case "date": return typeof(DateTime);
                case "timespan": return typeof(TimeSpan);
                case "math": return typeof(Math);
                case "convert": return typeof(Convert);
                case "integer": case "int32": return typeof(int);
                case "long": case "int64": return typeof(long);
                case "boolean": return typeof(bool);
                case "double": return typeof(double);
                case "decimal": return typeof(decimal);
                case "guid": return typeof(Guid);
                case "environment": return typeof(Environment);
                case "char": return typeof(char);
                default: return null;
            }
        }

        static bool TryConvertFunction(string name, object value, out object result)
        {
            Type t;
            switch (name.ToLowerInvariant())
            {
                case "cstr": t = typeof(string); break;
                case "cint": t = typeof(int); break;
                case "clng": t = typeof(long); break;
                case "cbool": t = typeof(bool); break;
                case "cdbl": t = typeof(double); break;
                case "cdec": t = typeof(decimal); break;
                case "cdate": t = typeof(DateTime); break;
                case "csng": t = typeof(float); break;
                default: result = null; return false;
            }
            if ((t == typeof(int) || t == typeof(long)) && (value is double || value is decimal || value is float))
                value = Math.Round(Convert.ToDecimal(value, CultureInfo.InvariantCulture), MidpointRounding.ToEven);
            result = Conversion.To(value, t);
            return true;
        }

        /// <summary>Recursive descent over the tokens of one expression.</summary>
        sealed class Parser
        {
            readonly List<string> tokens = new List<string>();
            readonly string text;
            int pos;

            internal Parser(string text)
            {
                this.text = text;
                Tokenize(text);
            }

            void Tokenize(string s)
            {
                int i = 0;
                while (i < s.Length)
                {
                    char c = s[i];
                    if (char.IsWhiteSpace(c)) { i++; continue; }
                    if (c == '"')
                    {
                        var sb = new StringBuilder();
                        i++;
                        while (true)
                        {
                            if (i >= s.Length) throw new FormatException("Zeichenfolge ohne Ende im Ausdruck: " + s);
                            if (s[i] == '"')
                            {
                                if (i + 1 < s.Length && s[i + 1] == '"') { sb.Append('"'); i += 2; continue; }
                                i++;
                                break;
                            }
                            sb.Append(s[i++]);
                        }
                        tokens.Add("\"" + sb);
                        continue;
                    }
                    if (char.IsDigit(c))
                    {
                        int start = i;
                        while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                        tokens.Add(s.Substring(start, i - start));
                        continue;
                    }
                    if (char.IsLetter(c) || c == '_')
                    {
                        int start = i;
                        while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_')) i++;
                        tokens.Add(s.Substring(start, i - start));
                        continue;
                    }
                    if (c == '[')
                    {
                        int end = s.IndexOf(']', i);
                        if (end < 0) throw new FormatException("']' fehlt im Ausdruck: " + s);
                        tokens.Add(s.Substring(i + 1, end - i - 1));
                        i = end + 1;
                        continue;
                    }
                    if ((c == '<' || c == '>') && i + 1 < s.Length && (s[i + 1] == '=' || (c == '<' && s[i + 1] == '>')))
                    {
                        tokens.Add(s.Substring(i, 2));
                        i += 2;
                        continue;
                    }
                    if ("()=<>.,&+-*/\\".IndexOf(c) >= 0)
                    {
                        tokens.Add(c.ToString());
                        i++;
                        continue;
                    }
                    throw new FormatException(string.Format("Unerwartetes Zeichen '{0}' im Ausdruck: {1}", c, s));
                }
            }

            string Peek { get { return pos < tokens.Count ? tokens[pos] : null; } }

            bool Is(string word)
            {
                string t = Peek;
                return t != null && !t.StartsWith("\"") && string.Equals(t, word, StringComparison.OrdinalIgnoreCase);
            }

            bool Accept(string word)
            {
                if (!Is(word)) return false;
                pos++;
                return true;
            }

            void Expect(string word)
            {
                if (!Accept(word))
                    throw new FormatException(string.Format("'{0}' erwartet im Ausdruck: {1}", word, text));
            }

            internal VbExpression ParseAll()
            {
                VbExpression e = ParseOr();
                if (pos != tokens.Count)
                    throw new FormatException("Unerwartetes '" + Peek + "' im Ausdruck: " + text);
                return e;
            }

            VbExpression ParseOr()
            {
                VbExpression e = ParseAnd();
                while (true)
                {
                    if (Accept("OrElse")) e = new Binary("orelse", e, ParseAnd());
                    else if (Accept("Or")) e = new Binary("or", e, ParseAnd());
                    else if (Accept("Xor")) e = new Binary("xor", e, ParseAnd());
                    else return e;
                }
            }

            VbExpression ParseAnd()
            {
                VbExpression e = ParseNot();
                while (true)
                {
                    if (Accept("AndAlso")) e = new Binary("andalso", e, ParseNot());
                    else if (Accept("And")) e = new Binary("and", e, ParseNot());
                    else return e;
                }
            }

            VbExpression ParseNot()
            {
                if (Accept("Not"))
                    return new Unary("not", ParseNot());
                return ParseComparison();
            }

            VbExpression ParseComparison()
            {
                VbExpression e = ParseConcat();
                foreach (string op in new[] { "=", "<>", "<=", ">=", "<", ">", "IsNot", "Is" })
                    if (Accept(op))
                        return new Binary(op.ToLowerInvariant(), e, ParseConcat());
                return e;
            }

            VbExpression ParseConcat()
            {
                VbExpression e = ParseAdd();
                while (Accept("&"))
                    e = new Binary("&", e, ParseAdd());
                return e;
            }

            VbExpression ParseAdd()
            {
                VbExpression e = ParseMul();
                while (true)
                {
                    if (Accept("+")) e = new Binary("+", e, ParseMul());
                    else if (Accept("-")) e = new Binary("-", e, ParseMul());
                    else return e;
                }
            }

            VbExpression ParseMul()
            {
                VbExpression e = ParseUnary();
                while (true)
                {
                    if (Accept("*")) e = new Binary("*", e, ParseUnary());
                    else if (Accept("/")) e = new Binary("/", e, ParseUnary());
                    else if (Accept("\\")) e = new Binary("\\", e, ParseUnary());
                    else if (Accept("Mod")) e = new Binary("mod", e, ParseUnary());
                    else return e;
                }
            }

            VbExpression ParseUnary()
            {
                if (Accept("-"))
                    return new Unary("-", ParseUnary());
                if (Accept("+"))
                    return ParseUnary();
                return ParsePostfix(ParsePrimary());
            }

            VbExpression ParsePostfix(VbExpression e)
            {
                while (true)
                {
                    if (Accept("."))
                    {
                        string id = Peek;
                        if (id == null || id.StartsWith("\""))
                            throw new FormatException("Name erwartet nach '.' im Ausdruck: " + text);
                        pos++;
                        e = new Member(e, id);
                    }
                    else if (Accept("("))
                    {
                        var args = new List<VbExpression>();
                        if (!Accept(")"))
                        {
                            do args.Add(ParseOr()); while (Accept(","));
                            Expect(")");
                        }
                        e = new Call(e, args);
                    }
                    else
                        return e;
                }
            }

            VbExpression ParsePrimary()
            {
                string t = Peek;
                if (t == null)
                    throw new FormatException("Unvollständiger Ausdruck: " + text);
                pos++;
                if (t.StartsWith("\""))
                    return new Constant(t.Substring(1));
                if (char.IsDigit(t[0]))
                {
                    if (t.IndexOf('.') >= 0)
                        return new Constant(double.Parse(t, CultureInfo.InvariantCulture));
                    long n = long.Parse(t, CultureInfo.InvariantCulture);
                    return new Constant(n >= int.MinValue && n <= int.MaxValue ? (object)(int)n : n);
                }
                if (t == "(")
                {
                    VbExpression e = ParseOr();
                    Expect(")");
                    return e;
                }
                if (string.Equals(t, "True", StringComparison.OrdinalIgnoreCase)) return new Constant(true);
                if (string.Equals(t, "False", StringComparison.OrdinalIgnoreCase)) return new Constant(false);
                if (string.Equals(t, "Nothing", StringComparison.OrdinalIgnoreCase)) return new Constant(null);
                if (!char.IsLetter(t[0]) && t[0] != '_')
                    throw new FormatException("Unerwartetes '" + t + "' im Ausdruck: " + text);
                return new Name(t);
            }
        }
    }
}
