/*
 * Wraps boolean predicates as Validity checks and combines lists of them with AND or OR, stopping
 * as soon as the result is decided.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public static class StaticUtils
{
    public enum ValidateConditionsOperation
    {
        AND,
        OR
    }

    /// <summary>
    /// The predicate is not run here; it runs on each call of the returned delegate.
    /// </summary>
    public static Func<Validity> ValidityCondition(Func<bool> predicate, Validity errorCode = Validity.ERROR)
    {
        return () =>
        {
            return predicate() ? Validity.OK : errorCode;
        };
    }

    public static Validity ValidateConditions(
        IEnumerable<Func<Validity>> conditions, 
        ValidateConditionsOperation operation)
    {
        Validity validity = Validity.OK;

        switch (operation)
        {
            case ValidateConditionsOperation.AND:
                // Stops at the first failure and returns its code; if every condition passes, or
                // there are none, the result is OK.
                conditions.All(f => (validity = f()) == Validity.OK);
                break;

            case ValidateConditionsOperation.OR:
            default:
                // Stops at the first OK; if none pass, the last condition's code is returned, and
                // an empty list gives OK.
                conditions.Any(f => (validity = f()) == Validity.OK);
                break;
        }

        return validity;
    }
}
