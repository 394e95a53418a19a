/*
 * Drives one shop row that buys one more attacker of a letter, for a price that grows with the
 * number already owned. OnEnable fills the texts and subscribes to money changes, and OnDisable
 * removes that handler. A purchase takes money, raises the count, marks the letter as owned and
 * saves. Disable only dims the row. The row is brightened again only when OnEnable resets it.
 */
using UnityEngine;
using UnityEngine.UI;

public class AttackerUnitContent : MonoBehaviour
{
    public char letter;
    public Text countText;
    public Text moneyText;
    public Text damageText;
    public Text rangeText;
    public Text hpText;
    public Image moneyIcon;

    public Image buttonImage;
    public Image buttonCover;

    private int money;
    void OnEnable ()
    {
        countText.text = DataManager.Instance.AttackerCount + "/" + 150;
        // The price is the letter's base cost times the next count. For example, a base of 10 with
        // 4 owned costs 50.
        money = UnitInfoTable.unitMoneyTable [letter] * (DataManager.Instance.AttackerCount + 1);
        moneyText.text = money.ToString ();
        damageText.text = UnitInfoTable.unitTable [letter].minAttack.ToString () + " - " + UnitInfoTable.unitTable [letter].maxAttack.ToString ();
        // Shown as the inventory panel shows it: at least 1, times 100.
        rangeText.text = ((int)(Mathf.Clamp (UnitInfoTable.unitTable [letter].attackRange, 1f, UnitInfoTable.unitTable [letter].attackRange + 1f) * 100)).ToString ();
        hpText.text = UnitInfoTable.unitTable [letter].hp.ToString ();
        buttonCover.gameObject.SetActive (false);
        moneyText.color = new Color (moneyText.color.r, moneyText.color.g, moneyText.color.b, 1f);
        moneyIcon.color = Color.white;
        buttonImage.color = Color.white;

        if (DataManager.Instance.Money < money)
            Disable (false);
        
        // This check runs after the money check, so at the cap "MAX" replaces the price.
        if(DataManager.Instance.AttackerCount >= 150)
            Disable (true);

        // Paired with the removal in OnDisable, so each enable adds the handler only once.
        DataManager.Instance.onMoneyChange += OnMoneyChange;
    }

    void OnDisable ()
    {
        DataManager.Instance.onMoneyChange -= OnMoneyChange;
    }

    /// <summary>
    /// _isMax only swaps the price text. The cover is shown and the alpha is set to 0.2 in both
    /// cases.
    /// </summary>
    void Disable (bool _isMax)
    {
        if (_isMax)
            moneyText.text = "MAX";

        buttonCover.gameObject.SetActive (true);
        moneyText.color = new Color (moneyText.color.r, moneyText.color.g, moneyText.color.b, 0.2f);
        moneyIcon.color = new Color (1f, 1f, 1f, 0.2f);
        buttonImage.color = new Color (1f, 1f, 1f, 0.2f);
    }

    /// <summary>
    /// This can only dim the row. A rise in money does not brighten it again.
    /// </summary>
    void OnMoneyChange (int _money)
    {
        if (DataManager.Instance.Money < money)
            Disable (false);
    }

    /// <summary>
    /// Money is checked before the cap, so a player short of money at the cap sees the price rather
    /// than "MAX".
    /// </summary>
    public void OnIncreaseButtonClick ()
    {
        if (DataManager.Instance.Money < money)
        {
            Disable (false);
            return;
        }

        if (DataManager.Instance.AttackerCount >= 150)
        {
            SocialPlatformManager.Instance.ReportAchievementProgress ("ACHIEVEMENT_ID_ATTACKER_MAX", 100d);
            Disable (true);
            return;
        }

        SocialPlatformManager.Instance.ReportAchievementProgress ("ACHIEVEMENT_ID_ATTACKER_BUY", 100d);

        DataManager.Instance.Money -= money;
        DataManager.Instance.AttackerCount++;

        countText.text = DataManager.Instance.AttackerCount + "/" + 150;
        // The price is recomputed from the new count, so each purchase raises the next one.
        money = UnitInfoTable.unitMoneyTable [letter] * (DataManager.Instance.AttackerCount + 1);
        moneyText.text = money.ToString ();

        // Buying makes the letter count as owned for the dictionary and inventory panels.
        DataManager.Instance.alphabetHaveTable [letter] = true;

        if (DataManager.Instance.Money < money)
            Disable (false);

        if (DataManager.Instance.AttackerCount >= 150)
        {
            SocialPlatformManager.Instance.ReportAchievementProgress ("ACHIEVEMENT_ID_ATTACKER_MAX", 100d);
            Disable (true);
        }

        // Saves only after a completed purchase. The early returns above do not save.
        DataManager.Instance.SaveData ();
    }
}
