// Stand-in for System.Activities.XamlIntegration.ActivityXamlServices: builds the workflow from
// the XAML the suite loads. Mono's XAML stack is not used for it: its object writer fails on every
// ActivityLib type (their designer attributes name WPF types Mono lacks) and its reader stops at
// the designer's <mva:VisualBasic.Settings> text. The XAML is read here as XML (from the
// XamlXmlReader the caller made, or the file it names): the root <Activity x:Class> with its
// x:Members becomes a DynamicActivity (or, for CreateBuilderReader, an ActivityBuilder), elements
// become objects of their CLR types (clr-namespace types from their assemblies, the activities
// namespace from this assembly), attribute text becomes argument expressions ("[...]" is Visual
// Basic) or values, x:Name/x:Reference are joined, and what mc:Ignorable marks and the designer's
// attached members (view state, hint sizes) are left out.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Markup;
using System.Xaml;
using System.Xml;
using System.Xml.Linq;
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
            Assembly local;
            XDocument doc = XamlSource.Read(xamlReader, out local);
            return (Activity)new XamlActivityBuilder(false, local).Build(doc);
        }

        public static Activity Load(string fileName)
        {
            return (Activity)new XamlActivityBuilder(false, null).Build(XDocument.Load(fileName, LoadOptions.SetBaseUri | LoadOptions.SetLineInfo));
        }

        public static Activity Load(Stream stream)
        {
            return (Activity)new XamlActivityBuilder(false, null).Build(XDocument.Load(stream, LoadOptions.SetLineInfo));
        }

        public static Activity Load(TextReader textReader)
        {
            return (Activity)new XamlActivityBuilder(false, null).Build(XDocument.Load(textReader, LoadOptions.SetLineInfo));
        }

        /// <summary>A reader whose single object is the ActivityBuilder of the XAML
        /// (XamlServices.Load of it gives the builder).</summary>
        public static XamlReader CreateBuilderReader(XamlReader innerReader)
        {
            Assembly local;
            XDocument doc = XamlSource.Read(innerReader, out local);
            var builder = (ActivityBuilder)new XamlActivityBuilder(true, local).Build(doc);
            return new BuiltObjectReader(builder, innerReader.SchemaContext);
        }

        /// <summary>Passes the nodes on to the inner writer.</summary>
        public static XamlWriter CreateBuilderWriter(XamlWriter innerWriter)
        {
            return innerWriter;
        }
    }

    /// <summary>The XML behind a XamlReader.</summary>
    static class XamlSource
    {
        internal static XDocument Read(XamlReader reader, out Assembly localAssembly)
        {
            localAssembly = null;
            // Mono's XamlXmlReader keeps the XmlReader it was made with (and its settings) in its
            // parser; nothing has been read from it before the caller's first Read.
            const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
            FieldInfo parserField = reader.GetType().GetField("parser", Any);
            object parser = parserField == null ? null : parserField.GetValue(reader);
            if (parser != null)
            {
                FieldInfo xmlField = parser.GetType().GetField("r", Any);
                FieldInfo settingsField = parser.GetType().GetField("settings", Any);
                var settings = settingsField == null ? null : settingsField.GetValue(parser) as XamlXmlReaderSettings;
                if (settings != null)
                    localAssembly = settings.LocalAssembly;
                var xml = xmlField == null ? null : xmlField.GetValue(parser) as XmlReader;
                if (xml != null && xml.ReadState == ReadState.Initial)
                    return XDocument.Load(xml, LoadOptions.SetBaseUri | LoadOptions.SetLineInfo);
            }
            // Otherwise the file the reader names as its base.
            while (reader.Read())
            {
                if (reader.NodeType == XamlNodeType.StartMember && reader.Member.Name == "base" && reader.Member.IsDirective && reader.Read() && reader.NodeType == XamlNodeType.Value)
                    return XDocument.Load(new Uri(reader.Value.ToString()).LocalPath, LoadOptions.SetBaseUri | LoadOptions.SetLineInfo);
                if (reader.NodeType == XamlNodeType.StartObject)
                    break;
            }
            throw new NotSupportedException("Die XAML-Quelle dieses Lesers kann nicht gelesen werden.");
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

    /// <summary>Makes the objects of one XAML document.</summary>
    sealed class XamlActivityBuilder
    {
        const string ActivitiesNs = "http://schemas.microsoft.com/netfx/2009/xaml/activities";
        const string XNs = "http://schemas.microsoft.com/winfx/2006/xaml";
        const string Xaml2009Ns = "http://schemas.microsoft.com/winfx/2009/xaml";
        const string McNs = "http://schemas.openxmlformats.org/markup-compatibility/2006";

        static readonly string[] activityNamespaces = { "System.Activities", "System.Activities.Statements", "System.Activities.Expressions", "Microsoft.VisualBasic.Activities" };

        sealed class Reference
        {
            internal string Name;
        }

        readonly bool forBuilder;
        readonly Assembly localAssembly;
        readonly HashSet<string> ignorable = new HashSet<string>();
        readonly Dictionary<string, object> names = new Dictionary<string, object>();
        readonly List<KeyValuePair<string, Action<object>>> fixups = new List<KeyValuePair<string, Action<object>>>();

        internal XamlActivityBuilder(bool forBuilder, Assembly localAssembly)
        {
            this.forBuilder = forBuilder;
            this.localAssembly = localAssembly;
        }

        internal object Build(XDocument doc)
        {
            XElement root = doc.Root;
            XAttribute ign = root.Attribute(XName.Get("Ignorable", McNs));
            if (ign != null)
                foreach (string prefix in ign.Value.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    XNamespace ns = root.GetNamespaceOfPrefix(prefix);
                    if (ns != null) ignorable.Add(ns.NamespaceName);
                }
            object result = ReadObject(root, true);
            foreach (KeyValuePair<string, Action<object>> f in fixups)
            {
                object target;
                if (!names.TryGetValue(f.Key, out target))
                    throw new XamlObjectWriterException("x:Reference auf unbekannten Namen '" + f.Key + "'.");
                f.Value(target);
            }
            if (!(result is Activity) && !(result is ActivityBuilder))
                throw new XamlObjectWriterException("Die XAML-Datei enthält keinen Workflow.");
            return result;
        }

        bool Ignored(XName name)
        {
            return ignorable.Contains(name.NamespaceName);
        }

        static bool IsXaml(XNamespace ns)
        {
            return ns.NamespaceName == XNs || ns.NamespaceName == Xaml2009Ns;
        }

        #region types

        Type Resolve(string ns, string name, List<Type> args)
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
            else if (ns.StartsWith("clr-namespace:", StringComparison.Ordinal))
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
                else if (localAssembly != null)
                    t = localAssembly.GetType(full);
                if (t == null)
                    foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                        if ((t = a.GetType(full)) != null)
                            break;
            }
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

        /// <summary>Type names as XAML writes them: "x:String", "InArgument(t:CWFData)",
        /// lists "x:String, x:Object".</summary>
        List<Type> ParseTypeList(string s, XElement scope)
        {
            int pos = 0;
            var list = new List<Type>();
            while (true)
            {
                list.Add(ParseTypeName(s, ref pos, scope));
                while (pos < s.Length && s[pos] == ' ') pos++;
                if (pos < s.Length && s[pos] == ',') { pos++; continue; }
                if (pos >= s.Length) return list;
                throw new XamlObjectWriterException("Ungültiger Typname: " + s);
            }
        }

        Type ParseTypeName(string s, ref int pos, XElement scope)
        {
            while (pos < s.Length && s[pos] == ' ') pos++;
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
                    args.Add(ParseTypeName(s, ref pos, scope));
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
                // Blanks around the colon are allowed, as XAML's type name scanner skips them
                // ("x: Boolean" in the building blocks the updater seeds).
                prefix = qualified.Substring(0, colon).Trim();
                name = qualified.Substring(colon + 1).Trim();
            }
            XNamespace ns = prefix.Length == 0 ? scope.GetDefaultNamespace() : scope.GetNamespaceOfPrefix(prefix);
            if (ns == null)
                throw new XamlObjectWriterException("Unbekanntes Namensraum-Präfix '" + prefix + "' in " + s);
            Type t = Resolve(ns.NamespaceName, name, args);
            if (t == null)
                throw new XamlObjectWriterException("Unbekannter Typ " + qualified);
            return t;
        }

        Type TypeOf(XElement e)
        {
            XAttribute targs = e.Attribute(XName.Get("TypeArguments", XNs)) ?? e.Attribute(XName.Get("TypeArguments", Xaml2009Ns));
            List<Type> args = targs == null ? new List<Type>() : ParseTypeList(targs.Value, e);
            return Resolve(e.Name.NamespaceName, e.Name.LocalName, args);
        }

        #endregion

        #region objects

        /// <summary>An object element with its attributes and children.</summary>
        object ReadObject(XElement e, bool isRoot)
        {
            if (IsXaml(e.Name.Namespace) && e.Name.LocalName == "Reference")
            {
                XAttribute n = e.Attribute("Name");
                return new Reference { Name = (n != null ? n.Value : e.Value).Trim() };
            }
            if (IsXaml(e.Name.Namespace) && e.Name.LocalName == "Null")
                return null;
            Type t = TypeOf(e);
            if (t == null)
                throw new XamlObjectWriterException(string.Format("Unbekannter Typ {0} (Zeile {1}).", e.Name, Line(e)));
            object instance;
            if (t == typeof(Activity) && isRoot)
                instance = forBuilder ? (object)new ActivityBuilder() : new DynamicActivity();
            else if (t == typeof(string) || t.IsPrimitive || t.IsEnum || t == typeof(decimal) || t == typeof(TimeSpan) || t == typeof(DateTime) || t == typeof(object))
                return ConvertText(e.Value, t);
            else if (t.IsAbstract)
                throw new XamlObjectWriterException(string.Format("Der Typ {0} ist abstrakt (Zeile {1}).", t.Name, Line(e)));
            else
                instance = Activator.CreateInstance(t);

            foreach (XAttribute a in e.Attributes())
            {
                if (a.IsNamespaceDeclaration || Ignored(a.Name) || a.Name.Namespace == McNs)
                    continue;
                if (IsXaml(a.Name.Namespace))
                {
                    if (a.Name.LocalName == "Name") names[a.Value] = instance;
                    else if (a.Name.LocalName == "Class") SetName(instance, a.Value);
                    continue;
                }
                if (a.Name.LocalName.IndexOf('.') >= 0)
                    continue;
                if (a.Name.Namespace != XNamespace.None && a.Name.Namespace != e.Name.Namespace)
                    continue;
                SetMember(instance, t, a.Name.LocalName, new List<object> { a.Value }, e);
            }

            var content = new List<object>();
            foreach (XNode node in e.Nodes())
            {
                var text = node as XText;
                if (text != null)
                {
                    if (text.Value.Trim().Length > 0)
                        content.Add(text.Value.Trim());
                    continue;
                }
                var child = node as XElement;
                if (child == null || Ignored(child.Name))
                    continue;
                int dot = child.Name.LocalName.IndexOf('.');
                if (dot > 0)
                {
                    // Property element: Owner.Member; members of other types are attached ones.
                    string owner = child.Name.LocalName.Substring(0, dot);
                    string member = child.Name.LocalName.Substring(dot + 1);
                    if (IsXaml(child.Name.Namespace) || child.Name.Namespace != e.Name.Namespace || !OwnerMatches(t, owner, e))
                        continue;
                    SetMember(instance, t, member, ReadValues(child), child);
                    continue;
                }
                if (IsXaml(child.Name.Namespace) && child.Name.LocalName == "Members")
                {
                    foreach (XElement p in child.Elements())
                        AddProperty(instance, p);
                    continue;
                }
                content.Add(ReadObject(child, false));
            }
            if (content.Count > 0)
                SetContent(instance, t, content, e);
            return instance;
        }

        static int Line(XElement e)
        {
            var li = (IXmlLineInfo)e;
            return li.HasLineInfo() ? li.LineNumber : 0;
        }

        bool OwnerMatches(Type t, string owner, XElement e)
        {
            if (t.Name == owner || (t.IsGenericType && t.Name.StartsWith(owner + "`", StringComparison.Ordinal)))
                return true;
            if (e.Name.LocalName == owner)
                return true;
            for (Type b = t.BaseType; b != null; b = b.BaseType)
                if (b.Name == owner || b.Name.StartsWith(owner + "`", StringComparison.Ordinal))
                    return true;
            return false;
        }

        List<object> ReadValues(XElement propertyElement)
        {
            var values = new List<object>();
            foreach (XNode node in propertyElement.Nodes())
            {
                var text = node as XText;
                if (text != null)
                {
                    if (text.Value.Trim().Length > 0)
                        values.Add(text.Value.Trim());
                    continue;
                }
                var child = node as XElement;
                if (child != null && !Ignored(child.Name))
                    values.Add(ReadObject(child, false));
            }
            return values;
        }

        static void SetName(object instance, string name)
        {
            if (instance is DynamicActivity) ((DynamicActivity)instance).Name = name;
            else if (instance is ActivityBuilder) ((ActivityBuilder)instance).Name = name;
        }

        /// <summary>x:Property Name="..." Type="InArgument(t:CWFData)".</summary>
        void AddProperty(object instance, XElement e)
        {
            if (!IsXaml(e.Name.Namespace) || e.Name.LocalName != "Property")
                return;
            var p = new DynamicActivityProperty();
            XAttribute name = e.Attribute("Name"), type = e.Attribute("Type");
            if (name != null) p.Name = name.Value.Trim();
            if (type != null) p.Type = ParseTypeList(type.Value, e)[0];
            if (instance is DynamicActivity) ((DynamicActivity)instance).Properties.Add(p);
            else if (instance is ActivityBuilder) ((ActivityBuilder)instance).Properties.Add(p);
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

        void SetContent(object instance, Type t, List<object> content, XElement e)
        {
            if (instance is DynamicActivity || instance is ActivityBuilder)
            {
                foreach (object v in content)
                {
                    var a = v as Activity;
                    if (a == null) continue;
                    if (instance is DynamicActivity) ((DynamicActivity)instance).Implementation = () => a;
                    else ((ActivityBuilder)instance).Implementation = a;
                }
                return;
            }
            if (instance is Argument && content.Count == 1 && content[0] is string)
            {
                ((Argument)instance).Expression = ((Argument)ConvertText((string)content[0], t)).Expression;
                return;
            }
            string property = ContentPropertyOf(t);
            if (property == null)
                throw new XamlObjectWriterException(string.Format("{0} hat keinen Inhalt (Zeile {1}).", t.Name, Line(e)));
            SetMember(instance, t, property, content, e);
        }

        void SetMember(object instance, Type t, string memberName, List<object> values, XElement e)
        {
            if (instance is DynamicActivity || instance is ActivityBuilder)
            {
                if (memberName == "Implementation")
                    SetContent(instance, t, values, e);
                return;
            }
            PropertyInfo p = FindProperty(t, memberName);
            if (p == null)
                throw new XamlObjectWriterException(string.Format("'{0}' hat keine Eigenschaft '{1}' (Zeile {2}).", t.Name, memberName, Line(e)));
            Type pt = p.PropertyType;
            object current = p.CanRead ? p.GetValue(instance, null) : null;
            bool single = values.Count == 1 && (values[0] is string || values[0] is Reference || values[0] == null || pt.IsInstanceOfType(values[0]) || Wrap(values[0], pt) != values[0]);
            if (current != null && IsCollection(pt) && (!single || !p.CanWrite))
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
            {
                try
                {
                    value = ConvertText((string)value, pt);
                }
                catch (Exception ex)
                {
                    throw new XamlObjectWriterException(string.Format("{0}.{1}: {2} (Zeile {3}).", t.Name, memberName, ex.Message, Line(e)), ex);
                }
            }
            else if (value != null)
                value = Wrap(value, pt);
            p.SetValue(instance, value, null);
        }

        /// <summary>The most derived public property of the name (Activity&lt;T&gt;.Result hides
        /// ActivityWithResult.Result).</summary>
        static PropertyInfo FindProperty(Type t, string name)
        {
            for (Type b = t; b != null; b = b.BaseType)
            {
                PropertyInfo p = b.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (p != null)
                    return p;
            }
            return null;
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
            foreach (MethodInfo m in collection.GetType().GetMethods())
                if (m.Name == "Add" && m.GetParameters().Length == 1 && (item == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(item)))
                {
                    m.Invoke(collection, new[] { item });
                    return;
                }
            throw new XamlObjectWriterException("Der Sammlung " + collection.GetType().Name + " kann nichts hinzugefügt werden.");
        }

        /// <summary>An activity where an argument is expected becomes the argument's expression.</summary>
        static object Wrap(object value, Type target)
        {
            ArgumentDirection dir;
            Type element = ArgumentTypes.ElementType(target, out dir);
            if (element != null && value is ActivityWithResult && !target.IsInstanceOfType(value))
            {
                var a = (Argument)Activator.CreateInstance(target);
                a.Expression = (ActivityWithResult)value;
                return a;
            }
            return value;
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

        /// <summary>Turns text into a value of the member's type: "[...]" into a Visual Basic
        /// expression for arguments and expressions, other text into a literal or value.</summary>
        static object ConvertText(string text, Type target)
        {
            if (text == null)
                return null;
            if (text.StartsWith("{}", StringComparison.Ordinal))
                text = text.Substring(2);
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
                    throw new FormatException("Ein Ausgabeargument braucht einen Ausdruck in [ ]: " + text);
                return a;
            }
            if (target.IsGenericType && target.GetGenericTypeDefinition() == typeof(Activity<>))
            {
                Type result = target.GetGenericArguments()[0];
                if (IsExpression(text, out expression))
                    return Activator.CreateInstance(typeof(VisualBasicValue<>).MakeGenericType(result), expression);
                return Activator.CreateInstance(typeof(Literal<>).MakeGenericType(result), ConvertText(text, result));
            }
            if (target == typeof(bool))
                return bool.Parse(text.Trim());
            if (target.IsEnum)
                return Enum.Parse(target, text.Trim(), true);
            if (target.IsPrimitive || target == typeof(decimal))
                return Convert.ChangeType(text.Trim(), target, CultureInfo.InvariantCulture);
            if (target == typeof(TimeSpan))
                return TimeSpan.Parse(text.Trim(), CultureInfo.InvariantCulture);
            if (target == typeof(DateTime))
                return DateTime.Parse(text.Trim(), CultureInfo.InvariantCulture);
            if (target == typeof(Guid))
                return new Guid(text.Trim());
            TypeConverter converter = TypeDescriptor.GetConverter(target);
            if (converter != null && converter.CanConvertFrom(typeof(string)))
                return converter.ConvertFromInvariantString(text);
            throw new FormatException(string.Format("Der Text '{0}' ist nicht in {1} umzuwandeln.", text, target.Name));
        }

        #endregion
    }
}
