/*
 * Fills one inventory entry with a letter's stats when it is shown, and switches between its
 * locked and unlocked views by ownership.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryDictionaryContent : MonoBehaviour
{ 
    public char letter;

    public Text damageText;
    public Text rangeText;
    public Text hpText;

    public RectTransform lockTransform;
    public RectTransform unlockTransform;

    void OnEnable ()
    {
        damageText.text = UnitInfoTable.unitTable [letter].minAttack.ToString () + " - " + UnitInfoTable.unitTable [letter].maxAttack.ToString ();
        // For example, an attack range of 0.5 shows as 100 and 2.3 shows as 230.
        rangeText.text = ((int)(Mathf.Clamp (UnitInfoTable.unitTable [letter].attackRange, 1f, UnitInfoTable.unitTable [letter].attackRange + 1f) * 100)).ToString ();
        hpText.text = UnitInfoTable.unitTable [letter].hp.ToString ();      

        if (DataManager.Instance.alphabetHaveTable [letter])
        {
            // Reported on every enable of an owned entry, not just the first one.
            SocialPlatformManager.Instance.ReportAchievementProgress ("ACHIEVEMENT_ID_UNIT_UNLOCK", 100d);
            lockTransform.gameObject.SetActive (false);
            unlockTransform.gameObject.SetActive (true);
        }

        else
        {
            lockTransform.gameObject.SetActive (true);
            unlockTransform.gameObject.SetActive (false);
        }
    }
}
