/*
 * Rate tables of gold gambling, per theme and price category. Dearer categories give better rewards.
 */
using System.Collections.Generic;

public class GamblingLD
{
    // Per theme (1, 2), per category (0 to 2), the rate of each type, adding up to 100:
    // POTION_LEVEL_1, POTION_LEVEL_2, POTION_LEVEL_3, BEER, SUPER_POTION, RESOURCE, WEAPON, ARMOR, ENCHANTED, HEROIC_ITEM
    private static readonly int[][][] RATES = {
        new[] {
            new[] { 40, 0, 0, 20, 0, 30, 5, 5, 0, 0 },
            new[] { 15, 15, 0, 0, 10, 20, 20, 20, 0, 0 },
            new[] { 0, 10, 0, 0, 10, 0, 30, 30, 15, 5 }
        },
        new[] {
            new[] { 0, 40, 0, 20, 0, 30, 5, 5, 0, 0 },
            new[] { 0, 15, 15, 0, 10, 20, 20, 20, 0, 0 },
            new[] { 0, 0, 10, 0, 10, 0, 30, 30, 15, 5 }
        }
    };

    public static List<GamblingRate> getGamblingRateFor(int priceCategory, int theme)
    {
        return GamblingRate.getRatesFor(RATES, priceCategory, theme);
    }
}
