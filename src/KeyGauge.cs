/*
 * Shows the key energy bar and key count, driven by two GameManager events that are subscribed
 * only while the object is enabled. Each energy update animates the bar toward energy divided by
 * KEY_ENERGY_MAX. Reaching the max instead plays a key pop and a blinking full image, adds a key,
 * takes the max off the energy and raises the max by 5. The isFulled flag carries over to the next
 * update below the max so the bar restarts from empty.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class KeyGauge : MonoBehaviour
{
    public RectTransform iconTransform;
    public Image keyImage;
    public Text keyCountText;
    public Image keyGaugeBar, keyFullImage, lockImage;
    private Tween fillTween;
    private bool isFulled;

    private void OnEnable()
    {
        // Removed again in OnDisable, so each re-enable adds one handler rather than stacking
        // duplicates.
        GameManager.Instance.onKeyEnergyChange += OnKeyEnergyChange;
        GameManager.Instance.onKeyCountChange += OnKeyCountChange;

        isFulled = false;

        keyFullImage.gameObject.SetActive(false);
        keyImage.gameObject.SetActive(false);
    }

    private void OnDisable()
    {
        GameManager.Instance.onKeyEnergyChange -= OnKeyEnergyChange;
        GameManager.Instance.onKeyCountChange -= OnKeyCountChange;

        isFulled = false;

        keyImage.gameObject.SetActive(false);
    }

    private void OnKeyEnergyChange(int _keyGauge)
    {
        // Pausing stops a fill that is still running so it does not keep moving the bar alongside
        // the new tween.
        if (fillTween != null)
        {
            fillTween.Pause();
        }

        if (_keyGauge >= CustomConstants.KEY_ENERGY_MAX)
        {
            // tween to 1f, play key effect, update count, subtract used energy and raise the max
            fillTween = keyGaugeBar.DOFillAmount(Mathf.Clamp((float)_keyGauge / CustomConstants.KEY_ENERGY_MAX, 0f, 1f), 0.5f)
                .SetEase(Ease.OutQuad)
                .OnComplete(() => {
                    // A key pop still showing from an earlier fill is killed and restarted from
                    // alpha 1 and scale 2. Either way it grows to scale 4 over 0.5 s, fades out
                    // after 0.6 s and hides.
                    if (!keyImage.gameObject.activeSelf)
                    {
                        keyImage.gameObject.SetActive(true);

                        keyImage.color = new Color(1f, 1f, 1f, 1f);
                        keyImage.GetComponent<RectTransform>().localScale = Vector3.one * 2f;

                        keyImage
                        .DOFade(0f, 0.5f)
                        .SetDelay(.6f)
                        .OnComplete(() => {
                            keyImage.gameObject.SetActive(false);
                        });
                        keyImage.GetComponent<RectTransform>()
                        .DOScale(4f, 0.5f)
                        .SetEase(Ease.OutCirc);
                    }
                    else
                    {
                        keyImage.DOKill();
                        keyImage.GetComponent<RectTransform>().DOKill();

                        keyImage.color = new Color(1f, 1f, 1f, 1f);
                        keyImage.GetComponent<RectTransform>().localScale = Vector3.one * 2f;

                        keyImage
                        .DOFade(0f, 0.5f)
                        .SetDelay(.6f)
                        .OnComplete(() => {
                            keyImage.gameObject.SetActive(false);
                        });
                        keyImage.GetComponent<RectTransform>()
                        .DOScale(4f, 0.5f)
                        .SetEase(Ease.OutCirc);
                    }

                    GameManager.Instance.KeyCount++;
                    keyFullImage.gameObject.SetActive(true);

                    // Starts transparent; a 0.1 s fade with four yoyo loops runs 0, 1, 0, 1, 0, so
                    // it ends invisible just before being hidden.
                    keyFullImage.color = new Color(1f, 1f, 1f, 0f);

                    isFulled = true;

                    // With max 10 and energy 12, energy becomes 2 and the max becomes 15.
                    GameManager.Instance.KeyEnergy -= CustomConstants.KEY_ENERGY_MAX;
                    // Every later ratio in this battle uses the larger max; GameManager resets it.
                    CustomConstants.KEY_ENERGY_MAX += 5;
                    keyFullImage.DOFade(1f, 0.1f)
                    .SetLoops(4, LoopType.Yoyo)
                    .OnComplete(() =>
                    {
                        keyFullImage.gameObject.SetActive(false);
                    });
                });
        }
        else
        {
            // tween to value, set reset bool
            if (isFulled)
            {
                // After a full gauge the bar sits at 1; snapping it to 0 makes a new fill, such as
                // 2 of 15 (about 0.13), grow up from empty instead of shrinking.
                keyGaugeBar.fillAmount = 0f;

                isFulled = false;
            }

            fillTween = keyGaugeBar.DOFillAmount(Mathf.Clamp((float)_keyGauge / CustomConstants.KEY_ENERGY_MAX, 0f, 1f), 0.5f)
            .SetEase(Ease.OutQuad);
        }
    }

    private void OnKeyCountChange(int _keyCount)
    {
        // A count of 3 displays as x3.
        keyCountText.text = "x" + _keyCount.ToString();
    }
}
