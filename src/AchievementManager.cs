/*
 * Unlocks platform achievements, each defined by a fixed pair of identifiers. Every public unlock
 * method passes its pair to UnlockAchievement. That method asks PlayerManager whether the first
 * identifier is already unlocked, and only if not hands it to SocialManager, so repeated calls
 * send nothing new. Score achievements go through UnlockPointsAchievements, which maps a score to
 * one threshold method. The threshold methods are private, so callers can't get around that
 * mapping. The class is static and holds no state; what has been unlocked is tracked by
 * PlayerManager.
 */
using UnityEngine;

public static class AchievementManager
{
    #region Core Unlock Method
    /// <summary>
    /// The duplicate check and the SocialManager call both use the first argument, so
    /// PlayerManager's record must be keyed by that same identifier for the early return to work.
    /// When the check reports true, the call returns without contacting SocialManager.
    /// </summary>
    public static void UnlockAchievement(string achievementIdAndroid, string achievementIdIOS)
    {
        if(Singleton<PlayerManager>.Instance.HaveUnlockAchievement(achievementIdAndroid))
            return;

        SocialManager.UnlockAchievement(achievementIdAndroid);
    }
    #endregion

    #region Tutorial
    public static void UnlockTutorialAchievement()
    {
        UnlockAchievement(
            "ACHIEVEMENT_ID_TUTORIAL",
            "io.teltavio.colorshape.achievement.tutorial"
        );
    }
    #endregion

    #region First Diamond
    public static void UnlockFirstDiamondAchievement()
    {
        UnlockAchievement(
            "ACHIEVEMENT_ID_FIRST_DIAMOND",
            "io.teltavio.colorshape.achievement.first.diamond"
        );
    }
    #endregion

    #region 50 Coins
    /// <summary>
    /// This is a coin achievement, separate from the 50-point score achievement further down.
    /// </summary>
    public static void Unlock50CoinsAchievement()
    {
        UnlockAchievement(
            "ACHIEVEMENT_ID_50_COINS",
            "io.teltavio.colorshape.achievement.50.coins"
        );
    }
    #endregion
    
    #region Purchase first trail
    public static void UnlockPurchaseFirstTrail()
    {
        UnlockAchievement(
            "ACHIEVEMENT_ID_FIRST_TRAIL",
            "io.teltavio.colorshape.achievement.first.trail"
        );
    }
    #endregion

    #region Scores
    /// <summary>
    /// Tests thresholds from highest to lowest and stops at the first match, so each call requests
    /// exactly one achievement: the highest bracket the score reached. For example, 135 points
    /// fails 200 through 140, matches 120 and requests only the 120 achievement; lower brackets are
    /// not requested by this call. Scores under 5, including zero and negatives, unlock nothing.
    /// The brackets start at 5, go up in steps of 10 to 100, then in steps of 20 to 200.
    /// </summary>
    public static void UnlockPointsAchievements(int points)
    {
        if(points >= 200)
        {
            Unlock200PointsAchievement();
        }
        else if(points >= 180)
        {
            Unlock180PointsAchievement();
        }
        else if(points >= 160)
        {
            Unlock160PointsAchievement();
        }
        else if(points >= 140)
        {
            Unlock140PointsAchievement();
        }
        else if(points >= 120)
        {
            Unlock120PointsAchievement();
        }
        else if(points >= 100)
        {
            Unlock100PointsAchievement();
        }
        else if(points >= 90)
        {
            Unlock90PointsAchievement();
        }
        else if(points >= 80)
        {
            Unlock80PointsAchievement();
        }
        else if(points >= 70)
        {
            Unlock70PointsAchievement();
        }
        else if(points >= 60)
        {
            Unlock60PointsAchievement();
        }
        else if(points >= 50)
        {
            Unlock50PointsAchievement();
        }
        else if(points >= 40)
        {
            Unlock40PointsAchievement();
        }
        else if(points >= 30)
        {
            Unlock30PointsAchievement();
        }
        else if(points >= 20)
        {
            Unlock20PointsAchievement();
        }
        else if(points >= 10)
        {
            Unlock10PointsAchievement();
        }
        else if(points >= 5)
        {
            Unlock5PointsAchievement();
        }
    }

    /// <summary>
    /// Lowest bracket, reached by UnlockPointsAchievements for scores from 5 to 9.
    /// </summary>
    private static void Unlock5PointsAchievement()
    {
        UnlockAchievement(
            "ACHIEVEMENT_ID_5_POINTS",
            "io.teltavio.colorshape.achievement.5.points"
        );
    }

    private static void Unlock10PointsAchievement()
    {
        UnlockAchievement(
            "ACHIEVEMENT_ID_10_POINTS",
            "io.teltavio.colorshape.achievement.10.points"
        );
    }

    private static void Unlock20PointsAchievement()
    {
        UnlockAchievement(
            "ACHIEVEMENT_ID_20_POINTS",
            "io.teltavio.colorshape.achievement.20.points"
        );
    }

    private static void Unlock30PointsAchievement()
    {
        UnlockAchievement(
            "ACHIEVEMENT_ID_30_POINTS",
            "io.teltavio.colorshape.achievement.30.points"
        );
    }

    private static void Unlock40PointsAchievement()
    {
        UnlockAchievement(
            "ACHIEVEMENT_ID_40_POINTS",
            "io.teltavio.colorshape.achievement.40.points"
        );
    }

    private static void Unlock50PointsAchievement()
    {
        UnlockAchievement(
            "ACHIEVEMENT_ID_50_POINTS",
            "io.teltavio.colorshape.achievement.50.points"
        );
    }

    private static void Unlock60PointsAchievement()
    {
        UnlockAchievement(
            "ACHIEVEMENT_ID_60_POINTS",
            "io.teltavio.colorshape.achievement.60.points"
        );
    }

    private static void Unlock70PointsAchievement()
    {
        UnlockAchievement(
            "ACHIEVEMENT_ID_70_POINTS",
            "io.teltavio.colorshape.achievement.70.points"
        );
    }

    private static void Unlock80PointsAchievement()
    {
        UnlockAchievement(
            "ACHIEVEMENT_ID_80_POINTS",
            "io.teltavio.colorshape.achievement.80.points"
        );
    }

    private static void Unlock90PointsAchievement()
    {
        UnlockAchievement(
            "ACHIEVEMENT_ID_90_POINTS",
            "io.teltavio.colorshape.achievement.90.points"
        );
    }

    /// <summary>
    /// Covers scores from 100 to 119; from here up, the brackets widen from 10 to 20 points.
    /// </summary>
    private static void Unlock100PointsAchievement()
    {
        UnlockAchievement(
            "ACHIEVEMENT_ID_100_POINTS",
            "io.teltavio.colorshape.achievement.100.points"
        );
    }

    private static void Unlock120PointsAchievement()
    {
        UnlockAchievement(
            "ACHIEVEMENT_ID_120_POINTS",
            "io.teltavio.colorshape.achievement.120.points"
        );
    }

    private static void Unlock140PointsAchievement()
    {
        UnlockAchievement(
            "ACHIEVEMENT_ID_140_POINTS",
            "io.teltavio.colorshape.achievement.140.points"
        );
    }

    private static void Unlock160PointsAchievement()
    {
        UnlockAchievement(
            "ACHIEVEMENT_ID_160_POINTS",
            "io.teltavio.colorshape.achievement.160.points"
        );
    }

    private static void Unlock180PointsAchievement()
    {
        UnlockAchievement(
            "ACHIEVEMENT_ID_180_POINTS",
            "io.teltavio.colorshape.achievement.180.points"
        );
    }

    /// <summary>
    /// Top bracket: any score of 200 or more lands here, and there is no tier above it.
    /// </summary>
    private static void Unlock200PointsAchievement()
    {
        UnlockAchievement(
            "ACHIEVEMENT_ID_200_POINTS",
            "io.teltavio.colorshape.achievement.200.points"
        );
    }
    #endregion
}
