// Stand-in for System.Activities.XamlIntegration.ActivityXamlServices: builds the workflow from
// the XAML node stream of Mono's XamlXmlReader. Mono's own XAML object writer cannot be used (it
// fails on every ActivityLib type, whose designer attributes name WPF types Mono lacks), so the
// objects are made here: the root <Activity x:Class> with its x:Members becomes a DynamicActivity
// (or, for CreateBuilderReader, an ActivityBuilder), elements become objects of their CLR types,
// attribute text is turned into argument expressions ("[...]" is Visual Basic) or values,
// x:Name/x:Reference are joined, and the designer's view state (attached members such as
// sap:VirtualizedContainerService.HintSize) is left out.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows.Markup;
using System.Xaml;
using Microsoft.VisualBasic.Activities;
using System.Activities.Expressions;
using System.Activities.Runtime;

namespace System.Activities.XamlIntegration
{
    public static class ActivityXamlServices
    {
        public static Activity Load(XamlReader xamlReader)
        {
            if (xamlReader == null)
                throw new ArgumentNullException("xamlReader");
            return (Activity)new XamlActivityBuilder(false).Build(xamlReader);
        }

        public static Activity Load(string fileName)
        {
            using (var r = new XamlXmlReader(fileName))
                return Load(r);
        }

        public static Activity Load(Stream stream)
        {
            using (var r = new XamlXmlReader(stream))
                return Load(r);
        }

        public static Activity Load(TextReader textReader)
        {
            using (var r = new XamlXmlReader(textReader))
                return Load(r);
        }

        /// <summary>A reader whose single object is the ActivityBuilder read from the XAML
        /// (XamlServices.Load of it gives the builder).</summary>
        public static XamlReader CreateBuilderReader(XamlReader innerReader)
        {
            var builder = (ActivityBuilder)new XamlActivityBuilder(true).Build(innerReader);
            return new BuiltObjectReader(builder, innerReader.SchemaContext);
        }

        /// <summary>Passes the nodes on to the inner writer.</summary>
        public static XamlWriter CreateBuilderWriter(XamlWriter innerWriter)
        {
            return innerWriter;
        }
    }

    /// <summary>Markup extension that hands over an object built beforehand.</summary>
    public sealed class BuiltObjectExtension : MarkupExtension
    {
        static readonly Dictionary<string, object> built = new Dictionary<string, object>();

        public BuiltObjectExtension() { }

        public string Key { get; set; }

        internal static string Keep(object value)
        {
            string key = Guid.NewGuid().ToString("N");
            lock (built) built[key] = value;
            return key;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            lock (built)
            {
                object value = built[Key];
                built.Remove(Key);
                return value;
            }
        }
    }

    sealed class BuiltObjectReader : XamlReader
    {
        readonly XamlSchemaContext context;
        readonly XamlType type;
        readonly string key;
        int step = -1;

        internal BuiltObjectReader(object value, XamlSchemaContext context)
        {
            this.context = context;
            type = context.GetXamlType(typeof(BuiltObjectExtension));
            key = BuiltObjectExtension.Keep(value);
        }

        public override bool Read()
        {
            step++;
            return step < 5;
        }

        public override XamlNodeType NodeType
        {
            get
            {
                switch (step)
                {
                    case 0: return XamlNodeType.StartObject;
                    case 1: return XamlNodeType.StartMember;
                    case 2: return XamlNodeType.Value;
                    case 3: return XamlNodeType.EndMember;
                    case 4: return XamlNodeType.EndObject;
                    default: return XamlNodeType.None;
                }
            }
        }

        public override bool IsEof { get { return step >= 5; } }
        public override NamespaceDeclaration Namespace { get { return null; } }
        public override XamlSchemaContext SchemaContext { get { return context; } }
        public override XamlType Type { get { return step == 0 ? type : null; } }
        public override object Value { get { return step == 2 ? key : null; } }
        public override XamlMember Member { get { return step == 1 ? type.GetMember("Key") : null; } }
    }

    /// <summary>Makes the objects of one XAML node stream.</summary>
    sealed class XamlActivityBuilder
    {
        const string ActivitiesNs = "http://schemas.microsoft.com/netfx/2009/xaml/activities";
        const string XNs = "http://schemas.microsoft.com/winfx/2006/xaml";
        const string Xaml2009Ns = "http://schemas.microsoft.com/winfx/2009/xaml";

        static readonly string[] activityNamespaces = { "System.Activities", "System.Activities.Statements", "System.Activities.Expressions", "Microsoft.VisualBasic.Activities" };

        sealed class Reference
        {
            internal string Name;
        }

        sealed class Skipped { }

        readonly bool forBuilder;
        readonly Dictionary<string, string> prefixes = new Dictionary<string, string>();
        readonly Dictionary<string, object> names = new Dictionary<string, object>();
        readonly List<KeyValuePair<string, Action<object>>> fixups = new List<KeyValuePair<string, Action<object>>>();
        XamlReader reader;

        internal XamlActivityBuilder(bool forBuilder)
        {
            this.forBuilder = forBuilder;
        }

        internal object Build(XamlReader r)
        {
            reader = r;
            object root = null;
            while (reader.Read())
            {
                if (reader.NodeType == XamlNodeType.NamespaceDeclaration)
                    prefixes[reader.Namespace.Prefix ?? string.Empty] = reader.Namespace.Namespace;
                else if (reader.NodeType == XamlNodeType.StartObject)
                {
                    root = ReadObject(true);
                    break;
                }
            }
            foreach (KeyValuePair<string, Action<object>> f in fixups)
            {
                object target;
                if (!names.TryGetValue(f.Key, out target))
                    throw new XamlObjectWriterException("x:Reference auf unbekannten Namen '" + f.Key + "'.");
                f.Value(target);
            }
            if (!(root is Activity) && !(root is ActivityBuilder))
                throw new XamlObjectWriterException("Die XAML-Datei enthält keinen Workflow.");
            return root;
        }

        #region types

        Type Resolve(XamlType xt)
        {
            if (xt == null)
                return null;
            var args = new List<Type>();
            if (xt.TypeArguments != null)
                foreach (XamlType a in xt.TypeArguments)
                {
                    Type at = Resolve(a);
                    if (at == null) return null;
                    args.Add(at);
                }
            return Resolve(xt.PreferredXamlNamespace, xt.Name, args, xt.UnderlyingType);
        }

        Type Resolve(string ns, string name, List<Type> args, Type fallback)
        {
            string clrName = args.Count > 0 ? name + "`" + args.Count : name;
            Type t = null;
            if (ns == XNs || ns == Xaml2009Ns)
                t = XamlLanguageType(name);
            else if (ns == ActivitiesNs)
            {
                foreach (string n in activityNamespaces)
                    if ((t = typeof(Activity).Assembly.GetType(n + "." + clrName)) != null)
                        break;
            }
            else if (ns != null && ns.StartsWith("clr-namespace:", StringComparison.Ordinal))
            {
                string rest = ns.Substring("clr-namespace:".Length);
                string clrNs = rest, asm = null;
                int semi = rest.IndexOf(';');
                if (semi >= 0)
                {
                    clrNs = rest.Substring(0, semi);
                    int eq = rest.IndexOf("assembly=", semi, StringComparison.Ordinal);
                    if (eq >= 0) asm = rest.Substring(eq + "assembly=".Length);
                }
                string full = clrNs + "." + clrName;
                if (!string.IsNullOrEmpty(asm))
                {
                    try { t = Assembly.Load(asm).GetType(full); }
                    catch (IOException) { t = null; }
                }
                if (t == null)
                    foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                        if ((t = a.GetType(full)) != null)
                            break;
            }
            if (t == null && fallback != null && args.Count == 0)
                t = fallback;
            if (t != null && args.Count > 0 && t.IsGenericTypeDefinition)
                t = t.MakeGenericType(args.ToArray());
            return t;
        }

        static Type XamlLanguageType(string name)
        {
            switch (name)
            {
                case "String": return typeof(string);
                case "Boolean": return typeof(bool);
                case "Int16": return typeof(short);
                case "Int32": return typeof(int);
                case "Int64": return typeof(long);
                case "Double": return typeof(double);
                case "Single": return typeof(float);
                case "Decimal": return typeof(decimal);
                case "Char": return typeof(char);
                case "Byte": return typeof(byte);
                case "Object": return typeof(object);
                case "TimeSpan": return typeof(TimeSpan);
                case "DateTime": return typeof(DateTime);
                case "Uri": return typeof(Uri);
                case "Type": return typeof(Type);
                default: return null;
            }
        }

        /// <summary>A type written as text, e.g. "InArgument(t:CWFData)" or "x:String".</summary>
        Type ParseTypeName(string text)
        {
            int pos = 0;
            Type t = ParseTypeName(text.Trim(), ref pos);
            return t;
        }

        Type ParseTypeName(string s, ref int pos)
        {
            int start = pos;
            while (pos < s.Length && s[pos] != '(' && s[pos] != ')' && s[pos] != ',')
                pos++;
            string qualified = s.Substring(start, pos - start).Trim();
            var args = new List<Type>();
            if (pos < s.Length && s[pos] == '(')
            {
                pos++;
                while (true)
                {
                    args.Add(ParseTypeName(s, ref pos));
                    while (pos < s.Length && s[pos] == ' ') pos++;
                    if (pos < s.Length && s[pos] == ',') { pos++; continue; }
                    if (pos < s.Length && s[pos] == ')') { pos++; break; }
                    throw new XamlObjectWriterException("Ungültiger Typname: " + s);
                }
            }
            string prefix = string.Empty, name = qualified;
            int colon = qualified.IndexOf(':');
            if (colon >= 0)
            {
                prefix = qualified.Substring(0, colon);
                name = qualified.Substring(colon + 1);
            }
            string ns;
            if (!prefixes.TryGetValue(prefix, out ns))
                throw new XamlObjectWriterException("Unbekanntes Namensraum-Präfix '" + prefix + "' in " + s);
            Type t = Resolve(ns, name, args, null);
            if (t == null)
                throw new XamlObjectWriterException("Unbekannter Typ " + qualified);
            return t;
        }

        #endregion

        #region objects

        void SkipObject()
        {
            int depth = 1;
            while (depth > 0 && reader.Read())
            {
                if (reader.NodeType == XamlNodeType.StartObject || reader.NodeType == XamlNodeType.GetObject) depth++;
                else if (reader.NodeType == XamlNodeType.EndObject) depth--;
            }
        }

        void SkipMember()
        {
            int depth = 1;
            while (depth > 0 && reader.Read())
            {
                if (reader.NodeType == XamlNodeType.StartMember) depth++;
                else if (reader.NodeType == XamlNodeType.EndMember) depth--;
            }
        }

        static bool IsDirective(XamlMember m, string name)
        {
            return m.IsDirective && m.Name == name;
        }

        /// <summary>Reads the object the reader stands on (StartObject) up to its EndObject.</summary>
        object ReadObject(bool isRoot)
        {
            XamlType xt = reader.Type;
            string xns = xt.PreferredXamlNamespace;
            if ((xns == XNs || xns == Xaml2009Ns) && xt.Name == "Reference")
                return ReadReference();
            if ((xns == XNs || xns == Xaml2009Ns) && xt.Name == "Property")
                return ReadProperty();
            Type t = Resolve(xt);
            if (t == null || (t.IsAbstract && !(isRoot && t == typeof(Activity))))
            {
                SkipObject();
                return new Skipped();
            }
            object instance;
            if (t == typeof(Activity))
                instance = forBuilder ? (object)new ActivityBuilder() : new DynamicActivity();
            else if (t == typeof(string) || t.IsPrimitive || t == typeof(decimal) || t == typeof(TimeSpan) || t == typeof(DateTime))
                instance = null;
            else
                instance = Activator.CreateInstance(t);
            object initialization = null;
            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XamlNodeType.NamespaceDeclaration:
                        prefixes[reader.Namespace.Prefix ?? string.Empty] = reader.Namespace.Namespace;
                        break;
                    case XamlNodeType.EndObject:
                        if (instance == null)
                            return initialization == null ? null : ConvertText(initialization as string, t);
                        if (initialization is string && instance is Argument)
                            SetArgumentText((Argument)instance, (string)initialization);
                        return instance;
                    case XamlNodeType.StartMember:
                        XamlMember m = reader.Member;
                        if (m.IsDirective)
                        {
                            if (m.Name == "Name")
                            {
                                string name = ReadMemberText();
                                if (name != null) names[name] = instance;
                            }
                            else if (m.Name == "Class")
                            {
                                string name = ReadMemberText();
                                if (instance is DynamicActivity) ((DynamicActivity)instance).Name = name;
                                else if (instance is ActivityBuilder) ((ActivityBuilder)instance).Name = name;
                            }
                            else if (m.Name == "Members")
                                ReadMembersDirective(instance);
                            else if (m.Name == "_Initialization")
                                initialization = ReadMemberText();
                            else if (m.Name == "_UnknownContent" || m.Name == "_Items")
                                ReadContent(instance, t);
                            else
                                SkipMember();
                        }
                        else if (m.IsAttachable || m.IsUnknown && m.DeclaringType != null && m.DeclaringType.Name != xt.Name)
                            SkipMember();
                        else
                            ReadMember(instance, t, m.Name);
                        break;
                }
            }
            throw new XamlObjectWriterException("Unerwartetes Ende der XAML-Datei.");
        }

        object ReadReference()
        {
            string name = null;
            while (reader.Read())
            {
                if (reader.NodeType == XamlNodeType.Value && reader.Value is string)
                    name = (string)reader.Value;
                else if (reader.NodeType == XamlNodeType.StartObject || reader.NodeType == XamlNodeType.GetObject)
                    SkipObject();
                else if (reader.NodeType == XamlNodeType.EndObject)
                    return new Reference { Name = name == null ? null : name.Trim() };
            }
            throw new XamlObjectWriterException("Unerwartetes Ende der XAML-Datei.");
        }

        /// <summary>x:Property Name="..." Type="InArgument(t:CWFData)".</summary>
        object ReadProperty()
        {
            var p = new DynamicActivityProperty();
            while (reader.Read())
            {
                if (reader.NodeType == XamlNodeType.StartMember)
                {
                    string member = reader.Member.Name;
                    if (member == "Name")
                        p.Name = ReadMemberText();
                    else if (member == "Type")
                    {
                        object v = ReadMemberValue();
                        if (v is string) p.Type = ParseTypeName((string)v);
                        else if (v is Type) p.Type = (Type)v;
                    }
                    else
                        SkipMember();
                }
                else if (reader.NodeType == XamlNodeType.EndObject)
                    return p;
            }
            throw new XamlObjectWriterException("Unerwartetes Ende der XAML-Datei.");
        }

        void ReadMembersDirective(object instance)
        {
            foreach (object o in ReadMemberValues())
            {
                var p = o as DynamicActivityProperty;
                if (p == null) continue;
                if (instance is DynamicActivity) ((DynamicActivity)instance).Properties.Add(p);
                else if (instance is ActivityBuilder) ((ActivityBuilder)instance).Properties.Add(p);
            }
        }

        string ReadMemberText()
        {
            object v = ReadMemberValue();
            return v as string;
        }

        object ReadMemberValue()
        {
            List<object> values = ReadMemberValues();
            return values.Count == 0 ? null : values[0];
        }

        /// <summary>The values of the member the reader stands on (StartMember) up to its
        /// EndMember: text, objects, and the items of a collection (GetObject).</summary>
        List<object> ReadMemberValues()
        {
            var values = new List<object>();
            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XamlNodeType.EndMember:
                        return values;
                    case XamlNodeType.Value:
                        values.Add(reader.Value);
                        break;
                    case XamlNodeType.StartObject:
                        object o = ReadObject(false);
                        if (!(o is Skipped)) values.Add(o);
                        break;
                    case XamlNodeType.GetObject:
                        values.AddRange(ReadGetObjectItems());
                        break;
                    case XamlNodeType.NamespaceDeclaration:
                        prefixes[reader.Namespace.Prefix ?? string.Empty] = reader.Namespace.Namespace;
                        break;
                    case XamlNodeType.StartMember:
                        SkipMember();
                        break;
                }
            }
            throw new XamlObjectWriterException("Unerwartetes Ende der XAML-Datei.");
        }

        List<object> ReadGetObjectItems()
        {
            var items = new List<object>();
            while (reader.Read())
            {
                if (reader.NodeType == XamlNodeType.EndObject)
                    return items;
                if (reader.NodeType == XamlNodeType.StartMember)
                {
                    if (reader.Member.IsDirective && reader.Member.Name == "_Items")
                        items.AddRange(ReadMemberValues());
                    else
                        SkipMember();
                }
            }
            throw new XamlObjectWriterException("Unerwartetes Ende der XAML-Datei.");
        }

        static string ContentPropertyOf(Type t)
        {
            for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
            {
                object[] a = b.GetCustomAttributes(typeof(ContentPropertyAttribute), false);
                if (a.Length > 0)
                    return ((ContentPropertyAttribute)a[0]).Name;
            }
            return null;
        }

        void ReadContent(object instance, Type t)
        {
            if (instance is DynamicActivity || instance is ActivityBuilder)
            {
                foreach (object v in ReadMemberValues())
                {
                    var a = v as Activity;
                    if (a == null) continue;
                    if (instance is DynamicActivity) ((DynamicActivity)instance).Implementation = () => a;
                    else ((ActivityBuilder)instance).Implementation = a;
                }
                return;
            }
            string content = ContentPropertyOf(t);
            if (content == null)
            {
                SkipMember();
                return;
            }
            ReadMember(instance, t, content);
        }

        void ReadMember(object instance, Type t, string memberName)
        {
            if (instance is DynamicActivity || instance is ActivityBuilder)
            {
                if (memberName == "Implementation")
                    ReadContent(instance, t);
                else
                    SkipMember();
                return;
            }
            PropertyInfo p = t.GetProperty(memberName, BindingFlags.Public | BindingFlags.Instance);
            if (p == null)
            {
                string content = ContentPropertyOf(t);
                if (content != null && memberName == "_UnknownContent")
                    p = t.GetProperty(content);
            }
            if (p == null)
                throw new XamlObjectWriterException(string.Format("'{0}' hat keine Eigenschaft '{1}'.", t.Name, memberName));
            List<object> values = ReadMemberValues();
            Assign(instance, p, values);
        }

        void Assign(object instance, PropertyInfo p, List<object> values)
        {
            Type pt = p.PropertyType;
            object current = p.CanRead ? p.GetValue(instance, null) : null;
            bool collection = !p.CanWrite || (current != null && IsCollection(pt) && values.Count != 1) || (current != null && IsCollection(pt) && values.Count == 1 && !pt.IsInstanceOfType(values[0]) && !(values[0] is string));
            if (collection && current != null)
            {
                foreach (object v in values)
                    AddItem(current, v);
                return;
            }
            if (values.Count == 0)
                return;
            object value = values[0];
            var r = value as Reference;
            if (r != null)
            {
                object target;
                if (names.TryGetValue(r.Name, out target))
                    p.SetValue(instance, target, null);
                else
                    fixups.Add(new KeyValuePair<string, Action<object>>(r.Name, o => p.SetValue(instance, o, null)));
                return;
            }
            if (value is string)
                value = ConvertText((string)value, pt);
            else if (value != null && !pt.IsInstanceOfType(value))
                value = Wrap(value, pt);
            p.SetValue(instance, value, null);
        }

        static bool IsCollection(Type t)
        {
            return t != typeof(string) && (typeof(IList).IsAssignableFrom(t) || typeof(IDictionary).IsAssignableFrom(t) || ImplementsGeneric(t, typeof(ICollection<>)));
        }

        static bool ImplementsGeneric(Type t, Type generic)
        {
            foreach (Type i in t.GetInterfaces())
                if (i.IsGenericType && i.GetGenericTypeDefinition() == generic)
                    return true;
            return false;
        }

        void AddItem(object collection, object item)
        {
            var r = item as Reference;
            if (r != null)
            {
                object target;
                if (names.TryGetValue(r.Name, out target))
                    AddItem(collection, target);
                else
                    fixups.Add(new KeyValuePair<string, Action<object>>(r.Name, o => AddItem(collection, o)));
                return;
            }
            var list = collection as IList;
            if (list != null)
            {
                list.Add(item);
                return;
            }
            MethodInfo add = collection.GetType().GetMethod("Add", BindingFlags.Public | BindingFlags.Instance, null, new[] { item == null ? typeof(object) : item.GetType() }, null);
            if (add == null)
                foreach (MethodInfo m in collection.GetType().GetMethods())
                    if (m.Name == "Add" && m.GetParameters().Length == 1 && (item == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(item)))
                    {
                        add = m;
                        break;
                    }
            if (add == null)
                throw new XamlObjectWriterException("Der Sammlung " + collection.GetType().Name + " kann nichts hinzugefügt werden.");
            add.Invoke(collection, new[] { item });
        }

        /// <summary>An activity where an argument is expected becomes the argument's expression.</summary>
        static object Wrap(object value, Type target)
        {
            ArgumentDirection dir;
            Type element = ArgumentTypes.ElementType(target, out dir);
            if (element != null && value is ActivityWithResult)
            {
                var a = (Argument)Activator.CreateInstance(target);
                a.Expression = (ActivityWithResult)value;
                return a;
            }
            return value;
        }

        static void SetArgumentText(Argument argument, string text)
        {
            object converted = ConvertText(text, argument.GetType());
            argument.Expression = ((Argument)converted).Expression;
        }

        static bool IsExpression(string text, out string expression)
        {
            string s = text.Trim();
            if (s.Length >= 2 && s[0] == '[' && s[s.Length - 1] == ']')
            {
                expression = s.Substring(1, s.Length - 2);
                return true;
            }
            expression = null;
            return false;
        }

        /// <summary>Turns attribute text into a value of the member's type: "[...]" into a
        /// Visual Basic expression for arguments and expressions, other text into a literal.</summary>
        static object ConvertText(string text, Type target)
        {
            if (text == null)
                return null;
            if (target == typeof(string) || target == typeof(object))
                return text;
            string expression;
            ArgumentDirection dir;
            Type element = ArgumentTypes.ElementType(target, out dir);
            if (element != null)
            {
                var a = (Argument)Activator.CreateInstance(target);
                if (IsExpression(text, out expression))
                    a.Expression = dir == ArgumentDirection.In
                        ? (ActivityWithResult)Activator.CreateInstance(typeof(VisualBasicValue<>).MakeGenericType(element), expression)
                        : (ActivityWithResult)Activator.CreateInstance(typeof(VisualBasicReference<>).MakeGenericType(element), expression);
                else if (dir == ArgumentDirection.In)
                    a.Expression = (ActivityWithResult)Activator.CreateInstance(typeof(Literal<>).MakeGenericType(element), ConvertText(text, element));
                else
                    throw new XamlObjectWriterException("Ein Ausgabeargument braucht einen Ausdruck in [ ]: " + text);
                return a;
            }
            if (target.IsGenericType && target.GetGenericTypeDefinition() == typeof(Activity<>))
            {
                Type result = target.GetGenericArguments()[0];
                if (IsExpression(text, out expression))
                    return Activator.CreateInstance(typeof(VisualBasicValue<>).MakeGenericType(result), expression);
                return Activator.CreateInstance(typeof(Literal<>).MakeGenericType(result), ConvertText(text, result));
            }
            if (target == typeof(Type))
                throw new XamlObjectWriterException("Typangaben als Text werden hier nicht gelesen: " + text);
            if (target.IsEnum || target.IsPrimitive || target == typeof(decimal) || target == typeof(TimeSpan) || target == typeof(Guid))
                return Conversion.To(text, target);
            if (target == typeof(DateTime))
                return DateTime.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
            TypeConverter converter = TypeDescriptor.GetConverter(target);
            if (converter != null && converter.CanConvertFrom(typeof(string)))
                return converter.ConvertFromInvariantString(text);
            throw new XamlObjectWriterException(string.Format("Der Text '{0}' ist nicht in {1} umzuwandeln.", text, target.Name));
        }

        #endregion
    }
}
