/// <summary>
/// The player's progress: Level is how many levels are open, and a new game has the first open.
/// </summary>
public class SaveData
{
    public static SaveData Instance;

    public int Level = 1;
}
