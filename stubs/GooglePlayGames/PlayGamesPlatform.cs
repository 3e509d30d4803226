// Stand-in for the Play Games service, a sign-in and achievements server that can't be reached
// here: it keeps in memory what the game reports, answers every report with success and prints
// what it holds where the real service would show its screens.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        readonly HashSet<string> unlocked = new HashSet<string>();
        readonly Dictionary<string, int> steps = new Dictionary<string, int>();
        readonly Dictionary<string, long> best = new Dictionary<string, long>();

        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        /// <summary>
        /// Progress 100 unlocks the achievement.
        /// </summary>
        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (progress >= 100)
                unlocked.Add(achievementID);
            callback(true);
        }

        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
        {
            this.steps[achievementID] = this.steps.GetValueOrDefault(achievementID) + steps;
            callback(true);
        }

        /// <summary>
        /// Each board keeps the best score reported to it.
        /// </summary>
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            best[board] = Math.Max(score, best.GetValueOrDefault(board, long.MinValue));
            callback(true);
        }

        public void ShowAchievementsUI()
        {
            Console.WriteLine("Achievements unlocked: " + string.Join(", ", unlocked));
            Console.WriteLine("Achievement steps: " + string.Join(", ", steps.Select(s => s.Key + " " + s.Value)));
        }

        public void ShowLeaderboardUI()
        {
            Console.WriteLine("Leaderboards: " + string.Join(", ", best.Select(b => b.Key + " " + b.Value)));
        }
    }
}
