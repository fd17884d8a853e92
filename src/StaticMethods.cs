/*
 * Stateless helpers shared by gameplay code: percentage dice rolls, snapping a heading to quarter
 * turns, and updates to the global state in StaticVariables. UpgradeSpeed raises walking speed and
 * recomputes the speeds derived from it. GetMissile keeps the inventory count and its label in
 * step. The tutorial pair records and reports which tutorial screens have been shown.
 */
using UnityEngine;

public static class StaticMethods
{
    public static bool GetChance(int chance)
    {
        // The integer Range excludes 100, so the roll is 0 to 99: a chance of 50 succeeds on 50 of
        // the 100 values, 0 never succeeds, and 100 or more always does.
        int randomNumber = Random.Range(0, 100);

        return randomNumber < chance;
    }   
    public static bool GetChance(float chance)
    {
        float randomNumber = Random.Range(0.0f, 100.0f);

        return randomNumber < chance;
    }   
    public static int Nearest90nDegree(Quaternion rotation)
    {
        // Gives quarter turns from 0 to 4: a yaw of 270 gives 3, and 350 rounds up to 4, which
        // faces the same way as 0.
        int currentDegree = Mathf.RoundToInt(rotation.eulerAngles.y / 90);

        return Mathf.Abs(currentDegree);
    }
    public static void UpgradeSpeed()
    {
        // Once walking speed reaches 37.5 the setter ignores further raises, so the derived speeds
        // are recomputed from the same value.
        StaticVariables.characterWalkingSpeed += StaticVariables.speedIncrement;
        StaticVariables.bulletSpeed = StaticVariables.characterWalkingSpeed * StaticVariables.bulletSpeedMultiplier;
        StaticVariables.missileSpeed = StaticVariables.characterWalkingSpeed * StaticVariables.missileMultiplier;
        StaticVariables.flyingSpeed = StaticVariables.characterWalkingSpeed * StaticVariables.flyingSpeedMult;

        if (!StaticVariables.flying && !StaticVariables.ascending)
            StaticVariables.characterSpeed = StaticVariables.characterWalkingSpeed;

        Debug.Log("multiplier upgraded:" +
            " \nWalking: " + StaticVariables.characterWalkingSpeed +
            "\nFlying: " + StaticVariables.flyingSpeed +
            "\nCurrent: " + StaticVariables.characterSpeed);
    }
    public static void GetMissile()
    {
        StaticVariables.totalMissile++;
        UIManager.instance.GetMissilePowerup();
    }  
    public static void HasTriggerTutorial(TutorialEnum tutEnum)
    {
        switch (tutEnum)
        {
            case TutorialEnum.BasicControl:
                StaticVariables.controlTut = true;
                break;
            case TutorialEnum.Missile:
                StaticVariables.missileTut = true;
                break;
            case TutorialEnum.Cars:
                StaticVariables.carsTut = true;
                break;
        }
    } 
    public static bool CheckTriggerTutorial(TutorialEnum tutEnum)
    {
        switch (tutEnum)
        {
            case TutorialEnum.BasicControl:
                return StaticVariables.controlTut;
            case TutorialEnum.Missile:
                return StaticVariables.missileTut;
            case TutorialEnum.Cars:
                return StaticVariables.carsTut;
        }  
        
        // Any unlisted value counts as already shown.
        return true;
    }
}
