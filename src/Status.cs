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

/// <summary>
/// PlayerMoveX.GameStatus values: 1 runs the game, 0 stops it on death.
/// </summary>
public enum Status
{
    Ready,
    Running,
    Paused
}

/// <summary>
/// Movement directions in quarter turns: movementDirection * 90 degrees turns the camera.
/// </summary>
public enum Direction
{
    Right,
    Down,
    Left,
    Up
}

/// <summary>
/// Obstacle kinds; a death on a Gap is the electric one.
/// </summary>
public enum ObstacleType
{
    Gap,
    Blocker,
    TrophyMovingObstacle
}
