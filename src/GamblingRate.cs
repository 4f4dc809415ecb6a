/*
 * One line of a gambling rate table: the chance, in percent, to roll a type of reward. The tables
 * of GamblingLD and GamblingLDBlueprint give, per theme and category, one rate per GamblingType in
 * the enum's order; getRatesFor turns a row into the list that GamblingUtils.bet walks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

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
    /// Themes without a table use the table of theme 1. Types with a rate of 0 are left out.
    /// </summary>
    public static List<GamblingRate> getRatesFor(int[][][] tables, int priceCategory, int theme)
    {
        if (theme < 1 || theme > tables.Length)
        {
            Debug.Log("theme " + theme + " has no gambling table, theme 1 used");
            theme = 1;
        }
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
