using UnityEngine;

/// <summary>
/// The title screen's menu root; its Start button boards the squad.
/// </summary>
public class MainUI : MonoBehaviour
{
    public MainManager mainManager;

    public void OnStartButtonClick()
    {
        mainManager.CurState = eMainState.Start;
    }
}
