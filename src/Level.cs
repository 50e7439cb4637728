/*
 * Holds one level's progress. available, completed and stars change only through the Update
 * overloads, while visited and transitions are public fields. Each shorter Update overload sets
 * the leading arguments and leaves the rest as they were, so Update(true) makes a level available
 * without touching its completion or stars.
 */
using System.Collections.Generic;

public class Level
{
    
    public List<int> transitions;

    private bool _available;
    public bool available
    {
        get { return _available; }
    }

    private bool _completed;
    public bool completed
    {
        get { return _completed; }
    }

    private int _stars;
    public int stars
    {
        get { return _stars; }
    }     

    public bool visited;

    public Level(bool available, bool completed, int stars, bool visited)
    {
        Update(available, completed, stars, visited);
    }

    public void Update(bool available, bool completed, int stars, bool visited)
    {
        this._available = available;
        this._completed = completed;
        this._stars = stars;
        this.visited = visited;
    }

    public void Update(bool available, bool completed, int stars)
    {
        this._available = available;
        this._completed = completed;
        this._stars = stars;
    }

    public void Update(bool available, bool completed)
    {
        this._available = available;
        this._completed = completed;
    }

    public void Update(bool available)
    {
        this._available = available;
    }
}
