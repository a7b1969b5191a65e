// Stand-in for the Kongregate statistics service: it keeps the last value submitted for each
// statistic and writes a line when that value changes.
using System;
using System.Collections.Generic;

public static class KongregateAPI {
	static readonly Dictionary<string, int> submitted = new Dictionary<string, int>();

	public static void SubmitData(string statistic, int value) {
		if (submitted.TryGetValue(statistic, out int last) && last == value)
			return;
		submitted[statistic] = value;
		Console.WriteLine("Kongregate: " + statistic + " = " + value);
	}
}
