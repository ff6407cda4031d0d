/// <summary>
/// Collects string constants for eight achievements and one high-score leaderboard, so other code
/// can pass these IDs by field name; because each field is const, its value is compiled into every
/// place that uses it.
/// </summary>
public static class GPGSIds
{
    public const string achievement_social_butterfly = "YOUR_ACHIEVEMENT_ID_SOCIAL_BUTTERFLY";
    public const string achievement_a_true_master = "YOUR_ACHIEVEMENT_ID_A_TRUE_MASTER";
    public const string achievement_youre_an_expert = "YOUR_ACHIEVEMENT_ID_YOURE_AN_EXPERT";
    public const string leaderboard_high_scores = "YOUR_LEADERBOARD_ID_HIGH_SCORES";
    public const string achievement_first_steps = "YOUR_ACHIEVEMENT_ID_FIRST_STEPS";
    public const string achievement_persistence = "YOUR_ACHIEVEMENT_ID_PERSISTENCE";
    public const string achievement_a_legend_is_born = "YOUR_ACHIEVEMENT_ID_A_LEGEND_IS_BORN";
    public const string achievement_perseverance = "YOUR_ACHIEVEMENT_ID_PERSEVERANCE";
    public const string achievement_its_only_the_beginning = "YOUR_ACHIEVEMENT_ID_ITS_ONLY_THE_BEGINNING";
}
