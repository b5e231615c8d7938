public enum GameScreens
{
    Menu,
    StageSelect,
    CharacterSelect,
    Setting,
    Store
}

/// <summary>
/// Mirrors the order of the status values, where 0 is Ready and 1 is Running.
/// </summary>
public enum GameState
{
    Ready,
    Running,
    Paused,
    GameOver,
    GameLoading,
    Restart
}
