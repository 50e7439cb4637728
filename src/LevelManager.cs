using System.Collections.Generic;

/// <summary>
/// The levels and the one being played, kept for the run. Level 0 is available.
/// </summary>
public class LevelManager
{
    public int currentLevel;

    private readonly Dictionary<int, Level> levels = new Dictionary<int, Level>();

    public Level currentLevelPrefs
    {
        get { return GetLevel(currentLevel); }
    }

    public Level GetLevel(int number)
    {
        if (!levels.ContainsKey(number))
        {
            levels[number] = new Level(number == 0, false, 0, false);
        }
        return levels[number];
    }

    private static LevelManager _instance;
    public static LevelManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LevelManager();
            }
            return _instance;
        }
    }
}
