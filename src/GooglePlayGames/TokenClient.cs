/*
 * Token access for a player. It returns the email both directly and through a status callback, and
 * it also returns an access token, fetches an ID token for a server client ID, and sets a
 * rationale.
 */
namespace GooglePlayGames
{
    using System;
    using GooglePlayGames.BasicApi;

    internal interface TokenClient
    {
        string GetEmail();

        void GetEmail(Action<CommonStatusCodes, string> callback);

        string GetAccessToken();

        void GetIdToken(string serverClientId, Action<String> idTokenCallback);

        void SetRationale(string rationale);
    }
}
