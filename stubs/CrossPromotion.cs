// Stand-in for the cross-promotion ad panel ("more games"): it shows and hides itself and tells its
// listeners. There is no ad service behind it.
using System;
using UnityEngine;

public class CrossPromotion : MonoBehaviour
{
    public enum Status { SHOW, HIDE }

    public Action<Status> onStateChange;

    public void Show()
    {
        gameObject.SetActive(true);
        if (onStateChange != null) onStateChange(Status.SHOW);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        if (onStateChange != null) onStateChange(Status.HIDE);
    }
}
