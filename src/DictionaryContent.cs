/*
 * Lets a dictionary key select its letter only when the letter is owned. Keys that are not owned
 * are drawn at low alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class DictionaryContent : MonoBehaviour
{
    public DictionaryUI dictionaryUI;
    public char letter;
    public Image keyImage;
    bool isHave;

    void OnEnable ()
    {
        // Ownership is read once on enable, so a purchase made while this key is shown is picked
        // up only after it is re-enabled.
        isHave = DataManager.Instance.alphabetHaveTable[letter];   
        if (isHave)
            keyImage.color = Color.white;
        else
            keyImage.color = new Color32 (255, 255, 255, 78);
    }

    public void OnClick ()
    {
        if (!isHave)
            return;

        dictionaryUI.SetChar (letter);
    }
}
