/*
 * Shows a floating damage number, blue for the "Friendly" tag and crimson otherwise. It fades out
 * while it rises 200 units over one second, then deactivates itself.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DamageText : MonoBehaviour
{
    public Text damageText;

    public void Activate (int _attack, string _tag)
    {
        if (_tag.Equals ("Friendly"))
            damageText.color = Color.blue;
        else
            damageText.color = new Color32 (198, 20, 75, 255);

        damageText.text = _attack.ToString ();

        damageText.DOFade (0f, 1f);
        // SetRelative makes the 200 an offset from the current position, not a target position.
        damageText.GetComponent<RectTransform> ().DOAnchorPosY (200f, 1f).SetEase (Ease.OutQuad).SetRelative ().OnComplete (delegate
        {
            gameObject.SetActive (false);
        });
    }
}
