/*
 * Runs the title screen and the hand-off into the game scene. Setting CurState calls
 * OnCurStateChange, which either shows the main menu or, for Start, shows the prepare view and
 * begins a chain of steps. The camera tween in BoardingUnitAnimation starts TakeOffAnimation,
 * which lines up owned units through ActivateAlphabet and lifts the balloon. The balloon tween's
 * completion then starts LoadingAnimation, which plays the loading frames and loads the "game"
 * scene asynchronously. Unit sprites come from a pool of children of alphabetCharacterTransform,
 * which ActivateAlphabet reuses once they are deactivated.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class MainManager : MonoBehaviour
{
    public System.Action<eMainState> onCurStateChange;

    public MainUI                   mainUI;

    public SpriteObject             takeOffEffect;
    public List<Sprite>             takeoffEffectSpriteList;
    public List<Sprite>             loadingSpriteList;
    public List<Sprite>             unitSpriteList;

    public Image                    foreLoadingImage;
    public List<PrepareUnit>        prepareUnitList;

    public Transform                balloonParent;
    public Transform                balloon;
    public SpriteRenderer           balloonShadow;
    public Transform                alphabetCharacterTransform;
    public Transform                mainBackground;
    public Transform                prepareBackground;

    public Image                    foreBlack;
    public Text                     loadingText;
    public RectTransform            loadingTransform;

    private eMainState              curState;
    /// <summary>
    /// The setter calls OnCurStateChange directly, so every assignment replays that state's
    /// transitions, even when it repeats the current state.
    /// </summary>
    public eMainState CurState
    {
        get { return curState; }
        set
        {
            curState = value;
            OnCurStateChange(value);
        }
    }

    /// <summary>
    /// Still false during the first state assignment in Awake, so that assignment skips the black
    /// fade; it is set true right after.
    /// </summary>
    private bool                    active;

    /// <summary>
    /// Free unit sprites. alphabetSpriteList holds the ones handed out, and Refresh moves
    /// deactivated ones back here.
    /// </summary>
    private Queue<SpriteObjectWithTag>  alphabetSpriteQueue;
    private List<SpriteObjectWithTag>   alphabetSpriteList;

    AsyncOperation async_operation;

    private void Awake()
    {
        onCurStateChange += OnCurStateChange;
        // Runs while active is still false, so the main view is shown at once without the fade.
        CurState = eMainState.Main;
        active = true;

        prepareUnitList = new List<PrepareUnit>();
        alphabetSpriteQueue = new Queue<SpriteObjectWithTag>();
        alphabetSpriteList = new List<SpriteObjectWithTag>();

        // When DataManager reports everything owned, the '!' entry is marked owned and achievement
        // progress is reported at 100.
        if (DataManager.Instance.IsAllHave)
        {
            DataManager.Instance.alphabetHaveTable['!'] = true;
            SocialPlatformManager.Instance.ReportAchievementProgress("ACHIEVEMENT_ID_PLACEHOLDER", 100);
        }

        for (int i = 0; i < alphabetCharacterTransform.childCount; i++)
        {
            Transform character = alphabetCharacterTransform.GetChild(i);

            // Each child starts hidden with an empty tag; the tag is set when ActivateAlphabet
            // hands the child out.
            alphabetSpriteQueue.Enqueue(new SpriteObjectWithTag
                (character.GetComponent<SpriteRenderer>(), character, string.Empty));

            alphabetCharacterTransform.GetChild(i).gameObject.SetActive(false);
        }

        // prepareUnitList is rebuilt from the same children, replacing whatever list was assigned
        // before Awake.
        for (int i = 0; i < alphabetCharacterTransform.childCount; i++)
        {
            prepareUnitList.Add(alphabetCharacterTransform.GetChild(i).GetComponent<PrepareUnit>());
        }
    }

    private void Start()
    {
        // Both branches make the same two calls; only a current clip already named "bgm" skips
        // them.
        if (AudioManager.Instance.bgmChannel.clip != null)
        {
            if (AudioManager.Instance.bgmChannel.clip.name != "bgm")
            {
                AudioManager.Instance.SetBGM("bgm");
                AudioManager.Instance.PlayBGM(true, 3f);
            }
        }
        else
        {
            AudioManager.Instance.SetBGM("bgm");
            AudioManager.Instance.PlayBGM(true, 3f);
        }
    }

    /// <summary>
    /// Hands out one pooled unit sprite for _letter and activates its PrepareUnit. Refresh runs
    /// first so that units deactivated since the last call can be reused. If the pool is still
    /// empty, the request is dropped with no error.
    /// </summary>
    public void ActivateAlphabet(char _letter)
    {
        Refresh();

        if (alphabetSpriteQueue.Count <= 0)
        {
            return;
        }

        SpriteObjectWithTag obj = alphabetSpriteQueue.Dequeue();
        obj.ownSpriteObject.ownTransform.gameObject.SetActive(true);
        obj.ownSpriteObject.ownSpriteRenderer.sprite = unitSpriteList[UnitInfoTable.GetIndex(_letter)];
        obj.tag = _letter.ToString();

        // The position of _letter in alphabetList picks the PrepareUnit sprite. The letter must be
        // in that list or be '!', otherwise the index stays -1.
        int prepareIndex = -1;

        for (int i = 0; i < UnitInfoTable.alphabetList.Count; i++)
        {
            if (UnitInfoTable.alphabetList[i] == _letter)
            {
                prepareIndex = i;
                break;
            }
        }

        // '!' takes the slot just past the alphabet entries; with 26 letters in alphabetList, it
        // uses unitSpriteList[26].
        if (_letter == '!')
            prepareIndex = UnitInfoTable.alphabetList.Count;

        obj.ownSpriteObject.ownTransform.GetComponent<PrepareUnit>().Activate(unitSpriteList[prepareIndex], _letter);
        alphabetSpriteList.Add(obj);
    }

    /// <summary>
    /// Deactivated units are collected first and moved afterwards, so alphabetSpriteList is not
    /// changed while it is being scanned. The Contains checks stop a unit from being queued twice.
    /// </summary>
    private void Refresh()
    {
        List<SpriteObjectWithTag> inactiveList = new List<SpriteObjectWithTag>();

        for (int i = 0; i < alphabetSpriteList.Count; i++)
        {
            if (!alphabetSpriteList[i].ownSpriteObject.ownTransform.gameObject.activeSelf)
            {
                inactiveList.Add(alphabetSpriteList[i]);
            }
        }

        for (int i = 0; i < inactiveList.Count; i++)
        {
            if (!alphabetSpriteQueue.Contains(inactiveList[i]))
                alphabetSpriteQueue.Enqueue(inactiveList[i]);

            if (alphabetSpriteList.Contains(inactiveList[i]))
                alphabetSpriteList.Remove(inactiveList[i]);
        }
    }

    private void BoardingUnit()
    {
        StartCoroutine("BoardingUnitAnimation");
    }

    /// <summary>
    /// Only starts the camera tween and ends after one frame. The tween's completion callback
    /// starts TakeOffAnimation once the camera reaches y 11.73 after 1 second.
    /// </summary>
    IEnumerator BoardingUnitAnimation()
    {
        Camera.main.transform.DOMoveY(11.73f, 1f).SetEase(Ease.OutBack).OnComplete
            (
            () =>
            {
                StartCoroutine("TakeOffAnimation");
            }
           );

        yield return null;
    }

    IEnumerator TakeOffAnimation()
    {
        for (int i = 0; i < UnitInfoTable.alphabetList.Count; i++)
        {
            char letter = UnitInfoTable.alphabetList[i];

            // Only letters with a max-level entry, plus 'A', are shown. 'A' appears AttackerCount
            // times and any other letter appears once if its level is above 0; for example,
            // AttackerCount 3 gives three 'A' units spaced 0.02 seconds apart.
            if (UnitInfoTable.unitMaxLevelTable.ContainsKey(letter) || letter == 'A')
            {
                int unitCount = (letter == 'A') ? DataManager.Instance.AttackerCount : ((DataManager.Instance.unitLevelTable[letter]) > 0 ? 1 : 0);

                for (int j = 0; j < unitCount; j++)
                {
                    ActivateAlphabet(letter);

                    yield return new WaitForSeconds(0.02f);
                }
            }
        }

        // The '!' unit is added after all the letters, and only when it is owned.
        char dictionaryLetter = '!';
        if (DataManager.Instance.alphabetHaveTable
            [dictionaryLetter])
        {
            ActivateAlphabet(dictionaryLetter);
        }

        // Holds the lined-up units on screen before lift-off.
        yield return new WaitForSeconds(1f);

        WaitForSeconds waitSec = new WaitForSeconds(0.1f);
        int nowAni = 0;

        // These tweens start together and run alongside the rest of the coroutine. The effect
        // fades out over 1 second after a 0.5-second delay that matches the wait below. The
        // balloon rises 30 units from its current spot over 2 seconds and then starts
        // LoadingAnimation. The shadow shrinks and fades over 3 seconds.
        takeOffEffect.ownSpriteRenderer.DOFade(0f, 1f).SetDelay(0.5f).OnComplete
            (
            () =>
            {
                takeOffEffect.ownTransform.gameObject.SetActive(false);
            }
            );

        balloon.DOMoveY(30f, 2f).SetRelative().SetEase(Ease.InCirc).OnComplete
            (
            () =>
            {
                StartCoroutine("LoadingAnimation");
            }
            );

        balloonShadow.DOFade(0.01f, 3f);
        balloonShadow.transform.DOScale(0f, 3f);

        // The first effect frame appears as the fade begins. The loop below then steps one frame
        // every 0.1 seconds and exits once it passes the last frame, so 6 frames are shown over
        // 0.5 seconds.
        yield return new WaitForSeconds(0.5f);
        takeOffEffect.ownSpriteRenderer.sprite = takeoffEffectSpriteList[nowAni];

        AudioManager.Instance.PlayEffect("hotairballoon_takeoff");
        AudioManager.Instance.StopBGM(true, 1f);

        while (true)
        {
            yield return waitSec;

            nowAni++;

            if (nowAni >= takeoffEffectSpriteList.Count)
            {
                break;
            }

            takeOffEffect.ownSpriteRenderer.sprite = takeoffEffectSpriteList[nowAni];
        }
    }

    /// <summary>
    /// Plays the loading cloud frames over an overlay that fades in, then loads the "game" scene
    /// asynchronously while the text animates.
    /// </summary>
    IEnumerator LoadingAnimation()
    {
        WaitForSeconds waitSec = new WaitForSeconds(0.1f);
        int nowAni = 0;
        foreLoadingImage.gameObject.SetActive(true);
        foreLoadingImage.sprite = loadingSpriteList[nowAni];
        // Starts fully transparent so the 0.2-second fade brings the first frame in.
        foreLoadingImage.color = new Color(1f, 1f, 1f, 0f);
        foreLoadingImage.DOFade(1f, 0.2f);

        AudioManager.Instance.PlayEffect("loading_clound");

        // The LOADING text stays hidden until the cloud frames have finished.
        loadingTransform.gameObject.SetActive(false);

        while (true)
        {
            yield return waitSec;

            nowAni++;

            if (nowAni >= loadingSpriteList.Count)
            {
                break;
            }

            foreLoadingImage.sprite = loadingSpriteList[nowAni];
        }

        loadingTransform.gameObject.SetActive(true);
        int count = 0;
        float time = 0f;
        // The load starts only after the last frame, so the cloud animation is complete before the
        // scene switches.
        async_operation = SceneManager.LoadSceneAsync("game");

        while (true)
        {
            yield return waitSec;

            count++;

            // The dots cycle 1, 2, 3, 1, so the text runs from "LOADING." to "LOADING..." and
            // back, changing every 0.1 seconds.
            if(count > 3)
            {
                count = 1;
            }
            loadingText.text = "LOADING";
            for (int i=0;i<count; i++)
            {
                loadingText.text = loadingText.text + ".";
            }
            
            time += 0.1f;
            // Polled once every 0.1 seconds; the loop exits when the load completes.
            if (async_operation.isDone)
            {
                break;
            }
        }
        
    }

    private void OnCurStateChange(eMainState _state)
    {
        switch (_state)
        {
            case eMainState.Main:

                // With active set, the views swap only when the black overlay is fully opaque at
                // 0.5 seconds. The overlay then fades back out over 0.5 seconds and is hidden.
                if (active)
                {
                    foreBlack.gameObject.SetActive(true);
                    foreBlack.color = new Color(0f, 0f, 0f, 0f);
                    foreBlack.DOFade(1f, 0.5f).OnComplete
                        (
                        () =>
                        {
                            foreBlack.DOFade(0f, 0.5f).OnComplete
                            (
                            () =>
                            {
                                foreBlack.gameObject.SetActive(false);
                            }
                            );

                            mainUI.gameObject.SetActive(true);
                            alphabetCharacterTransform.gameObject.SetActive(false);
                            mainBackground.gameObject.SetActive(true);
                            prepareBackground.gameObject.SetActive(false);
                        }
                        );
                }
                else
                {
                    foreBlack.gameObject.SetActive(false);

                    mainUI.gameObject.SetActive(true);
                    alphabetCharacterTransform.gameObject.SetActive(false);
                    mainBackground.gameObject.SetActive(true);
                    prepareBackground.gameObject.SetActive(false);
                }

                break;

            case eMainState.Start:
                
                // BoardingUnit begins the take-off chain, and the prepare view is switched on at
                // once, without the black fade used for Main.
                BoardingUnit();
                mainUI.gameObject.SetActive(false);
                alphabetCharacterTransform.gameObject.SetActive(true);
                mainBackground.gameObject.SetActive(false);
                prepareBackground.gameObject.SetActive(true);

                break;
        }
    }
}
