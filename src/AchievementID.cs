/// <summary>
/// Identifiers for the game's achievements, Newborn through LikeABoss, numbered 0 to 31 in order;
/// Last comes after them with value 32, equal to the achievement count in PlatformConstants.
/// </summary>
public enum AchievementID
{
    Newborn,
    Adolescent,
    Mature,
    Grown,
    Apprentice,
    SunnyBadge,
    AlgaeBadge,
    GreenBadge,
    BlueBadge,
    BarbedBadge,
    DeepBadge,
    RosetteBadge,
    RedBadge,
    LeviathansBadge,
    RedFactor,
    GreenFactor,
    BlueFactor,
    Dappled,
    Genecitist,
    RedMadness,
    GreenMadness,
    BlueMadness,
    Predator,
    MissedPath,
    PerfectControl,
    NestTraitor,
    Sheppard,
    Picker,
    Competitor,
    ToughGuy,
    Duramen,
    LikeABoss,
    Last
}
