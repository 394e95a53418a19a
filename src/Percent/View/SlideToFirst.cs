/*
 * Scrolls a ScrollRect back to its top-left whenever the linked CrossPromotion reports the SHOW
 * state. Its handler is registered in Awake, so crossPromotion must be assigned by then.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Percent.View
{
    public class SlideToFirst : MonoBehaviour
    {
        public CrossPromotion crossPromotion;
        ScrollRect scrollRect;

        void Awake()
        {
            crossPromotion.onStateChange += onCrossPromotionStateChange;
            scrollRect = GetComponent<ScrollRect>();
        }

        void onCrossPromotionStateChange(CrossPromotion.Status state) {
            if(state != CrossPromotion.Status.SHOW) return;
            move();
        }

        internal void move()
        {
            // In ScrollRect, (0,1) is the left and top edge of the content.
            scrollRect.normalizedPosition = new Vector2(0, 1);
        }
    }
}
