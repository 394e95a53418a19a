using UnityEngine;

public static class CustomConstants
{
    // 유닛 걷기 애니메이션: Y scale grows 1 per second, so one bob to 1.1 takes 0.1 s.
    public static readonly Vector3 SCALE_ANIMATION_VALUE = new Vector3(0f, 1f, 0f);

    // Key energy needed for one key; KeyGauge raises it by 5 for each key given in a battle.
    public static int KEY_ENERGY_MAX = 20;
}
