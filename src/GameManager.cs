/// <summary>
/// Holds the game's state between scenes: the level being played and the tasks done in it.
/// </summary>
public class GameManager
{
    public static GameManager Instance = new GameManager();

    public enum Session { Inactive, Active }

    public int CurrentLevel;
    public bool Initialized;
    public int Objectives;

    private Session sessionStatus;

    // A session that starts begins the level, so its tasks are counted from 0.
    public Session SessionStatus
    {
        get { return sessionStatus; }
        set
        {
            sessionStatus = value;
            if (value == Session.Active)
            {
                Objectives = 0;
            }
        }
    }

    public void TaskComplete()
    {
        Objectives++;
    }
}
