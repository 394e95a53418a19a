using UnityEngine;

/// <summary>
/// The dictionary panel: picking a letter walks its main-screen unit to the centre.
/// </summary>
public class DictionaryUI : MonoBehaviour
{
    public MainUnitManager mainUnitManager;

    // False while the picked unit walks; MainUnit sets it true on arrival.
    public bool IsDone { get; set; } = true;

    private MainUnit curUnit;

    public void SetChar(char _letter)
    {
        MainUnit unit = mainUnitManager.GetCharacter(_letter);
        if (unit == null)
            return;

        if (curUnit != null && curUnit != unit)
            curUnit.StopAction();

        curUnit = unit;
        IsDone = false;
        unit.MoveToCenter();
    }
}
