/*
 * Runs a named aggregate over one property of an untyped IQueryable. It builds the selector lambda
 * at runtime, looks up the matching Queryable method by reflection and executes it through the
 * source's query provider. Methods whose overload is chosen by the selector's result type are
 * tried first, then methods with two generic arguments.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;

public static class AggregateExt
{
	public static object AggregateFunc(
		this IQueryable source, string function, string member
		)
	{
		if (source == null)
			throw new ArgumentNullException("source");
		if (member == null)
			throw new ArgumentNullException("member");

		// "avg" is the only alias; any other function name must equal a Queryable method name,
		// ignoring case.
		if (function == "avg")
			function = "Average";

		PropertyInfo pi = source.ElementType.GetProperty(member);
		ParameterExpression pe = Expression.Parameter(source.ElementType, "s");

		Type funcRetType = pi.PropertyType;
		Type convertPropType = pi.PropertyType;
		// Sum over int or int? is widened to long or long?, so the long overload is chosen; two
		// rows of int.MaxValue then give 4294967294 instead of overflowing.
		if (function.ToUpper() == "SUM")
			if (funcRetType == typeof(int))
				convertPropType = typeof(long);
			else if (funcRetType == typeof(int?))
				convertPropType = typeof(long?);

		Expression selector = Expression.Lambda(
			Expression.Convert(
				Expression.MakeMemberAccess(pe, pi), convertPropType), pe);

		// First pass matches overloads such as Sum or Average, whose selector result type is fixed
		// in the signature and must equal convertPropType.
		MethodInfo mi = typeof(Queryable).GetMethods().SingleOrDefault(
				m => m.Name.ToUpper() == function.ToUpper() && 
					m.GetParameters().Length == 2 && 
					m.GetParameters()[1].ParameterType.GenericTypeArguments[0].GenericTypeArguments[1] == convertPropType
				);
		if (mi != null)
		{
			var calExpr = Expression.Call(
				null,
				mi.MakeGenericMethod(new[] { source.ElementType }),
				new Expression[] { source.Expression, Expression.Quote(selector) });
			return source.Provider.Execute(calExpr);
		}

		// Fallback for methods with TSource and TResult generic arguments, closed over the element
		// type and the property's own type.
		mi = typeof(Queryable).GetMethods().SingleOrDefault(
				m => m.Name.ToUpper() == function.ToUpper() &&
					m.GetGenericArguments().Length == 2 && 
					m.IsGenericMethod
				);

		if (mi != null) {
			var calExpr = Expression.Call(
				null,
				mi.MakeGenericMethod(new[] { source.ElementType, funcRetType }),
				new Expression[] { source.Expression, Expression.Quote(selector) });
			return source.Provider.Execute(calExpr);
		}
		// No Queryable method matched the function name.
		return null;
	}
}
