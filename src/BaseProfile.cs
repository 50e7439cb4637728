/*
 * Keeps the player's profile in Unity PlayerPrefs, so the values survive restarts and the class
 * itself holds nothing but its singleton reference. Most getters follow one pattern: if the key is
 * absent they write a default (an empty string or 0), call save, then read the key back. Every
 * setter writes its key and calls save at once. Callers reach the profile through instance, and
 * any other instance would read and write the same keys.
 */
using UnityEngine;

public class BaseProfile
{   
    public string login
    {
        get
        {
            if (!PlayerPrefs.HasKey("login"))
            {
                PlayerPrefs.SetString("login", string.Empty);
                save();
            }
            return PlayerPrefs.GetString("login");
        }
        set
        {
            PlayerPrefs.SetString("login", value);
            save();
        }
    }

    public string uniqueID
    {
        get
        {
            if (!PlayerPrefs.HasKey("uniqueID"))
            {
                PlayerPrefs.SetString("uniqueID", string.Empty);
                save();
            }
            return PlayerPrefs.GetString("uniqueID");
        }
        set
        {
            PlayerPrefs.SetString("uniqueID", value);
            save();
        }
    }

    public bool firstLaunch
    {
        get
        {
            // The default of 1 makes a missing key count as a first launch, and the read then
            // stores 0, so only the first read returns true. Example: on a fresh install the first
            // read gives true and stores 0, and the next read gives false. Setting the property to
            // true arms it again.
            bool result = PlayerPrefs.GetInt("firstLaunch", 1) == 1;
            if (result)
            {
                PlayerPrefs.SetInt("firstLaunch", 0);
            }
            return result;
        }
        set
        {
            PlayerPrefs.SetInt("firstLaunch", value ? 1 : 0);
            save();
        }
    }

    public int score
    {
        get
        {
            if (!PlayerPrefs.HasKey("score"))
            {
                PlayerPrefs.SetInt("score", 0);
                save();
            }
            return PlayerPrefs.GetInt("score");
        }
        set
        {
            PlayerPrefs.SetInt("score", value);
            save();
        }
    }
    public int highscore
    {
        get
        {
            if (!PlayerPrefs.HasKey("highscore"))
            {
                PlayerPrefs.SetInt("highscore", 0);
                save();
            }
            return PlayerPrefs.GetInt("highscore");
        }
        set
        {
            PlayerPrefs.SetInt("highscore", value);
            save();
        }
    }
    public int difficulty
    {
        get
        {
            if (!PlayerPrefs.HasKey("difficulty"))
            {
                PlayerPrefs.SetInt("difficulty", 0);
                save();
            }
            return PlayerPrefs.GetInt("difficulty");
        }
        set
        {
            PlayerPrefs.SetInt("difficulty", value);
            save();
        }
    }

    /// <summary>
    /// Gold is kept as a string with an empty default, unlike diamonds, which is an int defaulting
    /// to 0.
    /// </summary>
    public string Gold
    {
        get
        {
            if (!PlayerPrefs.HasKey("Gold"))
            {
                PlayerPrefs.SetString("Gold", string.Empty);
                save();
            }
            return PlayerPrefs.GetString("Gold");
        }
        set
        {
            PlayerPrefs.SetString("Gold", value);
            save();
        }
    }

    public int diamonds
    {
        get
        {
            if (!PlayerPrefs.HasKey("diamonds"))
            {
                PlayerPrefs.SetInt("diamonds", 0);
                save();
            }
            return PlayerPrefs.GetInt("diamonds");
        }
        set
        {
            PlayerPrefs.SetInt("diamonds", value);
            save();
        }
    }

    private static BaseProfile _instance;
    /// <summary>
    /// Created lazily on first access; it is a plain class rather than a Unity object, so it lasts
    /// for the whole process.
    /// </summary>
    public static BaseProfile instance
    {
        get
        {
            if (_instance == null)
            {                
                _instance = new BaseProfile();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Flushes PlayerPrefs to disk; each setter calls it, and each getter calls it when it creates
    /// a missing key.
    /// </summary>
    public void save()
    {
        PlayerPrefs.Save();
    }
}
