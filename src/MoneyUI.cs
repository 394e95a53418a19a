/*
 * Keeps a money label counting toward the latest amount. It reads from GameManager in the scene
 * named game and from DataManager elsewhere. Each change event restarts a coroutine that moves the
 * shown number one step per frame and finally syncs it to the manager's current value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MoneyUI : MonoBehaviour
{
    public Text moneyText;
    int curMoney;

    private void OnEnable()
    {
        if (SceneManager.GetActiveScene().name.Equals("game"))
        {
            GameManager.Instance.onGetMoneyChange += OnMoneyChange;
            curMoney = GameManager.Instance.GetMoney;
        }
        else
        {
            DataManager.Instance.onMoneyChange += OnMoneyChange;
            curMoney = DataManager.Instance.Money;
        }

        moneyText.text = curMoney.ToString();
    }

    private void OnDisable()
    {
        if (SceneManager.GetActiveScene().name.Equals("game"))
            GameManager.Instance.onGetMoneyChange -= OnMoneyChange;
        else
            DataManager.Instance.onMoneyChange -= OnMoneyChange;
    }

    private void OnMoneyChange(int _value)
    {
        // Stopping by name first leaves only one count running, toward the newest target.
        StopCoroutine("MoneyAnimation");
        StartCoroutine("MoneyAnimation", _value);
    }

    IEnumerator MoneyAnimation(int _dest)
    {
        while (true)
        {
            int offset = _dest - curMoney;
            int factor = 0;
            if (offset > 0) factor = 1;
            else factor = -1;

            // The step is the largest of 1000, 100, 10 or 1 that fits in the remaining gap. From 0
            // to 1250 the frames show 1000, 1100, 1200, 1210 and so on up to 1250.
            offset = Mathf.Abs(_dest - curMoney);
            if(offset / 1000 > 0)
            {
                curMoney += 1000 * factor;
            }
            else if(offset / 100 > 0)
            {
                curMoney += 100 * factor;
            }
            else if (offset / 10 > 0)
            {
                curMoney += 10 * factor;
            }
            else
            {
                curMoney += 1 * factor;
            }
            moneyText.text = curMoney.ToString();

            // The gap was measured before this frame's step, so the loop ends on the pass after
            // the target is reached, and reloading the manager's value sets the final display.
            if(offset <= 0)
            {
                if (SceneManager.GetActiveScene().name.Equals("game"))
                {
                    curMoney = GameManager.Instance.GetMoney;
                }
                else
                {
                    curMoney = DataManager.Instance.Money;
                }
                moneyText.text = curMoney.ToString();

                yield break;
            }
            yield return null;
        }
    }
}
