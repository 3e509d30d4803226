using UnityEngine;
using GooglePlayGames;

/// <summary>
/// Hands the game's achievements and scores to Play Games and opens its screens. A report's
/// outcome arrives in its callback; a failed one is only logged.
/// </summary>
public class GPGScript : MonoBehaviour
{
    public static void UnlockAchievement(string id)
    {
        PlayGamesPlatform.Instance.ReportProgress(id, 100.0, (bool success) => Report(success, id));
    }

    public static void IncrementAchievement(string id, int steps)
    {
        PlayGamesPlatform.Instance.IncrementAchievement(id, steps, (bool success) => Report(success, id));
    }

    public static void AddScoreToLeaderboard(string board, long score)
    {
        PlayGamesPlatform.Instance.ReportScore(score, board, (bool success) => Report(success, board));
    }

    public static void ShowLeaderboardsUI()
    {
        PlayGamesPlatform.Instance.ShowLeaderboardUI();
    }

    public static void ShowAchievementsUI()
    {
        PlayGamesPlatform.Instance.ShowAchievementsUI();
    }

    static void Report(bool success, string id)
    {
        if (!success)
            Debug.Log("Play Games refused " + id);
    }
}
