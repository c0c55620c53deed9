/*
 * Integer helpers: repeat an action a given number of times, format 0 to 3999 as Roman numerals,
 * and tally dice results by face.
 */
using System;
using System.Text;

static public class IntExtensions {
    public static void Times(this int count, Action action) {
        for (var i = 0; i < count; i++)
            action();
    }
    public static void Times(this int count, Action<int> action) {
        for (int i = 0; i < count; i++)
            action(i);
    }

    public static string ToRomanNumber(this int number) {
        if ((number < 0) || (number > 3999)) throw new ArgumentException("Value must be in the range 0 – 3,999.");
        // Zero has no Roman numeral, so "N" is returned for it.
        if (number == 0) return "N";

        int[] values = new int[]   {1000, 900, 500, 400, 100, 90, 50, 40, 10, 9, 5, 4, 1};
        string[] numerals = new string[] {"M", "CM", "D", "CD", "C", "XC", "L", "XL", "X", "IX", "V", "IV", "I"};
        var result = new StringBuilder();

        // Greedy over descending values. Example: 1994 gives M (994), CM (94), XC (4), IV, which
        // is MCMXCIV.
        for (int i = 0; i < values.Length; i++) {
            while (number >= values[i]) {
                number -= values[i];
                result.Append(numerals[i]);
            }
        }

        return result.ToString();
    }

    public static int[] DiceResultCount(this DieResult[] diceResult) {
        var result = new int[3];
        foreach (DieResult dr in Enum.GetValues(typeof(DieResult))) {
            var count = 0;
            for (var i = 0; i < diceResult.Length; i++)
                if (diceResult[i] == dr)
                    count++;
            // Each count is stored at its DieResult's integer value. The array has three slots,
            // for values 0 to 2.
            result[(int)dr] = count;
        }
        return result;
    }
}
