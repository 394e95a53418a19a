using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pairs a UI image with its RectTransform.
/// </summary>
[System.Serializable]
public class ImageObject
{
    public RectTransform ownRectTransform;
    public Image ownImage;
}
