/*
 * Floats a money icon and its text upward while fading both in, then disables the object.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIMoneyPlus : MonoBehaviour
{
    public ImageObject ownImageObject;
    public Text ownText;

    public void Activate(Vector2 _position)
    {
        ownImageObject.ownRectTransform.position = _position;
        // Anchored z is reset to 0 after the world-position assignment.
        ownImageObject.ownRectTransform.anchoredPosition3D = new Vector3(ownImageObject.ownRectTransform.anchoredPosition3D.x,
                                                                         ownImageObject.ownRectTransform.anchoredPosition3D.y,
                                                                         0);
        // SetRelative makes 300 an upward offset from the current y.
        ownImageObject.ownRectTransform.DOAnchorPosY(300, 2f, false).SetEase(Ease.OutQuad).SetRelative();

        ownImageObject.ownImage.color = new Color(1, 1, 1, 0);
        ownImageObject.ownImage.DOFade(1, 2f).SetEase(Ease.OutQuad);

        ownText.color = new Color(ownText.color.r, ownText.color.g, ownText.color.b, 0);
        // Only the text fade's completion disables the object; alphas are reset on each Activate.
        ownText.DOFade(1, 2f).SetEase(Ease.OutQuad).OnComplete(()=> gameObject.SetActive(false));
    }
}
