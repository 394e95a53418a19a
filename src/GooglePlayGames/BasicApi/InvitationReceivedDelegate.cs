using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// This delegate will be called when an invitation was received.
    /// </summary>
    /// <param name="invitation">The received invitation.</param>
    /// <param name="shouldAutoAccept"><c>True</c>.</param>
    public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);
}
