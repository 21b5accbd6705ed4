// Stand-in for System.Activities: the metadata an activity reports in CacheMetadata (children,
// variables, arguments, validation errors, default extensions). The base implementations find
// them by reflection over the activity's public properties, as the framework does; the
// activities of the suite add validation errors and the timer extension they need.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Activities.Runtime;

namespace System.Activities
{
    public struct ActivityMetadata
    {
        readonly MetadataBag bag;

        internal ActivityMetadata(MetadataBag bag) { this.bag = bag; }

        internal MetadataBag Bag { get { return bag; } }

        public void AddArgument(RuntimeArgument argument) { bag.Arguments.Add(argument); }
        public void Bind(Argument binding, RuntimeArgument argument) { argument.BoundArgument = binding; }
        public void AddChild(Activity child) { if (child != null) bag.Children.Add(child); }
        public void AddImportedChild(Activity importedChild) { }
        public void AddVariable(Variable variable) { if (variable != null) bag.Variables.Add(variable); }
        public void AddImplementationVariable(Variable variable) { if (variable != null) bag.ImplementationVariables.Add(variable); }
        public void AddValidationError(string validationErrorMessage) { bag.Errors.Add(validationErrorMessage); }
        public void AddDefaultExtensionProvider<T>(Func<T> extensionProvider) where T : class { bag.AddExtensionProvider(typeof(T), extensionProvider); }
        public void RequireExtension<T>() where T : class { }

        public override bool Equals(object obj) { return obj is ActivityMetadata && ((ActivityMetadata)obj).bag == bag; }
        public override int GetHashCode() { return bag == null ? 0 : bag.GetHashCode(); }
    }

    public struct CodeActivityMetadata
    {
        readonly MetadataBag bag;

        internal CodeActivityMetadata(MetadataBag bag) { this.bag = bag; }

        internal MetadataBag Bag { get { return bag; } }

        public void AddArgument(RuntimeArgument argument) { bag.Arguments.Add(argument); }
        public void Bind(Argument binding, RuntimeArgument argument) { argument.BoundArgument = binding; }
        public void AddValidationError(string validationErrorMessage) { bag.Errors.Add(validationErrorMessage); }
        public void AddDefaultExtensionProvider<T>(Func<T> extensionProvider) where T : class { bag.AddExtensionProvider(typeof(T), extensionProvider); }
        public void RequireExtension<T>() where T : class { }

        public override bool Equals(object obj) { return obj is CodeActivityMetadata && ((CodeActivityMetadata)obj).bag == bag; }
        public override int GetHashCode() { return bag == null ? 0 : bag.GetHashCode(); }
    }

    public struct NativeActivityMetadata
    {
        readonly MetadataBag bag;

        internal NativeActivityMetadata(MetadataBag bag) { this.bag = bag; }

        internal MetadataBag Bag { get { return bag; } }

        public bool HasViolations { get { return bag.Errors.Count > 0; } }

        public void AddArgument(RuntimeArgument argument) { bag.Arguments.Add(argument); }
        public void Bind(Argument binding, RuntimeArgument argument) { argument.BoundArgument = binding; }
        public void SetArgumentsCollection(Collection<RuntimeArgument> arguments)
        {
            bag.Arguments.Clear();
            if (arguments != null) bag.Arguments.AddRange(arguments);
        }
        public void AddChild(Activity child) { if (child != null) bag.Children.Add(child); }
        public void SetChildrenCollection(Collection<Activity> children)
        {
            bag.Children.Clear();
            if (children != null) foreach (Activity a in children) AddChild(a);
        }
        public void AddImplementationChild(Activity child) { if (child != null) bag.ImplementationChildren.Add(child); }
        public void AddVariable(Variable variable) { if (variable != null) bag.Variables.Add(variable); }
        public void SetVariablesCollection(Collection<Variable> variables)
        {
            bag.Variables.Clear();
            if (variables != null) foreach (Variable v in variables) AddVariable(v);
        }
        public void AddImplementationVariable(Variable variable) { if (variable != null) bag.ImplementationVariables.Add(variable); }
        public void AddValidationError(string validationErrorMessage) { bag.Errors.Add(validationErrorMessage); }
        public void AddDefaultExtensionProvider<T>(Func<T> extensionProvider) where T : class { bag.AddExtensionProvider(typeof(T), extensionProvider); }
        public void RequireExtension<T>() where T : class { }

        public override bool Equals(object obj) { return obj is NativeActivityMetadata && ((NativeActivityMetadata)obj).bag == bag; }
        public override int GetHashCode() { return bag == null ? 0 : bag.GetHashCode(); }
    }
}

namespace System.Activities.Runtime
{
    /// <summary>What one activity reported in CacheMetadata.</summary>
    sealed class MetadataBag
    {
        internal readonly Activity Owner;
        internal readonly List<Activity> Children = new List<Activity>();
        internal readonly List<Activity> ImplementationChildren = new List<Activity>();
        internal readonly List<Variable> Variables = new List<Variable>();
        internal readonly List<Variable> ImplementationVariables = new List<Variable>();
        internal readonly List<RuntimeArgument> Arguments = new List<RuntimeArgument>();
        internal readonly List<string> Errors = new List<string>();
        internal readonly List<KeyValuePair<Type, Func<object>>> ExtensionProviders = new List<KeyValuePair<Type, Func<object>>>();

        internal MetadataBag(Activity owner) { Owner = owner; }

        internal void AddExtensionProvider<T>(Type type, Func<T> provider) where T : class
        {
            ExtensionProviders.Add(new KeyValuePair<Type, Func<object>>(type, () => provider()));
        }

        internal IEnumerable<Activity> AllChildren
        {
            get
            {
                foreach (Activity a in Children) yield return a;
                foreach (Activity a in ImplementationChildren) yield return a;
            }
        }

        /// <summary>The framework's default: public properties that hold arguments, activities or
        /// variables (alone or in collections) become the activity's arguments, children and
        /// variables. Only the property types are looked at, never the attributes of the
        /// activity's type (its designer attributes name WPF types Mono lacks).</summary>
        internal void AddReflected(Activity activity)
        {
            var seen = new HashSet<string>();
            foreach (PropertyInfo p in activity.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!p.CanRead || p.GetIndexParameters().Length > 0)
                    continue;
                Type pt = p.PropertyType;
                bool argument = typeof(Argument).IsAssignableFrom(pt);
                bool child = typeof(Activity).IsAssignableFrom(pt);
                bool variable = typeof(Variable).IsAssignableFrom(pt);
                bool list = !argument && !child && !variable && pt != typeof(string) && typeof(IEnumerable).IsAssignableFrom(pt)
                    && (ElementOf(pt, typeof(Activity)) || ElementOf(pt, typeof(Variable)));
                if (!argument && !child && !variable && !list)
                    continue;
                // Activity<T>.Result hides ActivityWithResult.Result: the most derived one counts.
                if (!seen.Add(p.Name))
                    continue;
                object value = p.GetValue(activity, null);
                if (argument)
                {
                    ArgumentDirection dir;
                    Type t = ArgumentTypes.ElementType(pt, out dir);
                    if (t == null)
                    {
                        var a = value as Argument;
                        if (a == null) continue;
                        t = a.ArgumentType;
                        dir = a.Direction;
                    }
                    var ra = new RuntimeArgument(p.Name, t, dir);
                    ra.BoundArgument = value as Argument;
                    Arguments.Add(ra);
                }
                else if (child)
                {
                    if (value != null) Children.Add((Activity)value);
                }
                else if (variable)
                {
                    if (value != null) Variables.Add((Variable)value);
                }
                else if (value != null)
                {
                    foreach (object o in (IEnumerable)value)
                    {
                        if (o is Activity) Children.Add((Activity)o);
                        else if (o is Variable) Variables.Add((Variable)o);
                    }
                }
            }
        }

        static bool ElementOf(Type listType, Type element)
        {
            foreach (Type i in listType.GetInterfaces())
                if (i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>) && element.IsAssignableFrom(i.GetGenericArguments()[0]))
                    return true;
            return false;
        }
    }

    static class ArgumentTypes
    {
        /// <summary>T and the direction of InArgument&lt;T&gt;, OutArgument&lt;T&gt; and
        /// InOutArgument&lt;T&gt;; null for other types.</summary>
        internal static Type ElementType(Type argumentType, out ArgumentDirection direction)
        {
            direction = ArgumentDirection.In;
            if (argumentType == null || !argumentType.IsGenericType)
                return null;
            Type d = argumentType.GetGenericTypeDefinition();
            if (d == typeof(InArgument<>)) direction = ArgumentDirection.In;
            else if (d == typeof(OutArgument<>)) direction = ArgumentDirection.Out;
            else if (d == typeof(InOutArgument<>)) direction = ArgumentDirection.InOut;
            else return null;
            return argumentType.GetGenericArguments()[0];
        }
    }
}
