// Stand-in for System.Activities: arguments, variables and their locations, and the expressions
// that the suite's workflows bind them to (literals, Visual Basic expressions in [brackets] as the
// workflow designer writes them, variable references). Expressions are worked out by the engine in
// place (Expressions.cs) rather than scheduled as activities.
using System.Activities.Runtime;
using System.Windows.Markup;

namespace System.Activities
{
    public enum ArgumentDirection
    {
        In = 0,
        Out = 1,
        InOut = 2
    }

    public abstract class LocationReference
    {
        protected LocationReference() { }

        public string Name { get { return NameCore; } }
        public Type Type { get { return TypeCore; } }

        protected abstract string NameCore { get; }
        protected abstract Type TypeCore { get; }

        public abstract Location GetLocation(ActivityContext context);
    }

    public abstract class Argument
    {
        public const string ResultValue = "Result";
        public static readonly int UnspecifiedEvaluationOrder = -1;

        internal ActivityWithResult expression;
        /// <summary>Name of the runtime argument this argument is bound to.</summary>
        internal string BoundName;

        internal Argument()
        {
            EvaluationOrder = UnspecifiedEvaluationOrder;
        }

        public Type ArgumentType { get; internal set; }

        public ArgumentDirection Direction { get; internal set; }

        public int EvaluationOrder { get; set; }

        public ActivityWithResult Expression
        {
            get { return expression; }
            set { expression = value; }
        }

        public object Get(ActivityContext context)
        {
            return context.GetArgumentLocation(this).Value;
        }

        public T Get<T>(ActivityContext context)
        {
            return (T)Get(context);
        }

        public void Set(ActivityContext context, object value)
        {
            context.GetArgumentLocation(this).Value = value;
        }

        public Location GetLocation(ActivityContext context)
        {
            return context.GetArgumentLocation(this);
        }

        public static Argument Create(Type type, ArgumentDirection direction)
        {
            Type d = direction == ArgumentDirection.In ? typeof(InArgument<>) : direction == ArgumentDirection.Out ? typeof(OutArgument<>) : typeof(InOutArgument<>);
            return (Argument)Activator.CreateInstance(d.MakeGenericType(type));
        }
    }

    public abstract class InArgument : Argument
    {
        internal InArgument() { Direction = ArgumentDirection.In; }
    }

    public abstract class OutArgument : Argument
    {
        internal OutArgument() { Direction = ArgumentDirection.Out; }
    }

    public abstract class InOutArgument : Argument
    {
        internal InOutArgument() { Direction = ArgumentDirection.InOut; }
    }

    [ContentProperty("Expression")]
    public sealed class InArgument<T> : InArgument
    {
        public InArgument() { ArgumentType = typeof(T); }

        public InArgument(T constValue) : this() { expression = new System.Activities.Expressions.Literal<T>(constValue); }

        public InArgument(Activity<T> expression) : this() { this.expression = expression; }

        public InArgument(Variable variable) : this()
        {
            if (variable != null) expression = new System.Activities.Expressions.VariableValue<T>(variable);
        }

        public new Activity<T> Expression
        {
            get { return (Activity<T>)expression; }
            set { expression = value; }
        }

        public T Get(ActivityContext context) { return context.GetValue(this); }

        public void Set(ActivityContext context, T value) { context.SetValue(this, value); }

        public static implicit operator InArgument<T>(T constValue) { return new InArgument<T>(constValue); }
        public static implicit operator InArgument<T>(Activity<T> expression) { return new InArgument<T>(expression); }
        public static implicit operator InArgument<T>(Variable variable) { return new InArgument<T>(variable); }
    }

    [ContentProperty("Expression")]
    public sealed class OutArgument<T> : OutArgument
    {
        public OutArgument() { ArgumentType = typeof(T); }

        public OutArgument(Activity<Location<T>> expression) : this() { this.expression = expression; }

        public OutArgument(Variable variable) : this()
        {
            if (variable != null) expression = new System.Activities.Expressions.VariableReference<T>(variable);
        }

        public new Activity<Location<T>> Expression
        {
            get { return (Activity<Location<T>>)expression; }
            set { expression = value; }
        }

        public Location<T> GetLocation(ActivityContext context) { return (Location<T>)context.GetArgumentLocation(this); }

        public T Get(ActivityContext context) { return context.GetValue(this); }

        public void Set(ActivityContext context, T value) { context.SetValue(this, value); }

        public static implicit operator OutArgument<T>(Variable variable) { return new OutArgument<T>(variable); }
        public static implicit operator OutArgument<T>(Activity<Location<T>> expression) { return new OutArgument<T>(expression); }
    }

    [ContentProperty("Expression")]
    public sealed class InOutArgument<T> : InOutArgument
    {
        public InOutArgument() { ArgumentType = typeof(T); }

        public InOutArgument(Activity<Location<T>> expression) : this() { this.expression = expression; }

        public InOutArgument(Variable variable) : this()
        {
            if (variable != null) expression = new System.Activities.Expressions.VariableReference<T>(variable);
        }

        public new Activity<Location<T>> Expression
        {
            get { return (Activity<Location<T>>)expression; }
            set { expression = value; }
        }

        public Location<T> GetLocation(ActivityContext context) { return (Location<T>)context.GetArgumentLocation(this); }

        public T Get(ActivityContext context) { return context.GetValue(this); }

        public void Set(ActivityContext context, T value) { context.SetValue(this, value); }
    }

    /// <summary>An argument of an activity as the engine binds it.</summary>
    public sealed class RuntimeArgument : LocationReference
    {
        readonly string name;
        readonly Type type;

        public RuntimeArgument(string name, Type argumentType, ArgumentDirection direction)
            : this(name, argumentType, direction, false) { }

        public RuntimeArgument(string name, Type argumentType, ArgumentDirection direction, bool isRequired)
        {
            this.name = name;
            type = argumentType;
            Direction = direction;
            IsRequired = isRequired;
        }

        public ArgumentDirection Direction { get; private set; }
        public bool IsRequired { get; private set; }

        internal Argument BoundArgument;

        protected override string NameCore { get { return name; } }
        protected override Type TypeCore { get { return type; } }

        public override Location GetLocation(ActivityContext context)
        {
            return context.GetArgumentLocation(name);
        }

        public object Get(ActivityContext context) { return GetLocation(context).Value; }
        public T Get<T>(ActivityContext context) { return (T)Get(context); }
        public void Set(ActivityContext context, object value) { GetLocation(context).Value = value; }
    }

    [Flags]
    public enum VariableModifiers
    {
        None = 0,
        ReadOnly = 1,
        Mapped = 2
    }

    public abstract class Variable : LocationReference
    {
        internal ActivityWithResult defaultExpression;
        /// <summary>The activity that declares the variable (set when the workflow is prepared).</summary>
        internal Activity Owner;

        internal Variable() { }

        public new string Name { get; set; }

        public VariableModifiers Modifiers { get; set; }

        public ActivityWithResult Default
        {
            get { return defaultExpression; }
            set { defaultExpression = value; }
        }

        protected override string NameCore { get { return Name; } }

        public override Location GetLocation(ActivityContext context)
        {
            return context.GetVariableLocation(this);
        }

        public object Get(ActivityContext context) { return GetLocation(context).Value; }

        public void Set(ActivityContext context, object value) { GetLocation(context).Value = value; }

        public static Variable Create(string name, Type type, VariableModifiers modifiers)
        {
            var v = (Variable)Activator.CreateInstance(typeof(Variable<>).MakeGenericType(type));
            v.Name = name;
            v.Modifiers = modifiers;
            return v;
        }
    }

    public sealed class Variable<T> : Variable
    {
        public Variable() { }

        public Variable(string name) { Name = name; }

        public Variable(string name, T defaultValue)
        {
            Name = name;
            defaultExpression = new System.Activities.Expressions.Literal<T>(defaultValue);
        }

        protected override Type TypeCore { get { return typeof(T); } }

        public new Activity<T> Default
        {
            get { return (Activity<T>)defaultExpression; }
            set { defaultExpression = value; }
        }

        public new Location<T> GetLocation(ActivityContext context) { return (Location<T>)context.GetVariableLocation(this); }

        public new T Get(ActivityContext context) { return (T)GetLocation(context).Value; }

        public void Set(ActivityContext context, T value) { GetLocation(context).Value = value; }
    }

    [Serializable]
    public abstract class Location
    {
        protected Location() { }

        public abstract Type LocationType { get; }

        public object Value
        {
            get { return ValueCore; }
            set { ValueCore = value; }
        }

        protected abstract object ValueCore { get; set; }

        internal static Location Create(Type type, object value)
        {
            var l = (Location)Activator.CreateInstance(typeof(Location<>).MakeGenericType(type));
            if (value != null)
                l.Value = value;
            return l;
        }
    }

    [Serializable]
    public class Location<T> : Location
    {
        T value;

        public Location() { }

        public override Type LocationType { get { return typeof(T); } }

        public virtual new T Value
        {
            get { return value; }
            set { this.value = value; }
        }

        protected sealed override object ValueCore
        {
            get { return Value; }
            set { Value = (T)Conversion.To(value, typeof(T)); }
        }

        public override string ToString()
        {
            return value == null ? "<null>" : value.ToString();
        }
    }
}

namespace System.Activities.Expressions
{
    using System.Activities;

    /// <summary>A constant value.</summary>
    [ContentProperty("Value")]
    public sealed class Literal<T> : CodeActivity<T>, IInlineExpression
    {
        public Literal() { }

        public Literal(T value) { Value = value; }

        public T Value { get; set; }

        protected override T Execute(CodeActivityContext context) { return Value; }

        object IInlineExpression.Evaluate(Scope scope) { return Value; }

        public override string ToString() { return Value == null ? "null" : Value.ToString(); }
    }

    public sealed class VariableValue<T> : CodeActivity<T>, IInlineExpression
    {
        public VariableValue() { }

        public VariableValue(Variable variable) { Variable = variable; }

        public Variable Variable { get; set; }

        protected override T Execute(CodeActivityContext context) { return (T)Variable.Get(context); }

        object IInlineExpression.Evaluate(Scope scope) { return scope.Find(Variable).Value; }
    }

    public sealed class VariableReference<T> : CodeActivity<Location<T>>, IInlineReference
    {
        public VariableReference() { }

        public VariableReference(Variable variable) { Variable = variable; }

        public Variable Variable { get; set; }

        protected override Location<T> Execute(CodeActivityContext context) { return (Location<T>)Variable.GetLocation(context); }

        Location IInlineReference.GetLocation(Scope scope) { return scope.Find(Variable); }
    }
}

namespace Microsoft.VisualBasic.Activities
{
    using System;
    using System.Activities;

    /// <summary>A Visual Basic expression as the designer writes it ("[SystemVar.UC]");
    /// worked out by the engine's expression reader (Expressions.cs).</summary>
    public sealed class VisualBasicValue<TResult> : CodeActivity<TResult>, IInlineExpression
    {
        public VisualBasicValue() { }

        public VisualBasicValue(string expressionText) { ExpressionText = expressionText; }

        public string ExpressionText { get; set; }

        protected override TResult Execute(CodeActivityContext context)
        {
            return (TResult)System.Activities.Runtime.Conversion.To(VbExpression.Parse(ExpressionText).Evaluate(context.Scope), typeof(TResult));
        }

        object IInlineExpression.Evaluate(Scope scope)
        {
            return System.Activities.Runtime.Conversion.To(VbExpression.Parse(ExpressionText).Evaluate(scope), typeof(TResult));
        }

        public override string ToString() { return "[" + ExpressionText + "]"; }
    }

    /// <summary>A Visual Basic expression naming a place to write to ("[Result_SU]").</summary>
    public sealed class VisualBasicReference<TResult> : CodeActivity<Location<TResult>>, IInlineReference
    {
        public VisualBasicReference() { }

        public VisualBasicReference(string expressionText) { ExpressionText = expressionText; }

        public string ExpressionText { get; set; }

        protected override Location<TResult> Execute(CodeActivityContext context)
        {
            return (Location<TResult>)VbExpression.Parse(ExpressionText).GetLocation(context.Scope, typeof(TResult));
        }

        Location IInlineReference.GetLocation(Scope scope)
        {
            return VbExpression.Parse(ExpressionText).GetLocation(scope, typeof(TResult));
        }

        public override string ToString() { return "[" + ExpressionText + "]"; }
    }
}
