using UnityEngine;

/// <summary>
/// The game scene's UI root.
/// </summary>
public class UIManager : MonoBehaviour
{
    public static UIManager Instance;

    public GameUI gameUI;

    private void Awake()
    {
        Instance = this;
    }
}
