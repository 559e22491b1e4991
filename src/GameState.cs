/// <summary>
/// Names the game's phases (loading, intro, press-start, menu, options, play, results), numbered 0
/// to 6 in declaration order.
/// </summary>
internal enum GameState{
    GSLoad,
    GSIntro,
    GSPressStart,
    GSMenu,
    GSOptions,
    GSPlay,
    GSResults
}
