/*
 * Holds two static tables. WordTable returns a random word, and GetWord picks the common table
 * more often than the rare one. GPGSIds keeps the achievement and leaderboard identifier strings
 * as constants in one place.
 */
using UnityEngine;

public static class WordTable
{
    public static string[] rareWordTable = { "BBTAN", "SMART", "GIRL", "FOX", "VIDEO", "POP", "QUIZ", "TANK", "VIEW" };
    public static string[] wordTable = { "KARL", "ONECUE", "ZZOO", "BOY", "EGG", "CEO", "GEO", "HELLO", "JOY", "SAUCE" };

    public static string GetWord
    {
        get
        {
            // Util.GetRand is unshown. If GetRand(0, 4) returns 0 through 3, then 0, 1 and 2 pick
            // wordTable and only 3 picks rareWordTable, a 3-in-4 split. The same call is then used
            // to index the chosen table by its length.
            int num = Util.GetRand(0, 4);

            if (num < 3)
                return wordTable[Util.GetRand(0, wordTable.Length)];
            else
                return rareWordTable[Util.GetRand(0, rareWordTable.Length)];
        }
    }
}

public static class GPGSIds
{
    /// <summary>
    /// Each constant is a compile-time string, so code that uses it gets the value copied in.
    /// </summary>
    public const string achievement_1000_score = "YOUR_ACHIEVEMENT_1000_SCORE_ID";
    public const string leaderboard_score_ranking = "YOUR_LEADERBOARD_SCORE_RANKING_ID";
    public const string achievement_kill_foot_boss = "YOUR_ACHIEVEMENT_KILL_FOOT_BOSS_ID";
    public const string achievement_upgrade_first_time = "YOUR_ACHIEVEMENT_UPGRADE_FIRST_TIME_ID";
    public const string achievement_score_5000 = "YOUR_ACHIEVEMENT_SCORE_5000_ID";
    public const string achievement_get_dictionary = "YOUR_ACHIEVEMENT_GET_DICTIONARY_ID";
    public const string achievement_100_score = "YOUR_ACHIEVEMENT_100_SCORE_ID";
    public const string achievement_reach_max = "YOUR_ACHIEVEMENT_REACH_MAX_ID";
    public const string achievement_kill_tongue_boss = "YOUR_ACHIEVEMENT_KILL_TONGUE_BOSS_ID";
    public const string achievement_500_score = "YOUR_ACHIEVEMENT_500_SCORE_ID";
    public const string achievement_300_score = "YOUR_ACHIEVEMENT_300_SCORE_ID";
}
