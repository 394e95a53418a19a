/*
 * Dims a group of sprites, images and texts while a button is held, then restores them. Awake
 * records each element's starting alpha, and both handlers work from those stored values rather
 * than the current ones. Because of this, repeated presses never build up. The lists are paired by
 * index, so the element lists must not change after Awake.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ButtonAlphaAction : MonoBehaviour
{
    public List<SpriteRenderer> ownSpriteList;
    public List<Image> ownImageList;
    public List<Text> ownTextList;

    List<float> ownSpriteAlphaList;
    List<float> ownImageAlphaList;
    List<float> ownTextAlphaList;

    /// <summary>
    /// Snapshots the alphas once. Later changes to an element's alpha made outside this class are
    /// undone by OnButtonUp.
    /// </summary>
    void Awake ()
    {
        ownSpriteAlphaList = new List<float> ();
        ownImageAlphaList = new List<float> ();
        ownTextAlphaList = new List<float> ();

        for (int i = 0; i < ownSpriteList.Count; i++)
            ownSpriteAlphaList.Add (ownSpriteList [i].color.a);

        for (int i = 0; i < ownImageList.Count; i++)
            ownImageAlphaList.Add (ownImageList [i].color.a);

        for (int i = 0; i < ownTextList.Count; i++)
            ownTextAlphaList.Add (ownTextList [i].color.a);
    }

    /// <summary>
    /// Subtracts 0.2 from the stored alpha, not from the current one. For example, 1.0 becomes 0.8
    /// however many down events arrive.
    /// </summary>
    public void OnButtonDown ()
    {
        for (int i = 0; i < ownSpriteList.Count; i++)
            ownSpriteList [i].color = new Color (ownSpriteList [i].color.r, ownSpriteList [i].color.g, ownSpriteList [i].color.b, ownSpriteAlphaList [i] - 0.2f);

        for (int i = 0; i < ownImageList.Count; i++)
            ownImageList [i].color = new Color (ownImageList [i].color.r, ownImageList [i].color.g, ownImageList [i].color.b, ownImageAlphaList [i] - 0.2f);

        for (int i = 0; i < ownTextList.Count; i++)
            ownTextList [i].color = new Color (ownTextList [i].color.r, ownTextList [i].color.g, ownTextList [i].color.b, ownTextAlphaList [i] - 0.2f);
    }

    /// <summary>
    /// Restores exactly the alphas captured in Awake.
    /// </summary>
    public void OnButtonUp ()
    {
        for (int i = 0; i < ownSpriteList.Count; i++)
            ownSpriteList [i].color = new Color (ownSpriteList [i].color.r, ownSpriteList [i].color.g, ownSpriteList [i].color.b, ownSpriteAlphaList [i]);

        for (int i = 0; i < ownImageList.Count; i++)
            ownImageList [i].color = new Color (ownImageList [i].color.r, ownImageList [i].color.g, ownImageList [i].color.b, ownImageAlphaList [i]);

        for (int i = 0; i < ownTextAlphaList.Count; i++)
            ownTextList [i].color = new Color (ownTextList [i].color.r, ownTextList [i].color.g, ownTextList [i].color.b, ownTextAlphaList [i]);
    }
}
