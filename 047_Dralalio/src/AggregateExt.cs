/*
 * Runs an aggregate such as Sum, Average, Min or Max, chosen by name at run time, over one
 * property of an untyped IQueryable. It builds a selector lambda s => (type)s.member and finds a
 * matching Queryable method by reflection. It then gives the resulting call expression to the
 * query's provider, so the aggregate runs wherever that provider executes queries.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

/// <summary>
/// Aggregatfunktionen über den Namen auf einer Abfrage ausführen
/// </summary>
public static class AggregateExt
{
    /// <summary>
    /// führt die Aggregatfunktion über die angegebene Eigenschaft aus
    /// </summary>
    /// <param name="source">die Abfrage</param>
    /// <param name="function">Name der Funktion (z.B. Sum, Average, Min, Max)</param>
    /// <param name="member">Name der Eigenschaft</param>
    /// <returns>das Ergebnis oder null wenn keine passende Funktion gefunden wurde</returns>
    public static object AggregateFunc(this IQueryable source, string function, string member)
    {
        if (source == null)
            throw new ArgumentNullException("source");
        if (member == null)
            throw new ArgumentNullException("member");
        // 'avg' is the only alias translated; every other name must equal a Queryable method name,
        // compared case-insensitively.
        if (function == "avg")
            function = "Average";

        // member must name a public instance property of the element type, otherwise GetProperty
        // yields null.
        PropertyInfo property = source.ElementType.GetProperty(member);
        ParameterExpression parameter = Expression.Parameter(source.ElementType, "s");
        Type propertyType = property.PropertyType;
        Type convertPropType = property.PropertyType;
        // For Sum, int and int? properties are widened to long and long? in the selector, so the
        // long overload of Sum is picked and totals beyond int.MaxValue fit.
        if (function.ToUpper() == "SUM")
        {
            if (propertyType == typeof(int))
                convertPropType = typeof(long);
            else if (propertyType == typeof(int?))
                convertPropType = typeof(long?);
        }

        LambdaExpression selector = Expression.Lambda(Expression.Convert(Expression.MakeMemberAccess(parameter, property), convertPropType), parameter);

        // First lookup: a two-parameter overload whose selector Expression<Func<TSource, R>> has R
        // equal to the selector's type, for example Sum over long or Average over decimal, where
        // only TSource is generic.
        MethodInfo method = typeof(Queryable).GetMethods().SingleOrDefault(m => m.Name.ToUpper() == function.ToUpper()
            && m.GetParameters().Length == 2
            && m.GetParameters()[1].ParameterType.GenericTypeArguments[0].GenericTypeArguments[1] == convertPropType);
        MethodCallExpression call;
        if (method != null)
        {
            call = Expression.Call((Expression)null, method.MakeGenericMethod(source.ElementType), source.Expression, Expression.Quote(selector));
            return source.Provider.Execute(call);
        }

        // Fallback for overloads with two generic arguments, such as Min or Max over any TResult,
        // closed with the element type and the property type.
        method = typeof(Queryable).GetMethods().SingleOrDefault(m => m.Name.ToUpper() == function.ToUpper()
            && m.GetGenericArguments().Length == 2
            && m.IsGenericMethod);
        if (method != null)
        {
            call = Expression.Call((Expression)null, method.MakeGenericMethod(source.ElementType, propertyType), source.Expression, Expression.Quote(selector));
            return source.Provider.Execute(call);
        }
        return null;
    }
}
