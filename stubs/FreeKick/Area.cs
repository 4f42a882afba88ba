// Replacement for the missing free-kick gameplay library: the goal areas a shot can score in.

/// <summary>
/// The goal mouth is split in a 3 x 3 grid (as seen from the kicker): the top outer cells are the
/// corners, the top middle cell is Top, the lower outer cells Left and Right, the lower middle
/// cells Normal. None is a miss.
/// </summary>
public enum Area
{
    None,
    Normal,
    Left,
    Right,
    Top,
    CornerLeft,
    CornerRight
}
