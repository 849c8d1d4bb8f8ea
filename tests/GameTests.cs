using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Global and the engine's state are static, so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    static readonly RuntimePlatform Platform = Application.platform;
    static readonly string StreamingAssets = Application.streamingAssetsPath;
    static readonly string PersistentData = Application.persistentDataPath;

    /// <summary>
    /// xUnit makes a new instance for each test, so this runs before every test and undoes any test
    /// that switched to Android or to temporary folders.
    /// </summary>
    public GameTests()
    {
        Application.platform = Platform;
        Application.streamingAssetsPath = StreamingAssets;
        Application.persistentDataPath = PersistentData;
        AndroidJavaObject.Calls.Clear();
    }

    #region Text
    [Fact]
    public void NumbersRoundTripAsTextInAnyCulture()
    {
        CultureInfo Culture = CultureInfo.CurrentCulture;
        // de-DE writes a comma as the decimal point, so expecting "3.142" and parsing "1.5" checks
        // that the helpers ignore the current culture; the finally block puts the culture back so
        // that later tests are not affected.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            Assert.Equal("3.142", Global.DoubleToString(3.14159));
            Assert.Equal(1.5, Global.StringToDouble("1.5"));
            Assert.Equal(2.25f, Global.StringToFloat("2.25"));
        }
        finally
        {
            CultureInfo.CurrentCulture = Culture;
        }
    }

    /// <summary>
    /// Worked cases: below 1000 the number stands as it is; 1500 gives 1.5 thousand, shown as
    /// "1.5K" with the trailing zero dropped; 1234567 is cut to three digits, "1.23M"; and
    /// 2500000000 lies beyond int, so money is a long.
    /// </summary>
    [Theory]
    [InlineData(0, "0")]
    [InlineData(999, "999")]
    [InlineData(1500, "1.5K")]
    [InlineData(1234567, "1.23M")]
    [InlineData(2500000000, "2.5B")]
    public void MoneyKeepsThreeDigitsAndASuffix(long Money, string Expected)
    {
        Assert.Equal(Expected, Global.LongToString(Money));
    }

    [Fact]
    public void DatesRoundTripToTheMillisecondAndOtherFormatsThrow()
    {
        DateTime Date = new DateTime(2026, 3, 4, 5, 6, 7, 890);
        // The expected text puts the month before the day, and the form with dashes must throw, so
        // parsing accepts only this exact pattern.
        Assert.Equal("03/04/2026 05:06:07.890", Global.DateTimeToString(Date));
        Assert.Equal(Date, Global.StringToDateTime(Global.DateTimeToString(Date)));
        Assert.Throws<FormatException>(() => Global.StringToDateTime("2026-03-04 05:06:07"));
    }
    #endregion

    [Fact]
    public void ColorsAreOnA255Scale()
    {
        // Colour fields compare exactly, so each channel must come out as the same division by
        // 255f: 128 gives about 0.502, 51 gives 0.2, and a missing alpha counts as 255, which
        // gives 1.
        Assert.Equal(new Color(1, 128 / 255f, 0, 1), Global.Color(255, 128, 0));
        Assert.Equal(new Color(0, 0, 1, 0.2f), Global.Color(0, 0, 255, 51));
    }

    [Fact]
    public void SingleReplacesScenesAdditiveAddsAndReloadKeepsTheActiveOne()
    {
        // true is expected to load the scene Single, which clears the stub's list, and false to
        // load it Additive, which appends. The reload then leaves only "Menu", the first and
        // therefore active scene.
        Global.LoadScene("Menu", true);
        Global.LoadScene("Hud", false);
        Assert.Equal(new[] { "Menu", "Hud" }, SceneManager.LoadedScenes);
        Global.ReloadScene();
        Assert.Equal(new[] { "Menu" }, SceneManager.LoadedScenes);
    }

    [Fact]
    public void AngleIsSignedByWhetherTheTargetIsAbove()
    {
        // From (1,1) towards (2,2) the direction is (1,1), giving 45; towards (0,0) it is (-1,-1),
        // giving an unsigned 135 that turns negative because the target lies below. The checks
        // hold to three decimals.
        Assert.Equal(45f, Global.GetAngleFromPositionAndTarget(new Vector2(1, 1), new Vector2(2, 2)), 3);
        Assert.Equal(-135f, Global.GetAngleFromPositionAndTarget(new Vector2(1, 1), new Vector2(0, 0)), 3);
    }

    [Fact]
    public void VibrateHandsEachFormToTheVibrator()
    {
        Global.Vibrate();
        Assert.Equal("default", Vibration.LastRequest);
        Global.Vibrate(300);
        Assert.Equal("300 ms", Vibration.LastRequest);
        Global.Vibrate(new long[] { 0, 100, 50 }, -1);
        Assert.Equal("pattern 0,100,50 repeat -1", Vibration.LastRequest);
    }

    [Fact]
    public void TouchIsScaledToTheReferenceAndMovesOnlyWhileHeld()
    {
        // The expected values fit a reference screen of 800 by 1280 against the stub's 1080 by
        // 1920: 540 × 800/1080 = 400 and 480 × 1280/1920 = 320. The movement is then (400,320) −
        // (390,600) = (10,−280) while button 0 is held, and zero once it is released.
        Input.mousePosition = new Vector3(540, 480, 0);
        Global.LastMousePosition = new Vector2(390, 600);
        Global.MousePosition = Global.GetMousePosition();
        Assert.Equal(new Vector2(400, 320), Global.MousePosition);
        Input.HeldButtons[0] = true;
        Assert.Equal(new Vector2(10, -280), Global.GetMouseMovement());
        Input.HeldButtons[0] = false;
        Assert.Equal(Vector2.zero, Global.GetMouseMovement());
    }

    #region Android
    [Fact]
    public void ToastShowsTheTextOnAndroidOnly()
    {
        // The host platform is not Android, so no bridge call is recorded. On Android, makeText's
        // second argument must be a Java object built from "Saved", and the last call must be show
        // on the object that makeText returned, which the stub names after its class plus
        // ".makeText".
        Global.Toast("Saved");
        Assert.Empty(AndroidJavaObject.Calls);
        Application.platform = RuntimePlatform.Android;
        Global.Toast("Saved");
        var MakeText = AndroidJavaObject.Calls.Single(Call => Call.Method == "makeText");
        Assert.Contains(AndroidJavaObject.Calls, Call => Call.Target == MakeText.Args[1] && Call.Method == "new" && (string)Call.Args[0] == "Saved");
        Assert.Equal("android.widget.Toast.makeText", AndroidJavaObject.Calls.Last().Target.ClassName);
        Assert.Equal("show", AndroidJavaObject.Calls.Last().Method);
    }

    [Fact]
    public void ShareHandsTheMessageToStartActivity()
    {
        // The platform is not set here, so the share is expected to reach the bridge on any
        // platform. startActivity's first argument must be the object that received putExtra with
        // the message as its second argument.
        Global.Share("Beat my score");
        var Start = AndroidJavaObject.Calls.Single(Call => Call.Method == "startActivity");
        Assert.Contains(AndroidJavaObject.Calls, Call => Call.Target == Start.Args[0] && Call.Method == "putExtra" && (string)Call.Args[1] == "Beat my score");
    }
    #endregion

    [Fact]
    public void DestroyRemovesEveryObjectOfThatName()
    {
        GameObject Kept = new GameObject("Player");
        new GameObject("Enemy");
        new GameObject("Enemy");
        // Both objects named Enemy must leave the stub's live list while Player stays, so the name
        // matches every object that carries it, not just the first.
        Global.Destroy("Enemy");
        GameObject[] Live = UnityEngine.Object.FindObjectsOfType<GameObject>();
        Assert.DoesNotContain(Live, Item => Item.name == "Enemy");
        Assert.Contains(Kept, Live);
    }

    [Fact]
    public void RandomFloatsStayInRangeAndIntsLeaveOutMax()
    {
        // Global.Random(7, 8) can only give 7, because the int form leaves out its maximum, while
        // the float form may return either end.
        for (int i = 0; i < 100; i++)
        {
            Assert.InRange(Global.Random(2f, 3f), 2f, 3f);
            Assert.Equal(7, Global.Random(7, 8));
        }
    }

    #region Color sets
    [Fact]
    public void ColorSetsAreReadFromStreamingAssetsUntilAnEmptyLine()
    {
        // A fresh folder keeps this colors.txt from touching other tests. The file is read in
        // groups of four separated by *: the first line gives red (255,0,0,255) and blue
        // (0,0,255,255), and its trailing 9 adds no colour; the second gives green; the empty line
        // stops reading, so 0*0*0*0 never becomes a set.
        Application.streamingAssetsPath = Directory.CreateTempSubdirectory().FullName;
        File.WriteAllText(Application.streamingAssetsPath + "/colors.txt", "255*0*0*255*0*0*255*255*9\n0*255*0*255\n\n0*0*0*0\n");
        Global.LoadColorSets();
        Assert.Equal(2, Global.ColorSets.Count);
        Assert.Equal(new[] { new Color(1, 0, 0), new Color(0, 0, 1) }, Global.ColorSets[0].Colors);
        Assert.Equal(new[] { new Color(0, 1, 0) }, Global.ColorSets[1].Colors);
    }

    [Fact]
    public void OnAndroidColorSetsAreCopiedToPersistentData()
    {
        Application.platform = RuntimePlatform.Android;
        Application.streamingAssetsPath = Directory.CreateTempSubdirectory().FullName;
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        File.WriteAllText(Application.streamingAssetsPath + "/colors.txt", "0*0*255*255\n");
        Global.LoadColorSets();
        // On Android the file must be copied unchanged into persistent data before the sets are
        // read.
        Assert.Equal("0*0*255*255\n", File.ReadAllText(Application.persistentDataPath + "/colors.txt"));
        Assert.Equal(new Color(0, 0, 1), Global.ColorSets.Single().Colors.Single());
    }

    [Fact]
    public void AMissingColorFileInTheEditorLeavesNoSets()
    {
        // An editor platform with a folder that does not exist must leave the list empty rather
        // than throw.
        Application.platform = RuntimePlatform.WindowsEditor;
        Application.streamingAssetsPath = Path.Combine(Directory.CreateTempSubdirectory().FullName, "StreamingAssets");
        Global.LoadColorSets();
        Assert.Empty(Global.ColorSets);
    }

    [Fact]
    public void NewColorsNeverRepeatTheLastSetAndKeepTheirCount()
    {
        // With set 0 used last, the only other choice is set 1; its single colour replaces just
        // the first of the two entries, so the second keeps Old and the count stays two. The next
        // call must go back to 0, and once only one set is left, 0 is picked again even though it
        // repeats.
        Color Old = new Color(0.5f, 0.5f, 0.5f);
        Global.ColorSets = new List<ColorSet> { new ColorSet(new List<Color> { new Color(1, 0, 0), new Color(0, 1, 0) }), new ColorSet(new List<Color> { new Color(0, 0, 1) }) };
        Global.Colors = new List<Color> { Old, Old };
        Global.LastColorSet = 0;
        Global.GenerateNewColors();
        Assert.Equal(1, Global.LastColorSet);
        Assert.Equal(new[] { new Color(0, 0, 1), Old }, Global.Colors);
        Global.GenerateNewColors();
        Assert.Equal(0, Global.LastColorSet);
        Global.ColorSets.RemoveAt(1);
        Global.GenerateNewColors();
        Assert.Equal(0, Global.LastColorSet);
    }
    #endregion

    #region Save & Load
    [Fact]
    public void SavedValuesLoadBackAndClearCacheRemovesTheFile()
    {
        string SaveFile = Application.persistentDataPath + "/save.txt";
        // 12345678901 lies beyond int, so money must round-trip as a long. Load must then return
        // the values of the second save, not the first.
        Global.Money = 12345678901;
        Global.Level = 1000000;
        Global.Save();
        Global.Money = 5;
        Global.Level = 2;
        Global.NoAds = true;
        Global.Save();
        Assert.Equal(6, File.ReadAllLines(SaveFile).Length);
        Global.Money = 0;
        Global.Level = 0;
        Global.NoAds = false;
        Global.Load();
        Assert.Equal(5, Global.Money);
        Assert.Equal(2, Global.Level);
        Assert.True(Global.NoAds);
        Global.ClearCache();
        Assert.False(File.Exists(SaveFile));
    }

    [Fact]
    public void LoadSkipsUnknownKeysAndThrowsOnAMalformedNumber()
    {
        string SaveFile = Application.persistentDataPath + "/save.txt";
        // theme is not a key the loader knows and is skipped, but "seven" must throw a
        // FormatException instead of being skipped. The file stays in persistent data, so the next
        // test to call Load reads it unless a save comes first.
        File.WriteAllText(SaveFile, "theme:dark\nscore:7\n");
        Global.Load();
        Assert.Equal(7, Global.Score);
        File.WriteAllText(SaveFile, "score:seven\n");
        Assert.Throws<FormatException>(() => Global.Load());
    }
    #endregion

    [Fact]
    public void IgnoreCollisionSetsAndClearsThePair()
    {
        Collider Collider1 = new GameObject("A").AddComponent<Collider>();
        Collider Collider2 = new GameObject("B").AddComponent<Collider>();
        // The check reads the pair in the reverse order, so ignoring must apply both ways; passing
        // false must then clear it again.
        Global.IgnoreCollision(Collider1, Collider2);
        Assert.True(Physics.GetIgnoreCollision(Collider2, Collider1));
        Global.IgnoreCollision(Collider1, Collider2, false);
        Assert.False(Physics.GetIgnoreCollision(Collider1, Collider2));
        Collider2D Collider2D1 = new GameObject("C").AddComponent<Collider2D>();
        Collider2D Collider2D2 = new GameObject("D").AddComponent<Collider2D>();
        Global.IgnoreCollision2D(Collider2D1, Collider2D2);
        Assert.True(Physics2D.GetIgnoreCollision(Collider2D2, Collider2D1));
        Global.IgnoreCollision2D(Collider2D1, Collider2D2, false);
        Assert.False(Physics2D.GetIgnoreCollision(Collider2D1, Collider2D2));
    }

    [Fact]
    public void TargetFrameRateTurnsVSyncOff()
    {
        // vSyncCount starts at 1 in the stub and must drop to 0, since Unity ignores
        // targetFrameRate while vSync is on.
        Global.TargetFrameRate = 30;
        Global.UpdateTargetFrameRate();
        Assert.Equal(30, Application.targetFrameRate);
        Assert.Equal(0, QualitySettings.vSyncCount);
    }

    #region Scripts
    [Fact]
    public void RotateTurnsAboutYBySpeedTimesTheFrameTime()
    {
        GameObject Coin = new GameObject("Coin");
        Coin.AddComponent<Rotate>().Speed = 90;
        // At a Speed of 90 degrees a second, half a second gives 45 degrees about y, and x and z
        // must stay 0.
        Time.deltaTime = 0.5f;
        Coin.SendMessage("Update");
        Assert.Equal(45f, Coin.transform.eulerAngles.y, 4);
        Assert.Equal(0, Coin.transform.eulerAngles.x + Coin.transform.eulerAngles.z);
    }

    [Fact]
    public void MunitionShowsMoneyAndHidesInTheMainMenu()
    {
        GameObject Hud = new GameObject("HUD");
        MunitionSystem Munition = Hud.AddComponent<MunitionSystem>();
        Munition.TextMunition = Hud.AddComponent<Text>();
        Munition.RawImageBackground = Hud.AddComponent<RawImage>();
        Munition.RawImageMunition = Hud.AddComponent<RawImage>();
        Global.Money = 42;
        // The text must show "x 42" even in the main menu, while the text and both images are
        // hidden; leaving the menu must enable all three again.
        Global.MainMenu = true;
        Hud.SendMessage("Update");
        Assert.Equal("x 42", Munition.TextMunition.text);
        Assert.False(Munition.TextMunition.enabled || Munition.RawImageBackground.enabled || Munition.RawImageMunition.enabled);
        Global.MainMenu = false;
        Hud.SendMessage("Update");
        Assert.True(Munition.TextMunition.enabled && Munition.RawImageBackground.enabled && Munition.RawImageMunition.enabled);
    }
    #endregion
}
