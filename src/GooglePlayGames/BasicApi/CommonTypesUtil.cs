/*
 * Any ResponseStatus with a positive underlying value counts as success.
 */
using UnityEngine;

namespace GooglePlayGames.BasicApi
{
    public class CommonTypesUtil
    {
        public static bool StatusIsSuccess(ResponseStatus status)
        {
            return status > 0;
        }
    }
}
