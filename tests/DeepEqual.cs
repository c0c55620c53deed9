/*
 * Asserts that two object graphs match. Each recursive call extends the path, as in
 * .players[1].coins, so a failure message names the first member that differs.
 */
using System;
using System.Collections;
using System.Reflection;
using Xunit;

/// <summary>
/// Compares two object graphs public field by public field, lists element by element.
/// </summary>
public static class DeepEqual {
	public static void Assert(object expected, object actual, string path = "") {
		if (expected == null || actual == null) {
			Xunit.Assert.True(expected == null && actual == null, path + " is null on one side only");
			return;
		}
		Type type = expected.GetType();
		// Runtime types must match exactly, so a subclass never equals an instance of its base
		// class.
		Xunit.Assert.True(type == actual.GetType(), path + ": " + type + " != " + actual.GetType());
		if (type.IsPrimitive || type.IsEnum || expected is string || expected is DateTime) {
			Xunit.Assert.True(expected.Equals(actual), path + ": " + expected + " != " + actual);
		} else if (expected is IList) {
			IList e = (IList)expected, a = (IList)actual;
			Xunit.Assert.True(e.Count == a.Count, path + ".Count: " + e.Count + " != " + a.Count);
			for (int i = 0; i < e.Count; i++) Assert(e[i], a[i], path + "[" + i + "]");
		} else {
			// Only public instance fields are walked; properties and private fields are not
			// compared.
			foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance)) {
				Assert(f.GetValue(expected), f.GetValue(actual), path + "." + f.Name);
			}
		}
	}
}
