/// <summary>
/// The game's state flags; the arm parts hold still while either is set.
/// </summary>
public class GameData
{
    public static bool isStop;
    public static bool isGameOver;
}
