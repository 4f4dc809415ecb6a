/*
 * Rate tables of blueprint gambling, per theme and price category: equipment only, with more
 * enchanted and heroic items than gold gambling.
 */
using System.Collections.Generic;

public class GamblingLDBlueprint
{
    // Per theme (1, 2), per category (0 to 2), the rate of each type, adding up to 100:
    // POTION_LEVEL_1, POTION_LEVEL_2, POTION_LEVEL_3, BEER, SUPER_POTION, RESOURCE, WEAPON, ARMOR, ENCHANTED, HEROIC_ITEM
    private static readonly int[][][] RATES = {
        new[] {
            new[] { 0, 0, 0, 0, 0, 0, 40, 40, 15, 5 },
            new[] { 0, 0, 0, 0, 0, 0, 30, 30, 30, 10 },
            new[] { 0, 0, 0, 0, 0, 0, 15, 15, 45, 25 }
        },
        new[] {
            new[] { 0, 0, 0, 0, 0, 0, 35, 35, 20, 10 },
            new[] { 0, 0, 0, 0, 0, 0, 25, 25, 35, 15 },
            new[] { 0, 0, 0, 0, 0, 0, 10, 10, 50, 30 }
        }
    };

    public static List<GamblingRate> getGamblingRateFor(int priceCategory, int theme)
    {
        return GamblingRate.getRatesFor(RATES, priceCategory, theme);
    }
}
