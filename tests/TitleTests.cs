using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class TitleTests
{
    [Fact]
    public void LoadingFadesInItsImagesInTurnThenOpensMain()
    {
        Play.Scene("loading");
        List<Image> images = Play.Find<Loading>().loadingTextList;

        Play.Wait(0.15f);
        Assert.True(images[0].color.a > images[1].color.a);
        Assert.Equal(0f, images[6].color.a);

        Play.Wait(0.6f);
        Assert.All(images, image => Assert.Equal(1f, image.color.a, 3));
        Assert.Equal("loading", SceneManager.GetActiveScene().name);

        Play.Wait(0.6f);
        Assert.Equal("main", SceneManager.GetActiveScene().name);
    }
}
