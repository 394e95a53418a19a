/*
 * Creates one shared instance on first use and passes achievement progress to Unity's Social API,
 * logging the callback's result.
 */
using UnityEngine;

/// <summary>
/// Reports achievements to the platform's social service.
/// </summary>
public class SocialPlatformManager
{
    private static SocialPlatformManager instance;
    public static SocialPlatformManager Instance
    {
        get
        {
            if (instance == null)
                instance = new SocialPlatformManager();
            return instance;
        }
    }

    public void ReportAchievementProgress(string _id, double _progress)
    {
        // Unity reads the progress as a percentage from 0 to 100.
        Social.ReportProgress(_id, _progress, (bool _success) =>
        {
            Debug.Log("Achievement " + _id + " " + _progress + "% " + (_success ? "reported" : "failed"));
        });
    }
}
