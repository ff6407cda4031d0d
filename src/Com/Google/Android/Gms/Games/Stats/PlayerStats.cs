/*
 * Exposes player statistics as getters: purchase and session counts, days since last play, and
 * float probabilities, percentiles and spend figures.
 */
namespace Com.Google.Android.Gms.Games.Stats
{
  public interface PlayerStats
  {
    float getChurnProbability();

    float getHighSpenderProbability();

    int getNumberOfPurchases();

    float getSpendProbability();

    int getNumberOfSessions();

    float getSessionPercentile();

    float getSpendPercentile();

    int getDaysSinceLastPlayed();

    float getAverageSessionLength();

    float getTotalSpendNext28Days();
  }
}
