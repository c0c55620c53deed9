/*
 * Fisher–Yates shuffle in place. Each pass swaps position n with a random index from 0 to n.
 */
using System;
using System.Collections.Generic;

public static class ListExtensionsDll {
    public static void Shuffle<T>(this IList<T> list, Random rng = null) {
        if (rng == null)
            rng = new Random();
        var n = list.Count;
        while (n > 1) {
            n--;
            var k = rng.Next(n + 1);
            var value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
    }
}
