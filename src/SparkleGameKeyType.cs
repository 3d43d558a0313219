/// <summary>
/// Game-level actions: save, reset or quit; pause control; layer and level changes; player changes;
/// radar reinitialization; achievement unlock and progress.
/// </summary>
public enum sparkleGameKeyType
{
    saveGame,
    resetGame,
    quitGame,
    setPauseGame,
    setPausePlayerOnly,
    setPauseWorldOnly,
    setAllowLayerChange,
    unlockLevel,
    playerUp,
    playerDown,
    playerDamage,
    pushPlayer,
    changeLevel,
    reinitializeRadar,
    unlockAchivement,
    setAchivementProgress,
    updateAchivementProgress
}
