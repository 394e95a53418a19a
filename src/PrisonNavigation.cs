/*
 * Points an on-screen indicator at a tracked world transform and shows its distance in metres.
 * Activate stores the target and places the indicator at once, FixedUpdate repeats the same
 * placement each physics step while a target is set, and Deactivate clears the target and hides
 * the pointer, text and image. The indicator is offset from the camera by the camera-to-target
 * vector, clamped to a screen band, and hidden while it sits inside an inner zone.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrisonNavigation : MonoBehaviour
{

    public RectTransform ownRectTransform;
    public RectTransform navigator;
    public RectTransform prisonImage;
    public RectTransform gameParentTransform;

    public Text meterText;

    private Transform targetTransform;

    /// <summary>
    /// Setting the target here is what turns on the FixedUpdate tracking, and the placement runs
    /// immediately so the indicator is correct before the next physics step.
    /// </summary>
    public void Activate(Transform _transform)
    {
        targetTransform = _transform;
        // The aim point is 1.5 units above the target's pivot, and the vector runs from the camera
        // to that point.
        Vector2 directionVector = (Vector2)targetTransform.position + new Vector2(0f, 1.5f) - (Vector2)Camera.main.transform.position;
        Vector2 _position = (Vector2)Camera.main.transform.position + directionVector;
        float angle = Mathf.Atan2(directionVector.normalized.y, directionVector.normalized.x);
        // Atan2 gives radians from the +x axis; subtracting 90 degrees makes a pointer that faces
        // up at zero rotation face the target. For a target due right the angle is 0, so z becomes
        // -90.
        navigator.localEulerAngles = new Vector3(0, 0, angle * Mathf.Rad2Deg - 90);

        float minDistance = -421f;
        int distance = 400;
        // With IsNoAds set, the lower clamp drops from -421 to -521 and the vertical hide
        // threshold grows from 400 to 500.
        if (DataManager.Instance.IsNoAds)
        {
            minDistance = -521f;
            distance = 500;
        }

        // _position minus the camera equals directionVector, so the indicator is moved by that
        // world-unit offset. This must come before the clamp, which reads the anchoredPosition it
        // produces.
        ownRectTransform.position = new Vector3(_position.x - Camera.main.transform.position.x,
                                                _position.y - Camera.main.transform.position.y,
                                                ownRectTransform.position.z);
        ownRectTransform.anchoredPosition = new Vector2(Mathf.Clamp(ownRectTransform.anchoredPosition.x, -Screen.width * 0.3f, Screen.width * 0.3f),
                                                        Mathf.Clamp(ownRectTransform.anchoredPosition.y, minDistance, 821));

        // The hide zone sits inside the horizontal clamp: on a 1080-wide screen x is clamped to
        // ±324 and the parts hide while |x| < 270 and |y| is below distance.
        if (Mathf.Abs(ownRectTransform.anchoredPosition.x) < Screen.width * 0.25f
            && Mathf.Abs(ownRectTransform.anchoredPosition.y) < distance)
        {
            meterText.gameObject.SetActive(false);
            navigator.gameObject.SetActive(false);
            prisonImage.gameObject.SetActive(false);
        }
        else
        {
            meterText.gameObject.SetActive(true);
            navigator.gameObject.SetActive(true);
            prisonImage.gameObject.SetActive(true);
        }
        // The int cast truncates, so 12.7 units shows as "12M".
        meterText.text = (int)directionVector.magnitude + "M";
    }

    void FixedUpdate()
    {
        if (targetTransform != null)
        {
            // Only activeSelf is checked, so a target hidden through an inactive parent keeps
            // being tracked.
            if (!targetTransform.gameObject.activeSelf)
            {
                Deactivate();
                return;
            }
            Vector2 directionVector = (Vector2)targetTransform.position + new Vector2(0f, 1.5f) - (Vector2)Camera.main.transform.position;
            Vector2 _position = (Vector2)Camera.main.transform.position + directionVector;

            float angle = Mathf.Atan2(directionVector.normalized.y, directionVector.normalized.x);
            navigator.localEulerAngles = new Vector3(0, 0, angle * Mathf.Rad2Deg - 90);

            float minDistance = -421f;
            int distance = 400;
            if (DataManager.Instance.IsNoAds)
            {
                minDistance = -521f;
                distance = 500;
            }

            ownRectTransform.position = new Vector3(_position.x - Camera.main.transform.position.x,
                                                    _position.y - Camera.main.transform.position.y,
                                                    ownRectTransform.position.z);
            ownRectTransform.anchoredPosition = new Vector2(Mathf.Clamp(ownRectTransform.anchoredPosition.x, -Screen.width * 0.3f, Screen.width * 0.3f),
                                                            Mathf.Clamp(ownRectTransform.anchoredPosition.y, minDistance, 821));

            meterText.text = (int)directionVector.magnitude + "M";

            if (Mathf.Abs(ownRectTransform.anchoredPosition.x) < Screen.width * 0.25f
                && Mathf.Abs(ownRectTransform.anchoredPosition.y) < distance)
            {
                meterText.gameObject.SetActive(false);
                navigator.gameObject.SetActive(false);
                prisonImage.gameObject.SetActive(false);
            }
            else
            {
                meterText.gameObject.SetActive(true);
                navigator.gameObject.SetActive(true);
                prisonImage.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// ownRectTransform itself stays active; only its three child parts are hidden.
    /// </summary>
    public void Deactivate()
    {
        targetTransform = null;

        meterText.gameObject.SetActive(false);
        navigator.gameObject.SetActive(false);
        prisonImage.gameObject.SetActive(false);
    }
}
