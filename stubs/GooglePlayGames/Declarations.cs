// Stand-in for the Play Games plugin: bare declarations of the types and namespaces that the
// plugin fragments in src/ name, with only what they use.
namespace GooglePlayGames
{
    public class PlayGamesUserProfile
    {
        internal PlayGamesUserProfile(string displayName, string playerId, string avatarUrl)
        {
        }
    }

    public interface TokenClient
    {
    }
}

namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Success is above zero and failure below, as CommonTypesUtil reads it.
    /// </summary>
    public enum ResponseStatus
    {
        Success = 1,
        Failure = -1
    }

    public enum CommonStatusCodes
    {
    }

    public interface IEvent
    {
    }

    public class PlayerStats
    {
    }

    public struct PlayGamesClientConfiguration
    {
    }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation
    {
    }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
}

namespace GooglePlayGames.Native
{
    public interface PlatformConfiguration
    {
    }
}

namespace GooglePlayGames.Native.PInvoke
{
}

namespace GooglePlayGames.OurUtils
{
}
