// Stand-in for Unity's ads service: no ad is shown, and the answer is Finished unless a test sets
// another.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        /// <summary>
        /// What every Show answers.
        /// </summary>
        public static ShowResult answer = ShowResult.Finished;

        public static void Show(string placementId, ShowOptions showOptions)
        {
            showOptions.resultCallback(answer);
        }
    }
}
