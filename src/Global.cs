/*
 * Holds the game's shared state in static fields, plus helpers the rest of the game calls
 * directly: culture-independent number and date text, colours built from 0–255 values, scene
 * loading, input scaled to an 800×1280 reference screen, Android toast and share through JNI, and
 * physics pass-throughs. Colour sets are read from colors.txt by LoadColorSets, which must run
 * before GenerateNewColors. GenerateNewColors also needs Colors to be filled already, because it
 * overwrites those entries in place. Progress is kept as key:value lines in save.txt, written by
 * Save and read back by Load with the same keys.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Global
{
    #region Variables
    /// <summary>
    /// Level, Score, BestScore, Money, GamesPlayed and NoAds are the fields Save writes and Load
    /// restores; the others are not persisted.
    /// </summary>
    public static int Level;

    public static int Score;
    public static int BestScore;
    /// <summary>
    /// Index into ColorSets of the set GenerateNewColors applied last; the next pick skips it.
    /// </summary>
    public static int LastColorSet;
    public static int GamesPlayed;
    /// <summary>
    /// Takes effect only when UpdateTargetFrameRate is called.
    /// </summary>
    public static int TargetFrameRate;

    public static bool NoAds;
    public static bool ForceSave;
    public static bool AllowVibration;
    public static bool AllowSound;

    public static float TimeScale;
    public static float PercentNextLevel;
    public static float TimerLoadingBar;

    public static long Money;

    /// <summary>
    /// GetMouseMovement subtracts these two, so callers must keep MousePosition and
    /// LastMousePosition current each frame.
    /// </summary>
    public static Vector2 MousePosition;
    public static Vector2 LastMousePosition;
    public static Vector2 MouseMovement;

    /// <summary>
    /// Working palette; GenerateNewColors replaces its entries in place but never changes its
    /// length.
    /// </summary>
    public static List<Color> Colors;
    public static List<ColorSet> ColorSets;

    public static bool MustGenerateNewLevel;
    public static bool MustResetLevel;
    public static bool GameOver;
    public static bool RateUs;
    /// <summary>
    /// While true, MunitionSystem hides its money display.
    /// </summary>
    public static bool MainMenu;

    public static int TotalEnemiesCount;
    public static int DestroyedEnemiesCount;
    public static int LastLevelPlayed;
    #endregion

    #region Parse

    public static double StringToDouble(string S)
    {
        return double.Parse(S, CultureInfo.InvariantCulture);
    }

    public static float StringToFloat(string S)
    {
        return float.Parse(S, CultureInfo.InvariantCulture);
    }

    public static string DoubleToString(double F)
    {
        // Formats with up to three decimals, then swaps a comma for a dot so the decimal mark is a
        // dot even under comma cultures; 3.14159 gives "3.142".
        return string.Format("{0:0.###}", F).Replace(',', '.');
    }

    public static string LongToString(long Num)
    {
        long DivideBy;
        // Keeps only the three leading digits by zeroing the rest: for 123456, Log10 is 5.09,
        // minus 2 truncates to 3, so DivideBy is 1000 and Num becomes 123000. Below 1000, and for
        // 0 where Log10 is negative infinity, Math.Max clamps the exponent to 0 and DivideBy is 1.
        DivideBy = (long)Math.Pow(10, (int)Math.Max(0, Math.Log10(Num) - 2));
        Num = Num / DivideBy * DivideBy;
        // Since only three digits survive, the scaled value has at most two decimals: 1234567
        // becomes 1230000 and prints "1.23M", while 123000 prints "123K".
        if (Num >= 1000000000)
        {
            double Result = Num / 1000000000d;
            return Result.ToString("0.##") + "B";
        }
        else if (Num >= 1000000)
        {
            double Result = Num / 1000000d;
            return Result.ToString("0.##") + "M";
        }
        else if (Num >= 1000)
        {
            double Result = Num / 1000d;
            return Result.ToString("0.##") + "K";
        }
        else
        {
            // Below 1000 the number prints whole, such as "999".
            return Num.ToString("#,0");
        }
    }

    public static string DateTimeToString(DateTime DateTime)
    {
        // Uses the same format string as StringToDateTime, so the two round-trip; precision below
        // a millisecond is dropped.
        return DateTime.ToString("MM/dd/yyyy HH:mm:ss.fff", CultureInfo.InvariantCulture);
    }

    public static DateTime StringToDateTime(string String)
    {
        return DateTime.ParseExact(String, "MM/dd/yyyy HH:mm:ss.fff", CultureInfo.InvariantCulture);
    }
    #endregion

    #region Color

    public static Color Color(float R, float G, float B)
    {
        // Scales 0–255 components to Unity's 0–1 range, so (255, 128, 0) gives about (1, 0.502, 0)
        // with alpha left at 1.
        return new Color(R / 255f, G / 255f, B / 255f);
    }

    public static Color Color(float R, float G, float B, float A)
    {
        return new Color(R / 255f, G / 255f, B / 255f, A / 255f);
    }
    #endregion

    #region Scene

    public static void LoadScene(string SceneName, bool IsSingle)
    {
        if (IsSingle == true)
        {
            SceneManager.LoadScene(SceneName, LoadSceneMode.Single);
        }
        else
        {
            SceneManager.LoadScene(SceneName, LoadSceneMode.Additive);
        }
    }

    public static void ReloadScene()
    {
        string SceneName = SceneManager.GetActiveScene().name;
        // The single-argument LoadScene closes the open scenes and loads a fresh copy of the
        // active one.
        SceneManager.LoadScene(SceneName);
    }
    #endregion

    #region Angle

    public static float GetAngleFromPositionAndTarget(Vector2 Position, Vector2 Target)
    {
        float Angle = 0f;
        Vector2 Direction;
        Direction = Target - Position;
        // Vector2.Angle is unsigned (0 to 180), so the sign comes from whether the target is above
        // or below, giving an angle from the +X axis in −180..180. From (0,0) to (0,−1) this
        // yields −90; a target level with the position and to its left yields 180.
        if (Position.y <= Target.y)
        {
            Angle = Vector2.Angle(new Vector2(1, 0), Direction);
        }
        else
        {
            Angle = -Vector2.Angle(new Vector2(1, 0), Direction);
        }

        return Angle;
    }
    #endregion
        
    #region Vibration

    public static void Vibrate()
    {
        Vibration.Vibrate();
    }
    
    public static void Vibrate(long Milliseconds)
    {
        Vibration.Vibrate(Milliseconds);
    }

    public static void Vibrate(long[] Pattern, int Repeat)
    {
        Vibration.Vibrate(Pattern, Repeat);
    }
    #endregion

    #region Input

    public static Vector2 GetMousePosition()
    {
        float ResolutionX, ResolutionY;
        // Converts pixels to an 800×1280 reference space, so on a 1080×1920 screen the pixel (540,
        // 960) maps to (400, 640).
        ResolutionX = 800f / Screen.width;
        ResolutionY = 1280f / Screen.height;
        return new Vector2(Input.mousePosition.x * ResolutionX, Input.mousePosition.y * ResolutionY);
    }

    public static Vector2 GetMouseMovement()
    {
        Vector2 Movement = Vector2.zero;
        // Movement is reported only while the left button is held; otherwise the result is zero
        // even if the pointer moved.
        if (Input.GetMouseButton(0) == true)
        {
            Movement = MousePosition - LastMousePosition;
        }
        return Movement;
    }
    #endregion

    #region Platform

    public static void Toast(string Text)
    {
        // On any other platform the call does nothing.
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject Activity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");  

            // The toast is built inside runOnUiThread because Android widgets must be created on
            // the UI thread; the lambda captures Activity and Text.
            Activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
            {
                AndroidJavaClass Toast = new AndroidJavaClass("android.widget.Toast");
                AndroidJavaObject JavaString = new AndroidJavaObject("java.lang.String", Text);
                AndroidJavaObject Context = Activity.Call<AndroidJavaObject>("getApplicationContext");
                AndroidJavaObject ToastObject = Toast.CallStatic<AndroidJavaObject>("makeText", Context, JavaString, Toast.GetStatic<int>("LENGTH_SHORT"));
                ToastObject.Call("show");
            }));
        }
    }

    public static void Share(string message)
    {
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        // Builds a plain-text ACTION_SEND intent carrying the message and launches it from the
        // current activity; unlike Toast, there is no platform check here.
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), message);
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObject);
    }
    #endregion

    #region Destroy

    public static void Destroy(string Name)
    {
        // FindObjectsOfType returns only active objects, so inactive objects with the name are
        // left alone; the name match is exact and case-sensitive.
        IEnumerable<GameObject> Items = UnityEngine.Object.FindObjectsOfType<GameObject>().Where(obj => obj.name == Name);
        foreach(GameObject Item in Items)
        {
            // DestroyImmediate removes each match at once rather than at frame end, and the true
            // argument also allows destroying assets.
            UnityEngine.Object.DestroyImmediate(Item, true);
        }
    }
    #endregion

    #region Random

    public static float Random(float Min, float Max)
    {
        return UnityEngine.Random.Range(Min, Max);
    }

    public static int Random(int Min, int Max)
    {
        // Max is exclusive, so Random(0, n) yields 0..n−1; GenerateNewColors relies on this to get
        // a valid list index.
        return UnityEngine.Random.Range(Min, Max);
    }
    #endregion
    
    #region Generate Level

    public static void LoadColorSets()
    {
        // Rebuilt on every call, so sets from an earlier call are dropped.
        ColorSets = new List<ColorSet>();

        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            // In the Windows editor the folder is created first, so the OpenOrCreate below can
            // create an empty colors.txt; an empty file yields no sets.
            Directory.CreateDirectory(Application.streamingAssetsPath);
        }

        //Indicate file path to read.
        string Path;
        Path = Application.streamingAssetsPath + "/colors.txt";

        //If the platform is Android, move the file from StreamingAssets folder to persistentDataPath folder.
        if (Application.platform == RuntimePlatform.Android)
        {
            WWW ReadFile;
            //Default Android/iOS StreamingAssets data path is inside the .apk (Archive).
            //We need to use WWW class/public IEnumerator to read, then move it to persistentDataPath.
            ReadFile = new WWW(Application.streamingAssetsPath + "/colors.txt");
            // Busy-waits, blocking the calling thread until the archive read finishes.
            while (!ReadFile.isDone)
            {
            }
            //Assign the filepath to persistentDataPath.
            string LocalPath = Application.persistentDataPath + "/colors.txt";
            File.WriteAllBytes(LocalPath, ReadFile.bytes); //Read from ReadFile.bytes, write to LocalPath.
            //Update indicated filepath to read from the new persistentDataPath.
            Path = LocalPath;
        }

        // OpenOrCreate creates an empty file when none exists, which leaves ColorSets empty.
        FileStream FileStream = new FileStream(Path, FileMode.OpenOrCreate);
        StreamReader StreamReader = new StreamReader(FileStream);

        string LineRead;
        LineRead = StreamReader.ReadLine();
        // Each line is one set; reading stops at end of file or at the first blank line, so any
        // sets after a blank line are ignored.
        while (LineRead != null && LineRead != string.Empty)
        {
            string[] Elements;
            Elements = LineRead.Split('*');

            List<Color> Colors;
            Colors = new List<Color>();

            // Values are '*'-separated in groups of R, G, B, A on a 0–255 scale:
            // "255*0*0*255*0*0*255*255" gives red then blue, and a trailing group of fewer than
            // four values is skipped.
            for (int i = 0; i + 3 < Elements.Length; i += 4)
            {
                int R, G, B, A;
                R = int.Parse(Elements[i]);
                G = int.Parse(Elements[i + 1]);
                B = int.Parse(Elements[i + 2]);
                A = int.Parse(Elements[i + 3]);
                Colors.Add(Global.Color(R, G, B, A));
            }
            ColorSets.Add(new ColorSet(Colors));
            LineRead = StreamReader.ReadLine();
        }

        StreamReader.Close();
        FileStream.Close();
    }

    public static void GenerateNewColors()
    {
        List<int> LastColorSetRemoved;
        LastColorSetRemoved = new List<int>();
        // Lists every set index from 0 to Count−1 in order, so a position in this list equals the
        // set index.
        for (int i = 0; i < ColorSets.Count; i++)
        {
            LastColorSetRemoved.Add(i);
        }
        if (LastColorSetRemoved.Count > 1)
        {
            // Removing the last used set, only when another remains, makes the new pick differ:
            // with 3 sets and LastColorSet 1 the candidates are 0 and 2. With a single set, that
            // set is picked again.
            LastColorSetRemoved.RemoveAt(LastColorSet);
        }
        // With no sets loaded, Colors and LastColorSet stay as they are.
        if (LastColorSetRemoved.Count > 0)
        {
            int Index = LastColorSetRemoved[Random(0, LastColorSetRemoved.Count)];
            for (int j = 0; j < Colors.Count; j++)
            {
                // Copies only up to the shorter of the two lists; Colors entries past the set's
                // length keep their old colours.
                if (ColorSets[Index].Colors.Count > j)
                {
                    Colors[j] = ColorSets[Index].Colors[j];
                }
            }
            LastColorSet = Index;
        }
    }
    #endregion

    #region Save & Load

    public static void Load()
    {
        // OpenOrCreate means a first run finds an empty file, and every field keeps its current
        // value.
        FileStream FileStream = new FileStream(Application.persistentDataPath + "/save.txt", FileMode.OpenOrCreate);
        StreamReader StreamReader = new StreamReader(FileStream);

        string Line = StreamReader.ReadLine();
        // Lines are key:value pairs; unknown keys are skipped, a missing key leaves its field
        // unchanged, and reading stops at the first blank line.
        while (Line != null && Line != string.Empty)
        {
            if (Line.Length >= 6 && Line.Substring(0, 6) == "level:")
            {
                Level = int.Parse(Line.Substring(6, Line.Length - 6));
            }
            else if (Line.Length >= 6 && Line.Substring(0, 6) == "score:")
            {
                Score = int.Parse(Line.Substring(6, Line.Length - 6));
            }
            else if (Line.Length >= 10 && Line.Substring(0, 10) == "bestScore:")
            {
                BestScore = int.Parse(Line.Substring(10, Line.Length - 10));
            }
            else if (Line.Length >= 6 && Line.Substring(0, 6) == "money:")
            {
                Money = long.Parse(Line.Substring(6, Line.Length - 6));
            }
            else if (Line.Length >= 12 && Line.Substring(0, 12) == "gamesPlayed:")
            {
                GamesPlayed = int.Parse(Line.Substring(12, Line.Length - 12));
            }
            else if (Line.Length >= 6 && Line.Substring(0, 6) == "noAds:")
            {
                // Save writes bool.ToString(), so only the exact text "True" turns NoAds on.
                NoAds = Line.Substring(6, Line.Length - 6) == "True";
            }

            Line = StreamReader.ReadLine();
        }

        StreamReader.Close();
        FileStream.Close();
    }

    public static void Save()
    {
        // FileMode.Create truncates any existing save, so the file ends up holding exactly these
        // six lines.
        FileStream FileStream = new FileStream(Application.persistentDataPath + "/save.txt", FileMode.Create);
        StreamWriter StreamWriter = new StreamWriter(FileStream);

        StreamWriter.WriteLine("level:" + Level);
        StreamWriter.WriteLine("score:" + Score);
        StreamWriter.WriteLine("bestScore:" + BestScore);
        StreamWriter.WriteLine("money:" + Money);
        StreamWriter.WriteLine("gamesPlayed:" + GamesPlayed);
        StreamWriter.WriteLine("noAds:" + NoAds);

        StreamWriter.Close();
        FileStream.Close();
    }
    #endregion

    #region Physics

    public static void IgnoreCollision(Collider Collider1, Collider Collider2)
    {
        // The overloads without Ignore forward the call with Unity's default of ignoring
        // collisions between the pair.
        Physics.IgnoreCollision(Collider1, Collider2);
    }

    public static void IgnoreCollision(Collider Collider1, Collider Collider2, bool Ignore)
    {
        Physics.IgnoreCollision(Collider1, Collider2, Ignore);
    }

    public static void IgnoreCollision2D(Collider2D Collider2D1, Collider2D Collider2D2)
    {
        Physics2D.IgnoreCollision(Collider2D1, Collider2D2);
    }

    public static void IgnoreCollision2D(Collider2D Collider2D1, Collider2D Collider2D2, bool Ignore)
    {
        Physics2D.IgnoreCollision(Collider2D1, Collider2D2, Ignore);
    }
    #endregion

    #region Cache
    public static void ClearCache()
    {
        try
        {
            // Only the file is removed; the static fields keep their values, so the next Save
            // writes them back.
            if (File.Exists(Application.persistentDataPath + "/save.txt"))
            {
                File.Delete(Application.persistentDataPath + "/save.txt");
            }

            Debug.Log("<color=green>Cache cleared successfully.</color>");
        }
        catch (Exception e)
        {
            // Any failure is logged rather than thrown.
            Debug.Log(e.Message);
        }
    }
    #endregion

    #region TargetFrameRate
    public static void UpdateTargetFrameRate()
    {
        // vSyncCount is set to 0 first because Unity ignores targetFrameRate while vsync is on.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = TargetFrameRate;
    }
    #endregion
}
