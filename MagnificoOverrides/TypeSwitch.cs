/*
 * Picks and runs one action from an ordered list of cases built by Case and Default, matching on
 * an object's runtime type or on a Type passed in directly.
 */
using System;

public static class TypeSwitch
{
    public class CaseInfo
    {
        public bool IsDefault { get; set; }
        public Type Target { get; set; }
        public Action<object> Action { get; set; }
    }

    public static void Do(object source, params CaseInfo[] cases)
    {
        var type = source is Type ? source as Type : source.GetType();
        foreach (var entry in cases)
        {
            // Cases are tried in order and only the first match runs, so a Default placed before
            // other cases catches everything.
            if (entry.IsDefault || entry.Target.IsAssignableFrom(type))
            {
                entry.Action(source);
                break;
            }
        }
    }

    public static CaseInfo Case<T>(Action<T> action)
    {
        // When a Type itself is switched on, x is not a T, so the action receives default(T).
        return new CaseInfo()
        {
            Action = (x) => action(x is T ? (T)x : default(T)),
            Target = typeof(T)
        };
    }

    public static CaseInfo Default(Action action)
    {
        return new CaseInfo()
        {
            Action = (x) => action(),
            IsDefault = true
        };
    }

    /// <summary>
    /// A null obj or one that is not a TCase goes to elsePredicate.
    /// </summary>
    public static TReturn TypeSwitchPredicate<TReturn, TCase>(
            object obj,
            Func<TCase, TReturn> predicate,
            Func<TReturn> elsePredicate)
            where TCase : class
    {
        var o = obj as TCase;
        if (o != null)
            return predicate(o);

        return elsePredicate();
    }
}
