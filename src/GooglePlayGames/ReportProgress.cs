using System;

namespace GooglePlayGames
{
    /// <summary>
    /// Reports progress of an operation.
    /// </summary>
    /// <param name="id">Identifier.</param>
    /// <param name="progress">Progress value.</param>
    /// <param name="callback">Callback.</param>
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
