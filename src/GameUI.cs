using UnityEngine;

/// <summary>
/// The battle's UI: the key gauge, and pools of the damage numbers and word balloons shown over the
/// field.
/// </summary>
public class GameUI : MonoBehaviour
{
    public KeyGauge keyGauge;

    public DamageText prDamageText;
    public DialogBalloon prDialogBalloon;
    public RectTransform damageTextTransform;

    private ObjectPool<DamageText> damageTextPool;
    private ObjectPool<DialogBalloon> dialogBalloonPool;

    private void Awake()
    {
        damageTextPool = new ObjectPool<DamageText>(prDamageText, 40, damageTextTransform);
        dialogBalloonPool = new ObjectPool<DialogBalloon>(prDialogBalloon, 5, damageTextTransform);
    }

    /// <summary>
    /// Shows _value over a world point, placed the way DialogBalloon places itself.
    /// </summary>
    public void ActivateDamageText(Vector3 _position, int _value, string _tag)
    {
        DamageText damageText = damageTextPool.Take();
        if (damageText == null)
            return;

        RectTransform rectTransform = damageText.GetComponent<RectTransform>();
        rectTransform.position = (Vector2)_position - (Vector2)Camera.main.transform.position;
        rectTransform.anchoredPosition3D = new Vector3(rectTransform.anchoredPosition3D.x, rectTransform.anchoredPosition3D.y, 0f);
        damageText.Activate(_value, _tag);
    }

    public void ActivateBalloon(Vector3 _position, string _text)
    {
        DialogBalloon balloon = dialogBalloonPool.Take();
        if (balloon != null)
            balloon.Activate(_position, _text);
    }
}
