/*
 * The game's stats on the platform. No platform is linked here: the stats are kept in memory and
 * every update reports the new value to its callback.
 */
using System.Collections.Generic;

public class PlatformService
{
    public Dictionary<string, int> stats = new Dictionary<string, int>();

    public void IncreaseGameState(string statName, int amount, SetGameStatCallback callback)
    {
        int value;
        stats.TryGetValue(statName, out value);
        stats[statName] = value + amount;
        callback.onSuccess(stats[statName]);
    }
}
