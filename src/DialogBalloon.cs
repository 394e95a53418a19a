/*
 * Shows a speech balloon at a world point, kept in place by subtracting the camera position on
 * every frame. The balloon pops in over 0.3 s, holds for 0.6 s, shrinks over 0.3 s and then
 * deactivates.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class DialogBalloon : MonoBehaviour
{
    public ImageObject ownImageObject;
    public Text ownText;
    Vector2 spawnPosition;

    public void Activate (Vector2 _spawnPosition, string _text)
    {
        spawnPosition = _spawnPosition;
        ownImageObject.ownRectTransform.position = _spawnPosition - (Vector2)Camera.main.transform.position;
        // Keeps only x and y from the position set above and forces the depth to zero.
        ownImageObject.ownRectTransform.anchoredPosition3D = new Vector3 (ownImageObject.ownRectTransform.anchoredPosition3D.x, ownImageObject.ownRectTransform.anchoredPosition3D.y, 0f);

        ownImageObject.ownRectTransform.localScale = Vector3.zero;
        ownImageObject.ownRectTransform.DOScale (1f, 0.3f).OnComplete (delegate
        {
            ownImageObject.ownRectTransform.DOScale (0f, 0.3f).SetDelay (0.6f).OnComplete (delegate
            {
                gameObject.SetActive (false);
            });
        });

        ownText.text = _text;
    }

    /// <summary>
    /// Repeats the placement every frame, so the balloon stays at its spawn point while the camera
    /// moves.
    /// </summary>
    void Update ()
    {
        ownImageObject.ownRectTransform.position = spawnPosition - (Vector2)Camera.main.transform.position;
        ownImageObject.ownRectTransform.anchoredPosition3D = new Vector3 (ownImageObject.ownRectTransform.anchoredPosition3D.x, ownImageObject.ownRectTransform.anchoredPosition3D.y, 0f);
    }
}
