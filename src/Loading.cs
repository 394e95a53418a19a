/*
 * Fades in each listed image in list order, 0.1 s apart, and one second after start begins loading
 * the main scene asynchronously.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class Loading : MonoBehaviour
{
    public List<Image> loadingTextList;

    private void Start()
    {
        for (int i = 0; i < loadingTextList.Count; i++)
        {
            Color tempColor = loadingTextList[i].color;
            loadingTextList[i].color = new Color(tempColor.r, tempColor.g, tempColor.b, 0f);
            loadingTextList[i].DOFade(1f, 0.1f)
            .SetDelay(0.1f * i);
        }

        // Invoke finds LoadScene by its name string, so renaming the method breaks this call.
        Invoke("LoadScene", 1f);
    }

    private void LoadScene()
    {
        SceneManager.LoadSceneAsync("main");
    }
}
