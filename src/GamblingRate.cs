/*
 * One line of a gambling rate table: the chance, in percent, to roll a type of reward. The tables
 * of GamblingLD and GamblingLDBlueprint give, per theme and category, one rate per GamblingType in
 * the enum's order; getRatesFor turns a row into the list that GamblingUtils.bet walks.
 */
using System;
using System.Collections.Generic;

public class GamblingRate
{
    public GamblingType type;
    public int rate;

    public GamblingRate(GamblingType type, int rate)
    {
        this.type = type;
        this.rate = rate;
    }

    /// <summary>
    /// Types with a rate of 0 are left out.
    /// </summary>
    public static List<GamblingRate> getRatesFor(int[][][] tables, int priceCategory, int theme)
    {
        int[] rates = tables[theme - 1][priceCategory];
        List<GamblingRate> gamblingRates = new List<GamblingRate>();
        foreach (GamblingType type in Enum.GetValues(typeof(GamblingType)))
        {
            if (rates[(int)type] > 0)
            {
                gamblingRates.Add(new GamblingRate(type, rates[(int)type]));
            }
        }
        return gamblingRates;
    }
}
