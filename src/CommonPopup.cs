/*
 * Runs a yes/no popup. Activate sets the texts and callbacks, and lays the buttons out for one or
 * two choices. Either answer runs its callback and then hides the popup. The press handlers give
 * any button a scale tween.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CommonPopup : MonoBehaviour
{

    public Text questionText;
    public Text yesText;
    public Text noText;

    public Button yesButton;
    public Button noButton;

    public VoidCallBack onYesButtonClick;
    public VoidCallBack onNoButtonClick;

    public void Activate (VoidCallBack _onYes, VoidCallBack _onNo, string _questionString = "are you sure?", string _yesString = "yes", string _noString = "no")
    {
        // Passing null for the no text hides the no button and centres the yes button.
        if (_noString == null)
        {
            yesButton.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0f, -135f);
            noButton.gameObject.SetActive (false);
        }

        else
        {
            yesButton.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (210f, -135f);
            noButton.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-210f, -135f);
            noButton.gameObject.SetActive (true);
        }

        onYesButtonClick = _onYes;
        onNoButtonClick = _onNo;

        questionText.text = _questionString;
        yesText.text = _yesString;
        noText.text = _noString;


    }

    public void OnYesButtonClick ()
    {
        if (onYesButtonClick != null)
            onYesButtonClick ();

        // This runs after the callback, so a callback that calls Activate again still ends with
        // the popup hidden.
        gameObject.SetActive (false);
    }

    public void OnNoButtonClick ()
    {
        if (onNoButtonClick != null)
            onNoButtonClick ();

        gameObject.SetActive (false);
    }

    public void OnButtonDown (Transform _ownTransform)
    {
        AudioManager.Instance.PlayEffect ("button");
        // Killing the running scale tween keeps the press and release tweens from fighting over
        // the scale.
        _ownTransform.DOKill ();
        _ownTransform.DOScale (1.1f, 0.2f);
    }

    public void OnButtonUp (Transform _ownTransform)
    {
        _ownTransform.DOKill ();
        _ownTransform.DOScale (1f, 0.2f);
    }
}
